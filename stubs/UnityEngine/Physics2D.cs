// Stand-in for the Unity engine's 2D physics: bodies move by their velocity, boxes around positions
// overlap, and the first overlap sends OnTriggerEnter2D or OnCollisionEnter2D and stops the body.
// Bodies pass through each other, as balls on one layer that ignores itself.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public Vector2 velocity;
        internal Vector2 force;

        public void AddForce(Vector2 f) => force += f;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
    }

    internal static class Physics2D
    {
        internal const float Step = 0.02f;
        internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Simulate()
        {
            var colliders = Engine.Find<Collider2D>().Where(c => c.GetComponent<Rigidbody2D>() == null).ToList();
            foreach (Rigidbody2D body in Engine.Find<Rigidbody2D>().ToList())
            {
                // No gravity is added here, unlike Unity, where a Rigidbody2D falls under a
                // gravityScale of 1 by default.
                body.velocity += body.force * (Step / body.mass);
                body.force = Vector2.zero;
                body.transform.position += (Vector3)(body.velocity * Step);
                Collider2D mine = body.GetComponent<Collider2D>();
                if (mine == null || !mine.isActiveAndEnabled) continue;
                foreach (Collider2D other in colliders)
                {
                    if (!other.isActiveAndEnabled) continue;
                    Vector2 a = mine.transform.position, b = other.transform.position;
                    bool overlap = Mathf.Abs(a.x - b.x) < (mine.size.x + other.size.x) / 2 && Mathf.Abs(a.y - b.y) < (mine.size.y + other.size.y) / 2;
                    if (!overlap) { touching.Remove((mine, other)); continue; }
                    if (!touching.Add((mine, other))) continue;
                    if (mine.isTrigger || other.isTrigger)
                    {
                        Send(other.gameObject, "OnTriggerEnter2D", mine);
                        Send(mine.gameObject, "OnTriggerEnter2D", other);
                        continue;
                    }
                    var contact = new[] { new ContactPoint2D { point = (a + b) * 0.5f } };
                    body.velocity = Vector2.zero;
                    Send(mine.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject, contacts = contact });
                    Send(other.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = mine.gameObject, contacts = contact });
                }
            }
        }

        static void Send(GameObject go, string message, object argument)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Engine.Call(mb, message, argument);
        }
    }
}
