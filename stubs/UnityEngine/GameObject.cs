// Stand-in for the Unity engine: GameObject, its components, activation and messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;
        internal bool m_Loading;
        private readonly Transform m_Transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false)
        {
        }

        // As in Unity, a RectTransform among the components replaces the Transform.
        public GameObject(string name, params Type[] components) : this(name, false, Array.IndexOf(components, typeof(RectTransform)) >= 0)
        {
            foreach (Type type in components)
            {
                if (type != typeof(RectTransform)) AddComponent(type);
            }
        }

        internal GameObject(string name, bool clone, bool rectTransform = false)
        {
            this.name = name;
            m_IsAsset = !clone && Engine.CreatingAssets;
            m_Transform = rectTransform ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            Engine.Register(this);
        }

        /// <summary>
        /// Any string is accepted as a tag here, while Unity raises an error when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject gameObject { get { return this; } }

        public Transform transform { get { return m_Transform; } }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || !m_ActiveSelf || m_Loading) return false;
                Transform parent = m_Transform.m_Parent;
                return parent == null ? !m_IsAsset : parent.gameObject.activeInHierarchy;
            }
        }

        internal bool IsAsset
        {
            get { return m_Transform.root.gameObject.m_IsAsset; }
        }

        public bool CompareTag(string tag)
        {
            // A plain string comparison: an undefined tag simply gives false, whereas Unity
            // reports an error for it.
            return this.tag == tag;
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool wasActive = activeInHierarchy;
            m_ActiveSelf = value;
            if (value && !wasActive)
            {
                RunActivation();
            }
            else if (!value && wasActive)
            {
                RunDeactivation();
            }
        }

        internal void RunActivation()
        {
            if (!activeInHierarchy) return;
            foreach (Component component in m_Components.ToArray())
            {
                if (!activeInHierarchy) return;
                if (component is MonoBehaviour behaviour) behaviour.Activate();
            }
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                child.gameObject.RunActivation();
            }
        }

        private void RunDeactivation()
        {
            foreach (Component component in m_Components.ToArray())
            {
                if (component is MonoBehaviour behaviour) behaviour.Deactivate();
            }
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                if (child.gameObject.m_ActiveSelf) child.gameObject.RunDeactivation();
            }
        }

        #region Components

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                {
                    if (required != null && GetComponent(required) == null) AddComponent(required);
                }
            }

            Component component = (Component)Activator.CreateInstance(type, true);
            component.m_GameObject = this;
            m_Components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                behaviour.Activate();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in m_Components)
            {
                if (!component.m_Destroyed && type.IsInstanceOfType(component)) return component;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component component in m_Components)
            {
                if (!component.m_Destroyed && component is T match) found.Add(match);
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && !IsAsset) return default(T);
            T mine = GetComponent<T>();
            if (mine != null && !(mine is Object o && o == null)) return mine;
            foreach (Transform child in m_Transform.m_Children)
            {
                if (!includeInactive && !child.gameObject.m_ActiveSelf) continue;
                T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        private void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !m_ActiveSelf) return;
            found.AddRange(GetComponents<T>());
            foreach (Transform child in m_Transform.m_Children)
            {
                child.gameObject.CollectInChildren(found, includeInactive);
            }
        }

        #endregion

        #region Messages

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component component in m_Components.ToArray())
            {
                if (!(component is MonoBehaviour) || component.m_Destroyed) continue;
                received |= Messages.Invoke(component, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        #endregion

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                child.gameObject.DestroyNow();
            }
            // As in Unity, every script gets OnDestroy while its siblings can still be reached.
            foreach (Component component in m_Components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.m_Destroyed) behaviour.OnDestroyed();
            }
            foreach (Component component in m_Components)
            {
                component.m_Destroyed = true;
            }
            Transform parent = m_Transform.m_Parent;
            if (!ReferenceEquals(parent, null)) parent.m_Children.Remove(m_Transform);
            m_Destroyed = true;
            Engine.Unregister(this);
        }
    }

    /// <summary>Calls an engine message (Awake, Update, OnTriggerEnter2D...) by name, as Unity
    /// does: public, non-public and inherited methods alike.</summary>
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo> s_Cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            lock (s_Cache)
            {
                if (s_Cache.TryGetValue((type, name), out MethodInfo cached)) return cached;
                MethodInfo found = null;
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (method.Name == name && method.GetParameters().Length <= 1 && !method.IsAbstract)
                        {
                            found = method;
                            break;
                        }
                    }
                }
                s_Cache[(type, name)] = found;
                return found;
            }
        }

        internal static bool Invoke(object target, string name, object argument)
        {
            MethodInfo method = Find(target.GetType(), name);
            if (method == null) return false;
            object[] args = method.GetParameters().Length == 1 ? new[] { argument } : null;
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }
    }
}
