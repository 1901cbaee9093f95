// Stand-in for the Unity engine: Ray, RaycastHit and Physics.Raycast against the enabled box
// colliders of active scene objects (no physics solver).
namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        // The nearest box the ray enters (or starts in), in front of its origin.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (BoxCollider box in go.GetComponents<BoxCollider>())
                {
                    float distance;
                    if (!box.enabled || !Intersects(box, ray, out distance)) continue;
                    if (found && distance >= hitInfo.distance) continue;
                    hitInfo.collider = box;
                    hitInfo.distance = distance;
                    found = true;
                }
            }
            return found;
        }

        // Slab test against the box's world bounds.
        private static bool Intersects(BoxCollider box, Ray ray, out float distance)
        {
            Vector3 scale = box.transform.lossyScale;
            Vector3 position = box.transform.position;
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] center = { position.x + box.center.x * scale.x, position.y + box.center.y * scale.y, position.z + box.center.z * scale.z };
            float[] half = { System.Math.Abs(box.size.x * scale.x) / 2f, System.Math.Abs(box.size.y * scale.y) / 2f, System.Math.Abs(box.size.z * scale.z) / 2f };

            float near = 0f, far = float.MaxValue;
            distance = 0f;
            for (int axis = 0; axis < 3; axis++)
            {
                float min = center[axis] - half[axis], max = center[axis] + half[axis];
                if (direction[axis] == 0f)
                {
                    if (origin[axis] < min || origin[axis] > max) return false;
                    continue;
                }
                float t1 = (min - origin[axis]) / direction[axis], t2 = (max - origin[axis]) / direction[axis];
                near = System.Math.Max(near, System.Math.Min(t1, t2));
                far = System.Math.Min(far, System.Math.Max(t1, t2));
                if (near > far) return false;
            }
            distance = near;
            return true;
        }
    }
}
