using System;
using TelraTia.BelnoTra;
using UnityEngine;

/// <summary>
/// A button on a collider. TouchManager sends it the touches that land on that collider: a press
/// raises ButtonDownResponse, a release over it ButtonFiredResponse, and a touch that leaves it or
/// is cancelled ButtonCancelResponse. Its sprite shows m_ButtonDownSpriteName while pressed and
/// m_ButtonUpSpriteName otherwise. As an IBUIButton it is Pressed and Selected on a press, Released
/// on a release over it, and Deselected when the press ends either way, for its button effects.
/// </summary>
public class UIButton : MonoBehaviour, IBUIButton
{
    #region Attributes

    public event Action<IBUIButton> Deselected;
    public event Action<IBUIButton> Pressed;
    public event Action<IBUIButton> Released;
    public event Action<IBUIButton> Selected;

    public UIButtonResponse ButtonDownResponse;
    public UIButtonResponse ButtonFiredResponse;
    public UIButtonResponse ButtonCancelResponse;

    [SerializeField]
    protected string m_ButtonUpSpriteName;

    [SerializeField]
    protected string m_ButtonDownSpriteName;

    protected Collider m_ButtonCollider;
    protected LandanoSprite m_ButtonSprite;
    protected bool m_IsPressed;

    #endregion

    #region Unity Methods

    protected virtual void Awake()
    {
        m_ButtonCollider = GetComponent<Collider>();
        m_ButtonSprite = GetComponentInChildren<LandanoSprite>();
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
        SwitchButtonSprite(m_ButtonDownSpriteName);

        if (ButtonDownResponse != null)
        {
            ButtonDownResponse();
        }
        Pressed?.Invoke(this);
        Selected?.Invoke(this);
    }

    public virtual void OnTouchMove(TouchEvent touch)
    {
    }

    public virtual void OnTouchUp(TouchEvent touch)
    {
        if (m_IsPressed)
        {
            m_IsPressed = false;
            SwitchButtonSprite(m_ButtonUpSpriteName);

            if (ButtonFiredResponse != null)
            {
                ButtonFiredResponse();
            }
            Released?.Invoke(this);
            Deselected?.Invoke(this);
        }
    }

    public virtual void OnTouchCancel(TouchEvent touch)
    {
        if (m_IsPressed)
        {
            m_IsPressed = false;
            SwitchButtonSprite(m_ButtonUpSpriteName);

            if (ButtonCancelResponse != null)
            {
                ButtonCancelResponse();
            }
            Deselected?.Invoke(this);
        }
    }

    #endregion

    #region Private Methods

    private void SwitchButtonSprite(string spriteName)
    {
        if (m_ButtonSprite != null && !string.IsNullOrEmpty(spriteName))
        {
            m_ButtonSprite.SwitchSprite(spriteName);
        }
    }

    #endregion
}
