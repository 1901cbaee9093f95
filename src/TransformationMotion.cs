using UnityEngine;

/// <summary>
/// The swipe area: a touch pressed on it that travels m_SwipeDistance screen pixels raises OnSwip,
/// once per touch.
/// </summary>
public class TransformationMotion : UIButton
{
    #region Attributes

    public event System.Action OnSwip;

    [SerializeField]
    protected float m_SwipeDistance = 100f;

    private Vector2 m_TouchStartPosition;
    private bool m_HasSwiped;

    #endregion

    #region Touch Events

    public override void OnTouchDown(TouchEvent touch)
    {
        base.OnTouchDown(touch);

        m_TouchStartPosition = touch.position;
        m_HasSwiped = false;
    }

    public override void OnTouchMove(TouchEvent touch)
    {
        base.OnTouchMove(touch);

        if (!m_HasSwiped && Vector2.Distance(touch.position, m_TouchStartPosition) >= m_SwipeDistance)
        {
            m_HasSwiped = true;

            if (OnSwip != null)
            {
                OnSwip();
            }
        }
    }

    #endregion
}
