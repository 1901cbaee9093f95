/*
 * Landing effect whose particles play on StartSpecial and stop on StopSpecial. Its 2D collider
 * starts disabled, is enabled only through ActivateCollider, and is disabled half a second after
 * the special stops.
 */
using UnityEngine;
using System.Collections;

public class PrimalLeapLandingSpecial : BaseSpecial
{

    [SerializeField]
    protected BoxCollider2D m_Collider = null;
    [Header("Additional Visual Effects")]
    [SerializeField]
    private ParticleSystem m_LandingParticles = null;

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

    public void ActivateCollider()
    {
        m_Collider.enabled = true;
    }

    public override void StartSpecial(Transform anchor)
    {
        m_LandingParticles.Play(true);
        base.StartSpecial(anchor);
    }

    public override void StopSpecial()
    {
        base.StopSpecial();
        // we stop the landing particles and disable the collider after a delay
        m_LandingParticles.Stop(true);
        // The collider keeps hitting for 0.5 s after the stop, and an ActivateCollider call inside
        // that window is overridden when the coroutine ends.
        StartCoroutine(SetColliderActiveAfterLifetime(false));
    }

    public void SetColliderPosition(Vector3 position)
    {
        m_Collider.transform.position = position;
    }

    protected IEnumerator SetColliderActiveAfterLifetime(bool activate)
    {
        yield return new WaitForSeconds(0.5f);
        m_Collider.enabled = activate;
    }
}
