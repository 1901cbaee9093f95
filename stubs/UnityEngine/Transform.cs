// Stand-in for the Unity engine: Transform hierarchy. World position = parent position + parent
// world scale * local position (rotation is never used by the game, so none is kept).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition = Vector3.zero;
        internal Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 lossyScale
        {
            get { return m_Parent == null ? m_LocalScale : Multiply(m_Parent.lossyScale, m_LocalScale); }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.position + Multiply(m_Parent.lossyScale, m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : Divide(value - m_Parent.position, m_Parent.lossyScale, m_LocalPosition); }
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return m_Parent == null ? this : m_Parent.root; }
        }

        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int index) { return m_Children[index]; }

        /// <summary>
        /// Only direct children are matched, by exact name; Unity's Find also accepts a
        /// slash-separated path into deeper children.
        /// </summary>
        public Transform Find(string name)
        {
            foreach (Transform child in m_Children)
            {
                if (child.name == name) return child;
            }
            return null;
        }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (ReferenceEquals(newParent, m_Parent)) return;
            Vector3 worldPosition = position;
            Vector3 worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;

            if (!ReferenceEquals(m_Parent, null)) m_Parent.m_Children.Remove(this);
            m_Parent = newParent;
            if (!ReferenceEquals(newParent, null)) newParent.m_Children.Add(this);

            if (worldPositionStays)
            {
                position = worldPosition;
                if (m_Parent != null) m_LocalScale = Divide(worldScale, m_Parent.lossyScale, m_LocalScale);
            }

            bool isActive = gameObject.activeInHierarchy;
            if (isActive && !wasActive) gameObject.RunActivation();
        }

        public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

        private static Vector3 Multiply(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        private static Vector3 Divide(Vector3 value, Vector3 scale, Vector3 fallback)
        {
            return new Vector3(scale.x == 0f ? fallback.x : value.x / scale.x,
                               scale.y == 0f ? fallback.y : value.y / scale.y,
                               scale.z == 0f ? fallback.z : value.z / scale.z);
        }
    }

    /// <summary>
    /// Unlike Unity's RectTransform, this adds no anchors, pivot or size; it behaves exactly as a
    /// plain Transform.
    /// </summary>
    public sealed class RectTransform : Transform
    {
    }
}
