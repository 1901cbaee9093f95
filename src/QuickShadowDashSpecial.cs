/*
 * Dash hit area. StartSpecial places the effect and its expand target at the anchor, then tweens
 * the target to the end anchor's local position while OnSpecialUpdate widens the collider to
 * match. Completion or StopSpecial disables the collider and collapses its width to zero.
 */
using UnityEngine;
using DG.Tweening;

public class QuickShadowDashSpecial : BaseSpecial
{

    [SerializeField]
    protected float m_SpecialMovementDuration = 0.75f;
    [SerializeField]
    protected Ease m_SpecialEase = Ease.InBack;
    [SerializeField]
    protected BoxCollider2D m_Collider = null;
    [SerializeField]
    protected Transform m_EndAnchor = null;
    [SerializeField]
    protected Transform m_ColliderExpandTarget = null;

    protected Tweener m_Tween;

    /// <summary>
    /// Kills a running tween so its callbacks no longer touch this object after it is destroyed.
    /// </summary>
    protected virtual void OnDestroy()
    {
        if(m_Tween != null)
        { 
            m_Tween.Kill(); 
        }
    }

    protected virtual void Awake()
    {
        m_Collider.enabled = false;
    }

    public override void StartSpecial(Transform anchor = null)
    {
        base.StartSpecial(anchor);
        transform.position = m_Anchor.position;
        m_ColliderExpandTarget.position = m_Anchor.position;
        m_Collider.enabled = true;
        m_Collider.size = new Vector2(0.0f, m_Collider.size.y);

        m_Tween = m_ColliderExpandTarget.DOLocalMove(m_EndAnchor.localPosition, m_SpecialMovementDuration)
            .SetEase(m_SpecialEase)
            .OnComplete(OnSpecialDone)
            .OnUpdate(OnSpecialUpdate);
    }

    public override void StopSpecial()
    {
        base.StopSpecial();           
        if ( m_Tween != null)
        {
            m_Tween.Kill();
        }
        m_Collider.enabled = false;
        m_Collider.size = new Vector2(0.0f, m_Collider.size.y);
    }

    protected virtual void OnSpecialUpdate()
    {
        // Width is twice the anchor-to-target distance and height is kept; for example, a target 3
        // units from the anchor gives a width of 6.
        m_Collider.size = new Vector2(Vector2.Distance(m_Anchor.position, m_ColliderExpandTarget.position) * 2.0f, m_Collider.size.y);
    }

    protected virtual void OnSpecialDone()
    {
        m_Collider.enabled = false;
        m_Collider.size = new Vector2(0.0f, m_Collider.size.y);
    }
}
