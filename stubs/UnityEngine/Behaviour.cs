// Stand-in for the Unity engine: MonoBehaviour with its messages (Awake, OnEnable, Start, Update,
// LateUpdate, OnDisable, OnDestroy) called by name, and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        internal void Activate()
        {
            if (m_Destroyed) return;
            if (!m_Awoken)
            {
                m_Awoken = true;
                Engine.Send(this, "Awake");
                if (m_Destroyed || !gameObject.activeInHierarchy) return;
            }
            if (enabled) Engine.Send(this, "OnEnable");
        }

        internal void Deactivate()
        {
            if (m_Awoken && enabled) Engine.Send(this, "OnDisable");
            m_Coroutines.Clear();
        }

        internal void OnEnabledChanged(bool value)
        {
            if (!m_Awoken || !gameObject.activeInHierarchy) return;
            Engine.Send(this, value ? "OnEnable" : "OnDisable");
        }

        internal void OnDestroyed()
        {
            if (m_Awoken)
            {
                if (enabled && gameObject.activeInHierarchy) Engine.Send(this, "OnDisable");
                Engine.Send(this, "OnDestroy");
            }
            m_Coroutines.Clear();
        }

        #region Coroutines

        /// <summary>
        /// Unity will not start a coroutine on an inactive GameObject and logs an error instead.
        /// This stub has no such check and runs the routine up to its first yield at once.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine);
            m_Coroutines.Add(coroutine);
            coroutine.Step();
            if (coroutine.m_Done) m_Coroutines.Remove(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine == null) return;
            coroutine.m_Done = true;
            m_Coroutines.Remove(coroutine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine coroutine in m_Coroutines.ToArray())
            {
                if (coroutine.m_Routine == routine) StopCoroutine(coroutine);
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in m_Coroutines) coroutine.m_Done = true;
            m_Coroutines.Clear();
        }

        internal void StepCoroutines()
        {
            foreach (Coroutine coroutine in m_Coroutines.ToArray())
            {
                if (m_Destroyed || !gameObject.activeInHierarchy) return;
                if (!coroutine.m_Done && coroutine.m_StartFrame != Engine.FrameCount) coroutine.Step();
                if (coroutine.m_Done) m_Coroutines.Remove(coroutine);
            }
        }

        #endregion
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    /// <summary>A running routine. It waits on null (one frame), WaitForSeconds (scaled time),
    /// another Coroutine or a nested IEnumerator.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly IEnumerator m_Routine;
        private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal readonly int m_StartFrame;
        private float m_WaitUntil = float.MinValue;
        private Coroutine m_WaitFor;

        internal Coroutine(IEnumerator routine)
        {
            m_Routine = routine;
            m_Stack.Push(routine);
            m_StartFrame = Engine.FrameCount;
        }

        internal void Step()
        {
            if (Time.time < m_WaitUntil) return;
            if (m_WaitFor != null && !m_WaitFor.m_Done) return;
            m_WaitFor = null;

            while (m_Stack.Count > 0)
            {
                IEnumerator top = m_Stack.Peek();
                if (!top.MoveNext())
                {
                    m_Stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                if (current is WaitForSeconds wait)
                {
                    m_WaitUntil = Time.time + wait.m_Seconds;
                }
                else if (current is Coroutine other)
                {
                    if (!other.m_Done) m_WaitFor = other;
                    else continue;
                }
                // Here any other yielded value waits one frame. Unity instead waits on an
                // AsyncOperation until it completes, and on WaitForFixedUpdate until the next
                // physics step.
                return;
            }
            m_Done = true;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            var instance = (ScriptableObject)Activator.CreateInstance(type, true);
            instance.name = string.Empty;
            instance.Awaken();
            return instance;
        }

        internal void Awaken()
        {
            Engine.Send(this, "Awake");
            Engine.Send(this, "OnEnable");
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            // Unity calls OnDisable before OnDestroy when a ScriptableObject is destroyed. This
            // stub sends only OnDestroy.
            Engine.Send(this, "OnDestroy");
            m_Destroyed = true;
        }
    }
}
