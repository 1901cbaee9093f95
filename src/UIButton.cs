using UnityEngine;

/// <summary>
/// A button on a collider. TouchManager sends it the touches that land on that collider: a press
/// raises ButtonDownResponse, a release over it ButtonFiredResponse, and a touch that leaves it or
/// is cancelled ButtonCancelResponse.
/// </summary>
public class UIButton : MonoBehaviour
{
    #region Attributes

    public UIButtonResponse ButtonDownResponse;
    public UIButtonResponse ButtonFiredResponse;
    public UIButtonResponse ButtonCancelResponse;

    [SerializeField]
    protected string m_ButtonUpSpriteName;

    [SerializeField]
    protected string m_ButtonDownSpriteName;

    protected Collider m_ButtonCollider;
    protected bool m_IsPressed;

    #endregion

    #region Unity Methods

    protected virtual void Awake()
    {
        m_ButtonCollider = GetComponent<Collider>();
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Input reaches the button only through its collider, so switching the collider switches input.
    /// </summary>
    public void SetEnabled(bool enabled)
    {
        if (m_ButtonCollider != null)
        {
            m_ButtonCollider.enabled = enabled;
        }
    }

    public virtual void OnTouchDown(TouchEvent touch)
    {
        m_IsPressed = true;

        if (ButtonDownResponse != null)
        {
            ButtonDownResponse();
        }
    }

    public virtual void OnTouchMove(TouchEvent touch)
    {
    }

    public virtual void OnTouchUp(TouchEvent touch)
    {
        if (m_IsPressed)
        {
            m_IsPressed = false;

            if (ButtonFiredResponse != null)
            {
                ButtonFiredResponse();
            }
        }
    }

    public virtual void OnTouchCancel(TouchEvent touch)
    {
        if (m_IsPressed)
        {
            m_IsPressed = false;

            if (ButtonCancelResponse != null)
            {
                ButtonCancelResponse();
            }
        }
    }

    #endregion
}
