using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A sprite animation made of named clips. A clip played without looping stops at its end and
/// reports it through m_AnimationCompleteDelegate with the clip's index.
/// </summary>
public class LandanoAnimatedSprite : MonoBehaviour
{
    [Serializable]
    public class Clip
    {
        public string m_Name;
        public float m_Duration;
    }

    #region members
    public Action<LandanoAnimatedSprite, int> m_AnimationCompleteDelegate;

    [SerializeField] protected List<Clip> m_Clips = new List<Clip>();

    protected int m_CurrentClipId = -1;
    protected bool m_Loop;
    protected bool m_IsPlaying = false;
    protected float m_ElapsedTime;
    #endregion

    #region MONOBEHAVIOUR
    protected virtual void Update()
    {
        if (!m_IsPlaying)
        {
            return;
        }

        m_ElapsedTime += Time.deltaTime;
        float duration = m_Clips[m_CurrentClipId].m_Duration;
        if (m_ElapsedTime < duration)
        {
            return;
        }

        if (m_Loop)
        {
            m_ElapsedTime -= duration;
            return;
        }

        m_IsPlaying = false;
        if (m_AnimationCompleteDelegate != null)
        {
            m_AnimationCompleteDelegate(this, m_CurrentClipId);
        }
    }
    #endregion

    #region methods
    /// <summary>
    /// Plays the named clip from its start; an unknown name plays nothing.
    /// </summary>
    public void Play(string clipName, bool loop)
    {
        m_CurrentClipId = m_Clips.FindIndex(clip => clip.m_Name == clipName);
        m_Loop = loop;
        m_ElapsedTime = 0f;
        m_IsPlaying = m_CurrentClipId >= 0;
    }

    public void Stop()
    {
        m_IsPlaying = false;
    }
    #endregion
}
