// Stand-in for the Unity engine: plain 2D physics. Dynamic bodies fall and move, stop on the ground,
// and colliders that start to overlap get their enter messages. Every collider is taken as a box.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public float mass = 1;
        public Vector2 velocity;

        public void AddForce(Vector2 force)
        {
            // One physics step of 0.02 s.
            if (!isKinematic) velocity = new Vector2(velocity.x + force.x * 0.02f / mass, velocity.y + force.y * 0.02f / mass);
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        internal virtual Vector2 extent => default;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 extent => new Vector2(2 * radius, 2 * radius);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 extent => size;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static Vector2 Half(Collider2D c) => new Vector2(c.extent.x * c.transform.localScale.x / 2, c.extent.y * c.transform.localScale.y / 2);

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            return System.Math.Abs(pa.x - pb.x) < Half(a).x + Half(b).x && System.Math.Abs(pa.y - pb.y) < Half(a).y + Half(b).y;
        }

        /// <summary>
        /// Physics steps once per frame using the frame's 1/60 s, unlike Unity's default fixed 0.02
        /// s steps, with a fixed gravity of 9.81 and no gravity scale. A body landing on a solid
        /// collider that has no body loses its whole velocity, and no stay or exit messages are
        /// sent.
        /// </summary>
        internal static void Step()
        {
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.alive).ToArray();
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>().Where(b => !b.isKinematic))
            {
                body.velocity.y -= 9.81f * Time.deltaTime;
                Transform t = body.transform;
                t.position = t.position + new Vector3(body.velocity.x, body.velocity.y) * Time.deltaTime;
                Collider2D own = body.GetComponent<Collider2D>();
                foreach (Collider2D ground in colliders.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() == null))
                {
                    if (own != null && body.velocity.y < 0 && Overlap(own, ground))
                    {
                        t.position = new Vector3(t.position.x, ground.transform.position.y + Half(ground).y + Half(own).y, t.position.z);
                        body.velocity = default;
                    }
                }
            }
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b)) && a.alive && b.alive) Enter(a, b);
                }
            }
            touching = now;
        }

        static void Enter(Collider2D a, Collider2D b)
        {
            Rigidbody2D ra = a.GetComponent<Rigidbody2D>(), rb = b.GetComponent<Rigidbody2D>();
            if (!a.isTrigger && !b.isTrigger && (ra?.isKinematic == false || rb?.isKinematic == false))
            {
                Player.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                Player.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
            }
            else if ((a.isTrigger || b.isTrigger) && (ra != null || rb != null))
            {
                Player.Send(a.gameObject, "OnTriggerEnter2D", b);
                Player.Send(b.gameObject, "OnTriggerEnter2D", a);
            }
        }
    }
}
