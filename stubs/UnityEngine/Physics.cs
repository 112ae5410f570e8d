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

    public class BoxCollider2D : Collider
    {
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }

        public Vector3 origin { get; set; }

        public Vector3 direction { get; set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }

        public Vector3 point { get; internal set; }

        public float distance { get; internal set; }

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    public class Physics
    {
        // The nearest (lowest z) enabled collider on an active object whose box contains the ray's (x, y).
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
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
            if (best == null)
            {
                return false;
            }
            hitInfo.collider = best;
            hitInfo.point = new Vector3(ray.origin.x, ray.origin.y, bestZ);
            hitInfo.distance = System.Math.Max(0f, bestZ - ray.origin.z);
            return true;
        }
    }
}
