/*
 * Turns swipes and two UI buttons into lane-change and action calls on the gameplay context's
 * current character. Handlers are attached in Start and removed in OnDestroy. A flag makes the
 * action fire only once per press until the press is released or cancelled.
 */
using UnityEngine;

/// <summary>
/// In game UI controller.
/// 
/// Operates the UI (catches input events)
/// </summary>
public class InGameUIController : SubjectObserver
{
    #region Attributes

    [SerializeField]
    protected UIButton m_ChangeLaneButton;

    [SerializeField]
    protected UIButton m_ActionButton;

    [SerializeField]
    protected TransformationMotion m_TransformationMotion;

    /// <summary>
    /// Set on the first press and cleared on release or cancel, so repeated down events during one
    /// hold trigger the action only once.
    /// </summary>
    private bool m_HasPressedAction;

    #endregion

    #region Sequence

    protected override void Start()
    {
        base.Start();

        if (m_TransformationMotion != null)
        {
            // A swipe and a change-lane button press both go to the same handler.
            m_TransformationMotion.OnSwip += OnChangeLane;
        }

        if (m_ActionButton != null)
        {
            m_ActionButton.ButtonDownResponse += OnActionPress;
            m_ActionButton.ButtonFiredResponse += OnActionRelease;
            m_ActionButton.ButtonCancelResponse += OnActionCancelled;
        }

        if (m_ChangeLaneButton != null)
        {
            m_ChangeLaneButton.ButtonDownResponse += OnChangeLane;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (m_TransformationMotion != null)
        {
            m_TransformationMotion.OnSwip -= OnChangeLane;
        }

        if (m_ActionButton != null)
        {
            m_ActionButton.ButtonDownResponse -= OnActionPress;
            m_ActionButton.ButtonFiredResponse -= OnActionRelease;
            m_ActionButton.ButtonCancelResponse -= OnActionCancelled;
        }

        if (m_ChangeLaneButton != null)
        {
            m_ChangeLaneButton.ButtonDownResponse -= OnChangeLane;
        }
    }

    #endregion

    #region Input Management

    private void OnChangeLane()
    {
        // This assumes the context and its current character exist when input arrives.
        GamePlayContext.Instance.CurrentCharacter.OnChangeLane();
    }

    private void OnActionPress()
    {
        if (!m_HasPressedAction)
        {
            GamePlayContext.Instance.CurrentCharacter.OnActionPress();
            m_HasPressedAction = true;
        }
    }

    private void OnActionRelease()
    {
        m_HasPressedAction = false;
    }

    private void OnActionCancelled()
    {
        OnActionRelease();
    }

    #endregion
}
