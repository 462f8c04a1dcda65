// Stand-in for the Unity engine: 2D circle colliders, layers and trigger messages, written
// from the game's calls. Not the engine; see README.md.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal virtual float WorldRadius { get { return 0f; } }

        internal bool Overlaps(Vector2 point, float radius)
        {
            return Vector3.Distance(transform.position, point) <= WorldRadius + radius;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override float WorldRadius
        {
            get { var s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); }
        }
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName) { return System.Array.IndexOf(Host.layerNames, layerName); }
    }

    public static class Physics2D
    {
        static readonly HashSet<int> ignored = new HashSet<int>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            foreach (var key in new[] { layer1 * 32 + layer2, layer2 * 32 + layer1 })
                if (ignore) ignored.Add(key); else ignored.Remove(key);
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignored.Contains(layer1 * 32 + layer2); }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return Live().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.Overlaps(point, radius)).ToArray();
        }

        static List<Collider2D> Live()
        {
            return Host.LiveComponents().OfType<Collider2D>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
        }

        // Each frame, pairs on colliding layers that have just begun to overlap get OnTriggerEnter2D.
        internal static void Step()
        {
            var colliders = Live();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    // Here, overlap alone is enough for the message: neither collider has to be a
                    // trigger and neither needs a Rigidbody2D, both of which Unity requires. No
                    // OnTriggerStay2D or OnTriggerExit2D is ever sent.
                    if (!a.Overlaps(b.transform.position, b.WorldRadius)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) entered.Add((a, b));
                }
            touching = now;
            foreach (var pair in entered)
            {
                Send(pair.Item1, pair.Item2);
                Send(pair.Item2, pair.Item1);
            }
        }

        static void Send(Collider2D self, Collider2D other)
        {
            if (self.destroyed || other.destroyed) return;
            foreach (var behaviour in self.GetComponents<MonoBehaviour>())
                Host.SendMessage(behaviour, "OnTriggerEnter2D", other);
        }

        internal static void Clear() { touching.Clear(); }
    }
}
