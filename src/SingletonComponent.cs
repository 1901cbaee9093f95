using UnityEngine;

/// <summary>
/// Component singleton. Reading Instance finds the component in the scene, or creates a
/// GameObject carrying it when there is none.
/// </summary>
public class SingletonComponent<T> : MonoBehaviour where T : Component
{
    private static T m_Instance = null;
    public static T Instance
    {
        get
        {
            if (IsInstanceNull)
            {
                GameObject go = new GameObject(typeof(T).Name);
                m_Instance = go.AddComponent<T>();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Tests for the instance, finding one the scene holds, without creating one the way Instance
    /// would.
    /// </summary>
    public static bool IsInstanceNull
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<T>();
            }
            return m_Instance == null;
        }
    }
}
