// Stand-in for Unity's 2D renderer and physics (SpriteRenderer, CircleCollider2D, Rigidbody2D, Collision2D): nothing is
// drawn or pushed. After each frame's scripts, every two enabled colliders of which one has a Rigidbody2D touch
// when their circles overlap: both get OnCollisionEnter2D, and OnCollisionExit2D when they part or one is disabled.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Sprite sprite;
        public Color color = Color.white;
        public Vector2 size = Vector2.one;
    }

    public class Rigidbody2D : Component { }

    public abstract class Collider2D : Behaviour
    {
        static Collider2D() { Engine.Ticks += Physics2D.Step; }
        internal abstract float Reach { get; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Reach { get { return radius; } }
    }

    /// <summary>
    /// Unlike Unity's Collision2D, this carries only the other collider, with no contact points or
    /// relative velocity.
    /// </summary>
    public class Collision2D
    {
        internal Collider2D collider;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics2D
    {
        private static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step()
        {
            List<Collider2D> all = Engine.AllObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();
            foreach (var pair in touching.ToList())
                if (!all.Contains(pair.Item1) || !all.Contains(pair.Item2) || !Overlap(pair.Item1, pair.Item2)) Part(pair);
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || touching.Contains((a, b)) || touching.Contains((b, a))) continue;
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    if (!Overlap(a, b)) continue;
                    touching.Add((a, b));
                    Send(a, b, "OnCollisionEnter2D");
                    Send(b, a, "OnCollisionEnter2D");
                }
        }

        private static bool Overlap(Collider2D a, Collider2D b)
        {
            // The circles are centred on the transforms' positions, so they meet when those points
            // are at most the sum of the radii apart, e.g. radii 0.5 and 0.5 meet at distance 1.
            // Unlike Unity, the collider's offset and the transform's scale are ignored.
            return Vector2.Distance(a.transform.position, b.transform.position) <= a.Reach + b.Reach;
        }

        private static void Part((Collider2D, Collider2D) pair)
        {
            touching.Remove(pair);
            Send(pair.Item1, pair.Item2, "OnCollisionExit2D");
            Send(pair.Item2, pair.Item1, "OnCollisionExit2D");
        }

        private static void Send(Collider2D to, Collider2D other, string message)
        {
            if (to.destroyed || !to.gameObject.activeInHierarchy) return;
            Collision2D collision = new Collision2D { collider = other };
            foreach (MonoBehaviour mb in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                Engine.Call(mb, message, collision);
        }
    }
}
