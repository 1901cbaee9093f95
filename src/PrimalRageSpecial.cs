/*
 * Plays staggered waves from a pool of animation effects around an anchor. StartSpecial plays one
 * free controller at once and starts a pause-aware timer whose callback plays the next free one
 * and restarts itself every m_DelayBetweenWaves. Meanwhile, Update keeps each active controller at
 * the anchor plus offset. StopSpecial stops, resets and hides all controllers, stops the timer and
 * unhooks its callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PrimalRageSpecial : BaseSpecial
{
    private const string PLAY_EFFECT_ANIMATION_NAME = "play";

    [SerializeField]
    private Vector3 m_AnchorOffset = new Vector3();
    [SerializeField]
    private float m_AnimationSpeed = 1.0f;
    [SerializeField]
    private float m_DelayBetweenWaves = 0.25f;
    [SerializeField]
    private List<AnimationDataController> m_AnimationControllers = new List<AnimationDataController>();
    
    private int m_NextAnimationIndex = 0;
    private bool m_IsStarted = false;
    /// <summary>
    /// Constructed with a zero duration; the real delay is passed to Start for each wave.
    /// </summary>
    private Timer m_PlayAnimationTimer = new Timer(0.0f);

    private void Awake()
    {
        for(int i = 0; i < m_AnimationControllers.Count; i++)
        {
            m_AnimationControllers[i].gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        // The timer is ticked every frame whether or not the special is started.
        m_PlayAnimationTimer.Update();

        if(m_IsStarted)
        {
            for(int i = 0; i < m_AnimationControllers.Count; i++)
            {
                if( m_AnimationControllers[i].gameObject.activeSelf )
                {
                    m_AnimationControllers[i].transform.position = m_Anchor.position;
                    m_AnimationControllers[i].transform.position += m_AnchorOffset;
                }
            }
        }
    }

    public override void StartSpecial( Transform anchor )
    {
        base.StartSpecial(anchor);
        m_Anchor = anchor;

        GetNextFreeAnimation();
                PlayAnimation();

        m_PlayAnimationTimer.IsHandlingPauseManager = true;
        m_PlayAnimationTimer.Start(m_DelayBetweenWaves);
        // Subscribed on every start and removed only in StopSpecial, so each StartSpecial needs a
        // matching StopSpecial or OnTimerDone runs more than once per wave.
        m_PlayAnimationTimer.m_OnDone += OnTimerDone;

        m_IsStarted = true;
    }

    public override void StopSpecial()
    {
        base.StopSpecial();

        for(int i = 0; i < m_AnimationControllers.Count; i++)
        {
            m_AnimationControllers[i].StopAnimation();
            m_AnimationControllers[i].transform.Reset();
            m_AnimationControllers[i].gameObject.SetActive(false);
        }

        m_PlayAnimationTimer.Stop();
        m_PlayAnimationTimer.m_OnDone -= OnTimerDone;
        m_IsStarted = false;
    }

    // Logic
    private void GetNextFreeAnimation()
    {
        bool hasFoundFree = false;
        int counter = 0;
        // Round-robin search from the last used index. For example, with three controllers and
        // index 1 playing, index 2 is checked next, then 0. If every controller is busy, the loop
        // gives up after 101 checks and the current index is reused.
        while(!hasFoundFree)
        {
            if( !m_AnimationControllers[m_NextAnimationIndex].Animator.IsPlaying() )
            {
                hasFoundFree = true;
            }
            else
            {
                m_NextAnimationIndex++;
                if(m_NextAnimationIndex >= m_AnimationControllers.Count)
                {
                    m_NextAnimationIndex = 0;
                }
            }

            counter++;
            if(counter > 100)
            {
                Debug.LogError(gameObject.name + " has stuck in a infinite loop!");
                break;
            }
        }
    }

    private void PlayAnimation()
    {
        m_AnimationControllers[m_NextAnimationIndex].gameObject.SetActive(true);
        m_AnimationControllers[m_NextAnimationIndex].PlayAnimation(new AnimationDataController.PlayerAnimationData(PLAY_EFFECT_ANIMATION_NAME, false, false, m_AnimationSpeed, 0.0f), null, true);
    }

    private void OnTimerDone()
    {
        GetNextFreeAnimation();
        PlayAnimation();
        m_PlayAnimationTimer.Start(m_DelayBetweenWaves);
    }
}
