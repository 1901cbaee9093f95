/*
 * Plays layered hit feedback for an obstacle: Init puts every part back into a stopped, hidden
 * state, and Play fires each part that is assigned. The flash is a chain of tweens. ImpactFlash
 * grows the renderer over 0.33 s, then FlashFadeOut fades its alpha over 0.5 s, then OnTweenDone
 * hides it. The two tweener fields are shared between Init and these steps so that a running tween
 * can be killed. Each tween's OnKill callback sets its field back to null. The explosion sprite
 * hides itself through a completion delegate that clears itself when it runs.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hit feedback for an obstacle: optional sound, particles, a scaling and fading flash, an
/// explosion sprite and a landano animation, each skipped when its field is unset.
/// </summary>
public class Impact : MonoBehaviour
{
    #region MEMBERS
    [SerializeField] protected LandanoAnimatedSprite   m_ExplosionSpriteAnimation   = null;
    [SerializeField] protected Renderer        m_Flash             = null;

    [Header("Landano Animation")]
    [SerializeField] protected AnimationDataController                 m_AnimationDataController       = null;
    [SerializeField] protected AnimationDataController.PlayerAnimationData m_AnimationData             = null;

    /// <summary>
    /// Target scale for the flash growth, 8 on x and y with z left at 1. Against a flash that
    /// starts at scale 1 it grows eightfold.
    /// </summary>
    protected readonly Vector3 FLASH_IMPACT_SCALE = new Vector3(8f, 8f, 1f);

    [SerializeField]
    protected List<ParticleSystem> m_ImpactParticles = new List<ParticleSystem>();

    [SerializeField]
    protected bool m_InitOnAwake = true;

    [SerializeField]
    protected List<AudioClip> m_ImpactSFXs      = new List<AudioClip>();

    protected Vector3 m_InitialFlashScale;
    protected Tweener m_FlashScaleTweener;
    protected Tweener m_FlashAlphaTweener;
    #endregion

    #region MONOBEHAVIOUR
    protected virtual void Awake()
	{
        if (m_Flash != null)
        {
            // Gives this renderer its own material instance, so the alpha changes made by Init and
            // the fade touch only this flash.
            m_Flash.material = new Material(m_Flash.material);
            // The starting scale must be captured before Init runs below, because Init writes it
            // back. Left unset, it would shrink the flash to Vector3.zero.
            m_InitialFlashScale = m_Flash.transform.localScale;
        }

        if (m_InitOnAwake)
        {
            Init();
        }

        if (m_AnimationDataController != null)
        {
            m_AnimationDataController.StopAnimation();
        }
    }
    #endregion

    #region PUBLIC
    public virtual void Init()
    {
        for (int i = 0; i < m_ImpactParticles.Count; i++)
        {
            m_ImpactParticles[i].Stop();
        }

        if (m_Flash != null)
        {
            // Flash tweens still running from the last Play are killed so they cannot undo this reset.
            if (m_FlashScaleTweener != null)
                m_FlashScaleTweener.Kill();
            if (m_FlashAlphaTweener != null)
                m_FlashAlphaTweener.Kill();

            // Undoes the growth to FLASH_IMPACT_SCALE left by an earlier Play.
            m_Flash.transform.localScale = m_InitialFlashScale;

            Color color = m_Flash.material.color;
            // Restores full opacity after an earlier fade to 0 while keeping the RGB channels.
            m_Flash.material.color = new Color(color.r, color.g, color.b, 1.0f);

            m_Flash.enabled = false;
        }

        if (m_ExplosionSpriteAnimation != null)
        {
            m_ExplosionSpriteAnimation.Stop();
            // Hidden until Play activates it. OnExplosionVisualDone hides it again after each run.
            m_ExplosionSpriteAnimation.gameObject.SetActive(false);
        }

        if (m_AnimationDataController != null)
        {
            m_AnimationDataController.StopAnimation();
        }
    }

    public virtual void Play()
    {
        if (m_ImpactSFXs.Count > 0)
            AudioManager.Instance.PlayRandomSFX(m_ImpactSFXs.ToArray());

        for (int i = 0; i < m_ImpactParticles.Count; i++)
        {
            m_ImpactParticles[i].Play();
        }

        if (m_Flash != null)
            ImpactFlash();

        if (m_ExplosionSpriteAnimation != null)
        {
            m_ExplosionSpriteAnimation.gameObject.SetActive(true);
            // The delegate is assigned on every Play and cleared when it fires, so each explosion
            // run hides the sprite exactly once.
            m_ExplosionSpriteAnimation.m_AnimationCompleteDelegate = OnExplosionVisualDone;
            m_ExplosionSpriteAnimation.Play("Explosion", false);
        }

        if (m_AnimationDataController != null)
        {
            m_AnimationDataController.PlayAnimation(m_AnimationData, null, true);
        }
    }
    #endregion

    #region PROTECTED
    protected virtual void ImpactFlash()
    {
        m_Flash.enabled = true;

        // Restarting the scale tween while a previous one is running stops the two from fighting
        // over localScale.
        if (m_FlashScaleTweener != null)
            m_FlashScaleTweener.Kill();

        Color color = m_Flash.material.color;
        // Alpha is forced back to 1 so a repeat hit starts fully visible even if an earlier fade
        // had lowered it.
        m_Flash.material.color = new Color(color.r, color.g, color.b, 1.0f);

        // The fade begins only when the growth completes, so the total flash lasts 0.33 + 0.5 =
        // 0.83 s unless it is killed early.
        m_FlashScaleTweener = m_Flash.transform.DOScale(FLASH_IMPACT_SCALE, 0.33f).SetEase(Ease.OutQuad).OnComplete(FlashFadeOut).OnKill(
            () =>
            {
                m_FlashScaleTweener = null;
            });
    }

    protected virtual void FlashFadeOut()
    {
        if (m_FlashAlphaTweener != null)
            m_FlashAlphaTweener.Kill();

        // Fades the material's alpha to 0 with an ease-in, so most of the fading happens near the
        // end of the 0.5 s.
        m_FlashAlphaTweener = m_Flash.material.DOFade(0.0f, 0.5f).SetEase(Ease.InQuad).OnComplete(OnTweenDone).OnKill(
            () =>
            {
                m_FlashAlphaTweener = null;
            });
    }

    protected virtual void OnTweenDone()
    {
        // The renderer is disabled after the fade, leaving it invisible until the next ImpactFlash
        // enables it.
        m_Flash.enabled = false;
    }

    protected virtual void OnExplosionVisualDone(LandanoAnimatedSprite animation, int clipId)
    {
        m_ExplosionSpriteAnimation.m_AnimationCompleteDelegate = null;
        m_ExplosionSpriteAnimation.gameObject.SetActive(false);
    }
    #endregion
}
