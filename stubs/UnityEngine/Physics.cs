// Stand-in for Unity's orthographic camera and 2D physics: bounds-tested boxes and circles, falling bodies, contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// The screen size is fixed at 1280 by 720 here, where Unity uses the real window size.
        /// </summary>
        const float Width = 1280, Height = 720;
        public float orthographicSize = 5;
        public float aspect = Width / Height;

        public static Camera main => Engine.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Width, position.y / Height, position.z));
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var c = transform.position;
            return new Vector3(c.x + (position.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (position.y - 0.5f) * 2 * orthographicSize, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var c = transform.position;
            return new Vector3(((position.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Width, ((position.y - c.y) / (2 * orthographicSize) + 0.5f) * Height, position.z - c.z);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public abstract class Collider2D : Behaviour
    {
        internal abstract Vector2 Extents { get; }

        internal bool Contains(Vector2 point)
        {
            var c = transform.position;
            // Tests axis-aligned bounds, so a circle acts as its bounding square, unlike Unity's
            // exact circle shapes.
            return Math.Abs(point.x - c.x) <= Extents.x && Math.Abs(point.y - c.y) <= Extents.y;
        }

        internal bool Overlaps(Collider2D other)
        {
            var d = transform.position - other.transform.position;
            return Math.Abs(d.x) <= Extents.x + other.Extents.x && Math.Abs(d.y) <= Extents.y + other.Extents.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Extents => size * 0.5f;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 Extents => new Vector2(radius, radius);
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        public Vector2 velocity;

        public void AddForce(Vector2 force)
        {
            velocity += force * Time.deltaTime;
        }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // Ignores direction and returns the last enabled collider that contains origin. Unity
            // casts along the direction.
            return new RaycastHit2D { collider = Colliders().LastOrDefault(c => c.Contains(origin)) };
        }

        static List<Collider2D> Colliders()
        {
            return Engine.Active().SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
        }

        internal static void Step()
        {
            var colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var body in Engine.Active().SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList())
            {
                body.velocity += Vector2.down * (9.81f * body.gravityScale * Time.deltaTime);
                // Moves bodies through overlaps without pushing them apart, unlike Unity's physics
                // solver.
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                foreach (var own in colliders.Where(c => c.gameObject == body.gameObject))
                {
                    foreach (var other in colliders.Where(c => !Within(c.transform, body.transform) && own.Overlaps(c)))
                    {
                        now.Add((own, other));
                        if (!touching.Contains((own, other)))
                        {
                            Touch(body.gameObject, other.gameObject);
                        }
                    }
                }
            }
            touching = now;
        }

        static bool Within(Transform t, Transform root)
        {
            return t == root || (t.parent != null && Within(t.parent, root));
        }

        static void Touch(GameObject body, GameObject other)
        {
            Engine.Send(body, "OnCollisionEnter2D", new Collision2D { gameObject = other });
            if (other.GetComponent<Rigidbody2D>() == null)
            {
                Engine.Send(other, "OnCollisionEnter2D", new Collision2D { gameObject = body });
            }
        }
    }
}
