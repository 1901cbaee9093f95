// Stand-in for the Unity engine: UnityEngine.Object with Unity's null semantics, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name;
        internal bool m_Destroyed;
        internal bool m_DontDestroyOnLoad;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            if (other == null) return m_Destroyed;
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        #region Instantiate

        public static T Instantiate<T>(T original) where T : Object
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");

            if (original is GameObject go)
            {
                return CloneGameObject(go) as T;
            }
            if (original is Component component)
            {
                GameObject clone = CloneGameObject(component.gameObject);
                int index = component.gameObject.m_Components.IndexOf(component);
                return clone.m_Components[index] as T;
            }

            Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
            Serialization.CopyFields(original, copy, new Dictionary<Object, Object>());
            copy.name = original.name + "(Clone)";
            return (T)copy;
        }

        private static GameObject CloneGameObject(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneHierarchy(original, map);
            clone.name = original.name + "(Clone)";

            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component source && !(source is Transform))
                {
                    Serialization.CopyFields(source, pair.Value, map);
                }
            }

            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localScale = original.transform.localScale;
            clone.m_Loading = false;
            clone.RunActivation();
            return clone;
        }

        private static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, true, source.transform is RectTransform);
            copy.m_Loading = true;
            copy.m_ActiveSelf = source.m_ActiveSelf;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;

            foreach (Component component in source.m_Components)
            {
                if (component is Transform) continue;
                Component created = (Component)Activator.CreateInstance(component.GetType(), true);
                created.m_GameObject = copy;
                copy.m_Components.Add(created);
                map[component] = created;
            }

            foreach (Transform child in source.transform.m_Children)
            {
                GameObject childCopy = CloneHierarchy(child.gameObject, map);
                childCopy.transform.m_Parent = copy.transform;
                copy.transform.m_Children.Add(childCopy.transform);
                childCopy.transform.m_LocalPosition = child.m_LocalPosition;
                childCopy.transform.m_LocalScale = child.m_LocalScale;
                childCopy.m_Loading = false;
            }
            return copy;
        }

        #endregion

        #region Destroy

        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            Engine.MarkForDestroy(obj);
        }

        public static void Destroy(Object obj, float delay)
        {
            if (delay <= 0f) { Destroy(obj); return; }
            Engine.MarkForDestroy(obj, Time.time + delay);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            obj.DestroyNow();
        }

        internal virtual void DestroyNow()
        {
            m_Destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (target is Component component) target = component.transform.root.gameObject;
            else if (target is GameObject go) target = go.transform.root.gameObject;
            target.m_DontDestroyOnLoad = true;
        }

        #endregion

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectOfType(typeof(T)) as T;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) return go;
                foreach (Component component in go.m_Components)
                {
                    if (type.IsInstanceOfType(component)) return component;
                }
            }
            return null;
        }
    }
}
