// Stand-in for the Unity engine: Component, the base of everything attached to a GameObject.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject.transform; } }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }

        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }

        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }

        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }

        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }

        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }

        public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            // Destroying a Transform here destroys its whole GameObject, while Unity refuses to
            // destroy a Transform and logs an error telling you to destroy the GameObject instead.
            if (this is Transform)
            {
                m_GameObject.DestroyNow();
                return;
            }
            if (this is MonoBehaviour behaviour) behaviour.OnDestroyed();
            m_Destroyed = true;
            m_GameObject.m_Components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour behaviour) behaviour.OnEnabledChanged(value);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && !m_Destroyed && gameObject.activeInHierarchy; }
        }
    }
}
