// Stand-in for the Unity engine's physics picking: colliders as boxes at their transform, and Physics.Raycast along +z.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        // The box's size around transform.position (only x and y are used by Raycast).
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class BoxCollider : Collider
    {
    }

    // Every ray looks along +z (Camera.ScreenPointToRay makes them so).
    public struct Ray
    {
        internal readonly Vector3 origin;

        internal Ray(Vector3 origin)
        {
            this.origin = origin;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public class Physics
    {
        // The nearest (lowest z) enabled collider on an active object whose box contains the ray's (x, y).
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            Collider best = null;
            float bestZ = 0f;
            foreach (Object o in Engine.FindActive(typeof(Collider)))
            {
                Collider c = (Collider)o;
                Vector3 p = c.transform.position;
                if (!c.enabled || System.Math.Abs(ray.origin.x - p.x) > c.size.x / 2f || System.Math.Abs(ray.origin.y - p.y) > c.size.y / 2f)
                {
                    continue;
                }
                if (System.Math.Max(0f, p.z - ray.origin.z) > maxDistance)
                {
                    continue;
                }
                if (best == null || p.z < bestZ)
                {
                    best = c;
                    bestZ = p.z;
                }
            }
            hitInfo = new RaycastHit { collider = best };
            return best != null;
        }
    }
}
