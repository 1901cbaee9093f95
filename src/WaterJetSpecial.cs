/*
 * Water jet whose particle systems play on StartSpecial and stop on StopSpecial, with setters that
 * apply one start lifetime, size or rotation to all of them. Its collider is disabled on Awake and
 * afterwards only toggled after a delay: ActivateCollider enables it after 0.1 s, and StopSpecial
 * disables it after 0.6 s. Only one toggle coroutine is kept, so a newer request cancels a pending
 * one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WaterJetSpecial : BaseSpecial
{
    [SerializeField]
    protected BoxCollider2D m_Collider = null;
    [SerializeField]
    protected List<ParticleSystem> m_JetParticles = null;

    /// <summary>
    /// Handle to the pending delayed toggle, kept so that a newer request can cancel it.
    /// </summary>
    private Coroutine m_SetColliderActiveAfterDelayCoroutine = null;

    public BoxCollider2D Collider
    {
        get
        {
            return m_Collider;
        }
    }

    protected virtual void Awake()
    {
        m_Collider.enabled = false;
    }

    public override void StartSpecial(Transform anchor = null)
    {
        base.StartSpecial(anchor);
        for (int i = 0; i < m_JetParticles.Count; i++ )
        {
            m_JetParticles[i].Play();
        }
    }

    public void ActivateCollider()
    {
        if (m_SetColliderActiveAfterDelayCoroutine != null)
        {
            StopCoroutine(m_SetColliderActiveAfterDelayCoroutine);
            m_SetColliderActiveAfterDelayCoroutine = null;
        }

        m_SetColliderActiveAfterDelayCoroutine = StartCoroutine(SetColliderActiveAfterDelay(true));
    }

    public override void StopSpecial()
    {
        base.StopSpecial();
        
        // Stop the jet itself
        for (int i = 0; i < m_JetParticles.Count; i++)
        {
            m_JetParticles[i].Stop();
        }

        // Cancelling here prevents an activation still pending from ActivateCollider from enabling
        // the collider after the stop.
        if (m_SetColliderActiveAfterDelayCoroutine != null)
        {
            StopCoroutine(m_SetColliderActiveAfterDelayCoroutine);
            m_SetColliderActiveAfterDelayCoroutine = null;
        }

        // The collider stays enabled for 0.6 s after the jet stops, so it can still hit during
        // that tail.
        m_SetColliderActiveAfterDelayCoroutine = StartCoroutine(SetColliderActiveAfterDelay(false));
    }

    public void SetParticleLifeTime(float lifeTime)
    {
        for (int i = 0; i < m_JetParticles.Count; i++)
        {
            m_JetParticles[i].startLifetime = lifeTime;
        }
    }

    public void SetParticleStartSize(float startSize)
    {
        for (int i = 0; i < m_JetParticles.Count; i++)
        {
            m_JetParticles[i].startSize = startSize;
        }
    }

    public void SetParticleStartRotation(float rotation)
    {
        for (int i = 0; i < m_JetParticles.Count; i++)
        {
            m_JetParticles[i].startRotation = rotation;
        }
    }

    public void SetColliderPosition(Vector3 position)
    {
        m_Collider.transform.position = position;
    }

    protected IEnumerator SetColliderActiveAfterDelay(bool activate)
    {
        yield return new WaitForSeconds(activate ? 0.1f : 0.6f );
        m_Collider.enabled = activate;
    }
}
