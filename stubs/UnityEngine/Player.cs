// Stand-in for the Unity engine: the host's side. It holds the scenes of the build settings and the loaded one,
// and runs the frames: Start, physics, Update, invokes and coroutines, then destruction and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static string Scene { get; private set; }
        public static bool Quit { get; set; }
        internal static double now;
        internal static string next;
        internal static readonly List<Job> jobs = new List<Job>();
        internal static readonly List<Object> doomed = new List<Object>();

        internal class Job
        {
            public MonoBehaviour owner;
            public double due;
            public IEnumerator routine;
            public string invoke;
            public float rate;
            public bool dead;

            public bool Step()
            {
                if (!routine.MoveNext()) return false;
                due = now + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
                return true;
            }
        }

        public static GameObject Prefab(GameObject prefab)
        {
            Objects.Remove(prefab);
            return prefab;
        }

        public static void Load(string scene)
        {
            Action build = Scenes[scene];
            // The old scene's objects are dropped without the OnDisable or OnDestroy messages that
            // Unity sends when it unloads a scene.
            foreach (GameObject g in Objects) g.doomed = true;
            Objects.Clear();
            jobs.Clear();
            doomed.Clear();
            next = null;
            Scene = scene;
            build();
        }

        public static void Run(float seconds, bool button)
        {
            for (int frame = 0; frame < Math.Round(seconds * 60) && !Quit; frame++) Frame(button);
        }

        public static void Frame(bool button)
        {
            Input.Next(button);
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            Physics2D.Step();
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.started)) Send(b, "Update");
            now += Time.deltaTime;
            foreach (Job job in jobs.ToArray())
            {
                if (job.dead || !job.owner.alive || job.due > now + 1e-6) continue;
                if (job.routine != null) job.dead = !job.Step();
                else
                {
                    job.due += job.rate;
                    Send(job.owner, job.invoke);
                }
            }
            jobs.RemoveAll(j => j.dead || !j.owner.alive);
            foreach (Object o in doomed)
            {
                if (o is GameObject g) Objects.Remove(g);
                else ((Component)o).gameObject.components.Remove((Component)o);
            }
            doomed.Clear();
            if (next != null) Load(next);
        }

        internal static void Send(GameObject target, string message, object arg)
        {
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToArray()) Send(b, message, arg);
        }

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // An exception thrown by the called method goes straight to the caller, whereas Unity
            // logs a script's exception and keeps running the frame.
            method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
