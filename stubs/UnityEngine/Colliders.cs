// Stand-in for the Unity engine: colliders hold their state; 2D box colliders are tested for
// overlap by the engine loop to send OnTriggerEnter2D (no physics solver).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;

        public Vector3 center { get; set; } = Vector3.zero;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        public Vector2 offset { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        internal bool Overlaps(BoxCollider2D other)
        {
            GetBounds(out float minX, out float minY, out float maxX, out float maxY);
            other.GetBounds(out float oMinX, out float oMinY, out float oMaxX, out float oMaxY);
            return minX <= oMaxX && oMinX <= maxX && minY <= oMaxY && oMinY <= maxY;
        }

        /// <summary>
        /// Bounds come from position, offset and lossyScale only, so rotation is ignored, unlike
        /// Unity's 2D physics, which turns the box with its transform.
        /// </summary>
        private void GetBounds(out float minX, out float minY, out float maxX, out float maxY)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 position = transform.position;
            float centerX = position.x + offset.x * scale.x, centerY = position.y + offset.y * scale.y;
            float halfX = System.Math.Abs(size.x * scale.x) / 2f, halfY = System.Math.Abs(size.y * scale.y) / 2f;
            minX = centerX - halfX; maxX = centerX + halfX;
            minY = centerY - halfY; maxY = centerY + halfY;
        }
    }
}
