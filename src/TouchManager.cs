using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the touches each frame, finds through the registered cameras the button under each one and
/// sends it the press, the moves, the release or the cancel as TouchEvents. A button keeps the touch
/// that pressed it until the touch ends, is cancelled or leaves it.
/// </summary>
public class TouchManager : SingletonComponent<TouchManager>
{
    #region Attributes

    private bool m_IsHandlingTouches = true;
    private List<Camera> m_Cameras = new List<Camera>();
    private Dictionary<int, UIButton> m_PressedButtons = new Dictionary<int, UIButton>();

    #endregion

    #region Public Properties

    /// <summary>
    /// Switched off while an overlay (the native spinner, an ad) covers the game; presses held then
    /// are cancelled.
    /// </summary>
    public bool IsHandlingTouches
    {
        get { return m_IsHandlingTouches; }
        set { m_IsHandlingTouches = value; }
    }

    #endregion

    #region Cameras

    public bool HasCamera(Camera cam)
    {
        return m_Cameras.Contains(cam);
    }

    public void AddCamera(Camera cam)
    {
        m_Cameras.Add(cam);
    }

    public void RemoveCamera(Camera cam)
    {
        m_Cameras.Remove(cam);
    }

    #endregion

    #region Unity Methods

    private void Update()
    {
        if (!m_IsHandlingTouches)
        {
            CancelPressedButtons();
            return;
        }

        for (int i = 0; i < Input.touchCount; i++)
        {
            HandleTouch(Input.GetTouch(i));
        }
    }

    private void OnDisable()
    {
        CancelPressedButtons();
    }

    #endregion

    #region Touch Handling

    private void HandleTouch(Touch touch)
    {
        TouchEvent touchEvent = new TouchEvent();
        touchEvent.fingerId = touch.fingerId;
        touchEvent.position = touch.position;
        touchEvent.deltaTime = Time.deltaTime;
        touchEvent.phase = touch.phase;

        UIButton pressedButton = null;
        m_PressedButtons.TryGetValue(touch.fingerId, out pressedButton);

        if (touch.phase == TouchPhase.Began)
        {
            UIButton button = GetButtonUnder(touch.position);
            if (button != null)
            {
                m_PressedButtons[touch.fingerId] = button;
                button.OnTouchDown(touchEvent);
            }
            return;
        }

        if (pressedButton == null)
        {
            return;
        }

        bool isOverButton = touch.phase != TouchPhase.Canceled && GetButtonUnder(touch.position) == pressedButton;

        if (touch.phase == TouchPhase.Ended || !isOverButton)
        {
            m_PressedButtons.Remove(touch.fingerId);
        }

        if (!isOverButton)
        {
            pressedButton.OnTouchCancel(touchEvent);
        }
        else if (touch.phase == TouchPhase.Ended)
        {
            pressedButton.OnTouchUp(touchEvent);
        }
        else
        {
            pressedButton.OnTouchMove(touchEvent);
        }
    }

    /// <summary>
    /// The first camera, in the order they were added, whose ray hits a button's collider decides.
    /// </summary>
    private UIButton GetButtonUnder(Vector2 position)
    {
        for (int i = 0; i < m_Cameras.Count; i++)
        {
            if (m_Cameras[i] == null || !m_Cameras[i].isActiveAndEnabled)
            {
                continue;
            }

            RaycastHit hit;
            if (Physics.Raycast(m_Cameras[i].ScreenPointToRay(position), out hit))
            {
                UIButton button = hit.collider.GetComponent<UIButton>();
                if (button != null)
                {
                    return button;
                }
            }
        }

        return null;
    }

    private void CancelPressedButtons()
    {
        TouchEvent touchEvent = new TouchEvent();
        touchEvent.phase = TouchPhase.Canceled;

        foreach (KeyValuePair<int, UIButton> pressed in new List<KeyValuePair<int, UIButton>>(m_PressedButtons))
        {
            touchEvent.fingerId = pressed.Key;

            if (pressed.Value != null)
            {
                pressed.Value.OnTouchCancel(touchEvent);
            }
        }

        m_PressedButtons.Clear();
    }

    #endregion
}
