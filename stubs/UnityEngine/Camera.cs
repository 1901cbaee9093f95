// Stand-in for the Unity engine: Camera (holds its settings; nothing is rendered).
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        [SerializeField] private float m_OrthographicSize = 5f;
        [SerializeField] private bool m_Orthographic;
        private float m_Aspect;
        private bool m_AspectSet;

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        public bool orthographic
        {
            get { return m_Orthographic; }
            set { m_Orthographic = value; }
        }

        // The screen's width / height, unless a value was set.
        public float aspect
        {
            get { return m_AspectSet ? m_Aspect : Screen.width / (float)Screen.height; }
            set
            {
                m_Aspect = value;
                m_AspectSet = true;
            }
        }

        public void ResetAspect()
        {
            m_AspectSet = false;
        }
    }
}
