/*
 * Jet effect that plays its particles on StartSpecial, moves the jet anchor to any given anchor
 * and starts a timer. While the timer runs, the jet follows m_Anchor and particle lifetime grows
 * from 0.17 to 0.32 with the timer ratio. The particles stop when the timer ends or on
 * StopSpecial, and Update ticks the timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaterJetJumpSpecial : BaseSpecial
{
    protected const float MIN_LIFE_TIME = 0.17f;
    protected const float MAX_LIFE_TIME = 0.32f;

    [SerializeField]
    protected Transform m_JetAnchor;
    protected bool m_IsInit;
    [SerializeField]
    protected List<ParticleSystem> m_JetParticles = new List<ParticleSystem>();
    protected Timer m_JetTimer = new Timer(0.8f);

    public override void StartSpecial(Transform anchor = null)
    {
        base.StartSpecial(anchor);
        // Timer callbacks are wired on the first start only; they are assigned with =, so they
        // replace any earlier handler rather than stacking.
        if(!m_IsInit)
        {
            Init();
        }
        for (int i = 0; i < m_JetParticles.Count; i++)
        {
            m_JetParticles[i].Play();
        }
        // With no anchor, the default, the jet stays where it is.
        if (anchor != null)
            m_JetAnchor.transform.position = anchor.transform.position;
        m_JetTimer.Start();
    }

    public override void StopSpecial()
    {
        for (int i = 0; i < m_JetParticles.Count; i++)
        {
            m_JetParticles[i].Stop();
        }
    }

    protected void Init()
    {
        m_IsInit = true;
        m_JetTimer.m_OnDone = OnTimerEnded;
        m_JetTimer.m_OnUpdate = OnTimerUpdate;
    }

    protected void OnTimerUpdate()
    {
        if (m_Anchor != null)
            m_JetAnchor.transform.position = m_Anchor.transform.position;
        for (int i = 0; i < m_JetParticles.Count; i++)
        {
            // Example: at a ratio of 0.5, the lifetime is 0.17 + 0.5 × 0.15 = 0.245 s.
            m_JetParticles[i].startLifetime = Mathf.Lerp(MIN_LIFE_TIME, MAX_LIFE_TIME, m_JetTimer.Ratio);
        }
    }

    protected void OnTimerEnded()
    {
        for (int i = 0; i < m_JetParticles.Count; i++)
        {
            m_JetParticles[i].Stop();
        }
    }

    protected void Update()
    {
        m_JetTimer.Update();
    }
}
