/*
 * Jump effect that moves its dust anchor to the special's anchor once at start, then plays every
 * dust particle system.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoulderJumpSpecial : BaseSpecial
{
    [SerializeField]
   protected Transform m_FXAnchor;
    [SerializeField]
    protected List<ParticleSystem> m_DustParticles;

    public override void StartSpecial(Transform anchor = null)
    {
        base.StartSpecial(anchor);
        // The dust is placed once and does not follow the anchor afterwards.
        m_FXAnchor.transform.position = m_Anchor.transform.position;
        for(int i = 0; i < m_DustParticles.Count; i++)
        {
            m_DustParticles[i].Play();
        }
    }
}
