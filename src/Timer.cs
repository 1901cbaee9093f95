using System;
using UnityEngine;

/// <summary>
/// A countdown its owner ticks by calling Update every frame. Idle until started; m_OnDone fires
/// once when the running time reaches the duration.
/// </summary>
public class Timer
{
    #region members
    public Action m_OnDone;
    public Action m_OnUpdate;

    protected float m_StartTime;
    protected float m_Duration;
    protected float m_ElapsedTime;
    protected bool m_IsRunning;
    protected bool m_IsHandlingPauseManager = false;
    #endregion

    #region properties
    /// <summary>
    /// The duration Start() uses.
    /// </summary>
    public float StartTime
    {
        get { return m_StartTime; }
        set { m_StartTime = value; }
    }

    /// <summary>
    /// Elapsed over duration: 0 at start, 1 at the end.
    /// </summary>
    public float Ratio
    {
        get { return m_Duration > 0f ? Mathf.Clamp01(m_ElapsedTime / m_Duration) : (m_IsRunning ? 0f : 1f); }
    }

    /// <summary>
    /// While true the timer stands still whenever the pause manager is paused.
    /// </summary>
    public bool IsHandlingPauseManager
    {
        get { return m_IsHandlingPauseManager; }
        set { m_IsHandlingPauseManager = value; }
    }
    #endregion

    public Timer(float startTime = 0f)
    {
        m_StartTime = startTime;
    }

    #region methods
    public void Start()
    {
        Start(m_StartTime);
    }

    public void Start(float duration)
    {
        m_Duration = duration;
        m_ElapsedTime = 0f;
        m_IsRunning = true;
    }

    /// <summary>
    /// Stops without firing m_OnDone.
    /// </summary>
    public void Stop()
    {
        m_IsRunning = false;
    }

    /// <summary>
    /// Cancels a running countdown; StartTime and the callbacks are kept.
    /// </summary>
    public void Reset()
    {
        m_IsRunning = false;
        m_ElapsedTime = 0f;
    }

    public void Update()
    {
        if (!m_IsRunning || (m_IsHandlingPauseManager && PauseManager.Instance.IsPaused))
        {
            return;
        }

        m_ElapsedTime += Time.deltaTime;

        if (m_OnUpdate != null)
        {
            m_OnUpdate();
        }

        if (m_ElapsedTime >= m_Duration)
        {
            // Marked finished before the callback, so m_OnDone may start the timer again.
            m_ElapsedTime = m_Duration;
            m_IsRunning = false;

            if (m_OnDone != null)
            {
                m_OnDone();
            }
        }
    }
    #endregion
}
