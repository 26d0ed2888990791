// Stand-in for the Unity engine: objects, components and behaviours, as far as the game's scripts use them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool doomed;

        /// <summary>
        /// Components are copied field by field, so reference fields such as lists stay shared with
        /// the original, and the rotation is ignored. Unity copies serialized fields into new
        /// objects and applies the rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.components.Clear();
            foreach (Component component in original.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            obj.doomed = true;
            Player.doomed.Add(obj);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Player.Objects.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Player.Objects.Add(this);
        }

        public Transform transform => GetComponent<Transform>();

        /// <summary>
        /// Sends no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found) return found;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Player.Objects.Where(g => g.activeSelf && g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal bool alive => !doomed && !gameObject.doomed;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        // No parents here, so local and world positions are one.
        public Vector3 localPosition { get => position; set => position = value; }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Player.jobs.Add(new Player.Job { owner = this, invoke = methodName, rate = repeatRate, due = Player.now + time });
        }

        public void CancelInvoke(string methodName)
        {
            foreach (Player.Job job in Player.jobs.Where(j => j.owner == this && j.invoke == methodName)) job.dead = true;
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Player.Job job = new Player.Job { owner = this, routine = routine };
            if (job.Step()) Player.jobs.Add(job);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
