/*
 * Shows a flame effect while the character is in this state and hides it afterwards. The first
 * OnBegin moves the flame container under the first "FX_Anchor" transform in the animator's
 * hierarchy at zero scale. Each OnBegin grows it to full size over half a second, and OnEnd
 * shrinks it back, stopping and deactivating the sprite when the shrink completes.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class QuickShadowSpecialModeState : CharacterState
{
    [SerializeField]
    protected Transform m_SpecialFlameFXContainer;
    [SerializeField]
    protected LandanoAnimatedSprite m_SpecialFlameFX;

    /// <summary>
    /// Makes the reparenting run only once per component, on the first OnBegin.
    /// </summary>
    protected bool m_IsParented = false;
    protected Tweener m_HideTweener;

    public Transform SpecialFlameFXContainer
    {
        get { return m_SpecialFlameFXContainer; }
    }

    protected override void Start()
    {
        base.Start();
        m_SpecialFlameFX.Stop();
        m_SpecialFlameFX.gameObject.SetActive(false);
    }

    public override void OnBegin()
    {
        base.OnBegin();

        if (!m_IsParented)
        {
            ParentFXToAnimation();
        }

        ShowSpecialFX();
    }

    public override void OnEnd()
    {
        base.OnEnd();
        HideSpecialFX();
    }

    protected void ParentFXToAnimation()
    {
        m_IsParented = true;

        List<Transform> transList = new List<Transform>();
        GenericFunctions.FindChildByName(Character.AnimationController.Animator.transform, ref transList, "FX_Anchor");
        // transList is indexed without a check, so a hierarchy with no "FX_Anchor" throws here.
        m_SpecialFlameFXContainer.transform.parent = transList[0];
        m_SpecialFlameFXContainer.transform.Reset();
        // Zero scale makes the first ShowSpecialFX grow the flame from nothing.
        m_SpecialFlameFXContainer.transform.localScale = Vector3.zero;
    }

    protected void ShowSpecialFX()
    {
        // A shrink still running from the last exit is killed, so its end cannot hide the flame.
        if (m_HideTweener != null)
            m_HideTweener.Kill();

        m_SpecialFlameFX.gameObject.SetActive(true);
        m_SpecialFlameFX.Play("Idle", false);
        m_SpecialFlameFXContainer.DOScale(Vector3.one, 0.5f).SetEase(Ease.InOutQuint);
    }

    protected void HideSpecialFX()
    {
        // The tween is kept so ShowSpecialFX can cancel it before its completion callback runs.
        m_HideTweener = m_SpecialFlameFXContainer.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InOutQuint).OnComplete(OnSpecialFXHidden);
    }

    protected void OnSpecialFXHidden()
    {
        m_SpecialFlameFX.Stop();
        m_SpecialFlameFX.gameObject.SetActive(false);
    }
}
