using System;
using System.Collections;
using UnityEngine;

namespace CoroutineUtils
{
    /// <summary>
    /// Runs coroutines for callers that are not MonoBehaviours, on a hidden object kept across
    /// scene loads.
    /// </summary>
    public class CoroutineRunner : MonoBehaviour
    {
        #region members
        private static CoroutineRunner m_Instance = null;
        #endregion

        #region properties
        protected static CoroutineRunner Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    GameObject go = new GameObject("[CoroutineRunner]");
                    DontDestroyOnLoad(go);
                    m_Instance = go.AddComponent<CoroutineRunner>();
                }
                return m_Instance;
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Invokes action once, delaySeconds from now.
        /// </summary>
        public static Coroutine DelayedInvokation(Action action, float delaySeconds)
        {
            return Instance.StartCoroutine(InvokeAfter(action, delaySeconds));
        }

        private static IEnumerator InvokeAfter(Action action, float delaySeconds)
        {
            yield return new WaitForSeconds(delaySeconds);
            action();
        }
        #endregion
    }
}
