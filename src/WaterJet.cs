/*
 * Toggles a water-stream projectile: Shoot starts the stream when idle and stops it when already
 * running, and stopping plays a final splash.
 */
using UnityEngine;

public class WaterJet : BaseProjectile
{
    [SerializeField]
    protected ParticleSystem m_WaterParticule;
    [SerializeField]
    protected ParticleSystem m_FinalWaterSplash;

    public override void Shoot(Transform destination)
    {
        m_FinalWaterSplash.Stop();

        if (!m_WaterParticule.isPlaying)
        {
            m_WaterParticule.Play();
            base.Shoot(destination);
        }
        else
        {
            StopProjectile();
        }
    }

    public override void StopProjectile()
    {
        // true also stops the child particle systems.
        m_WaterParticule.Stop(true);
        m_FinalWaterSplash.Play();
        base.StopProjectile();
    }
}
