using System;
using System.Collections;
using TelraTia.LandanoAnimations;
using UnityEngine;

/// <summary>
/// Plays a character's or prop's animations from PlayerAnimationData. A non-looping animation
/// ends after its clip length over its speed; then the completion callback runs and a queued
/// animation starts.
/// </summary>
public class AnimationDataController : MonoBehaviour
{
    [Serializable]
    public class PlayerAnimationData
    {
        public string m_AnimationName;
        public bool m_Loop;
        public bool m_Queue;
        public float m_Speed = 1f;
        public float m_StartTime;

        public PlayerAnimationData(string animationName, bool loop, bool queue, float speed, float startTime)
        {
            m_AnimationName = animationName;
            m_Loop = loop;
            m_Queue = queue;
            m_Speed = speed;
            m_StartTime = startTime;
        }
    }

    #region members
    [SerializeField] protected float m_ClipLength = 1f;
    /// <summary>
    /// The rig that shows the clips: each animation played here plays its clip on it.
    /// </summary>
    [SerializeField] protected LandanoAnimator m_Animator = null;

    protected PlayerAnimationData m_CurrentAnimation;
    protected Action m_OnComplete;
    protected PlayerAnimationData m_QueuedAnimation;
    protected Action m_QueuedOnComplete;
    protected float m_ElapsedTime;
    #endregion

    #region properties
    public LandanoAnimator Animator
    {
        get { return m_Animator; }
    }
    #endregion

    #region MONOBEHAVIOUR
    protected virtual void Update()
    {
        if (m_CurrentAnimation == null)
        {
            return;
        }

        m_ElapsedTime += Time.deltaTime * m_CurrentAnimation.m_Speed;
        if (m_CurrentAnimation.m_Loop || m_ElapsedTime < m_ClipLength)
        {
            return;
        }

        Action onComplete = m_OnComplete;
        m_CurrentAnimation = null;
        m_OnComplete = null;

        if (m_QueuedAnimation != null)
        {
            PlayerAnimationData queued = m_QueuedAnimation;
            m_QueuedAnimation = null;
            StartAnimation(queued, m_QueuedOnComplete);
        }

        if (onComplete != null)
        {
            onComplete();
        }
    }
    #endregion

    #region methods
    /// <summary>
    /// Plays data; a queued one waits for the current animation to end. restart false keeps an
    /// animation of the same name running instead of starting it again.
    /// </summary>
    public void PlayAnimation(PlayerAnimationData data, Action onComplete, bool restart)
    {
        if (data == null)
        {
            return;
        }

        if (data.m_Queue && m_CurrentAnimation != null)
        {
            m_QueuedAnimation = data;
            m_QueuedOnComplete = onComplete;
            return;
        }

        if (!restart && m_CurrentAnimation != null && m_CurrentAnimation.m_AnimationName == data.m_AnimationName)
        {
            return;
        }

        StartAnimation(data, onComplete);
    }

    public void StopAnimation()
    {
        m_CurrentAnimation = null;
        m_OnComplete = null;
        m_QueuedAnimation = null;
        m_QueuedOnComplete = null;
        if (m_Animator != null)
        {
            m_Animator.Stop();
        }
    }

    protected void StartAnimation(PlayerAnimationData data, Action onComplete)
    {
        m_CurrentAnimation = data;
        m_OnComplete = onComplete;
        m_ElapsedTime = data.m_StartTime * m_ClipLength;
        if (m_Animator != null)
        {
            Hashtable parameters = new Hashtable();
            parameters[LandanoAnimator.eAnimationParameters.WRAP_MODE] = data.m_Loop ? WrapMode.Loop : WrapMode.Once;
            m_Animator.Play(data.m_AnimationName, parameters);
        }
    }
    #endregion
}
