// Stand-in for the Unity engine: Camera (holds its settings; nothing is rendered). Its screen rays
// are those of an orthographic camera looking down +z (the game's cameras are all orthographic).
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

        // The screen's centre maps to the camera's position; orthographicSize is half the visible height.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float x = (position.x / Screen.width - 0.5f) * 2f * m_OrthographicSize * aspect;
            float y = (position.y / Screen.height - 0.5f) * 2f * m_OrthographicSize;
            return new Ray(transform.position + new Vector3(x, y, 0f), Vector3.forward);
        }
    }
}
