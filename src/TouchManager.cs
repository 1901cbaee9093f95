using UnityEngine;

/// <summary>
/// Owner of touch input. IsHandlingTouches is the global switch for touch processing.
/// </summary>
public class TouchManager : SingletonComponent<TouchManager>
{
    private bool m_IsHandlingTouches = true;

    public bool IsHandlingTouches
    {
        get { return m_IsHandlingTouches; }
        set { m_IsHandlingTouches = value; }
    }
}
