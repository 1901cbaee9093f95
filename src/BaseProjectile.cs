using UnityEngine;

/// <summary>
/// Base of the projectiles a character fires: Shoot keeps the destination aimed at until
/// StopProjectile ends the shot.
/// </summary>
public class BaseProjectile : MonoBehaviour
{
    protected Transform m_Destination;
    protected bool m_IsShooting = false;

    public virtual void Shoot(Transform destination)
    {
        m_Destination = destination;
        m_IsShooting = true;
    }

    public virtual void StopProjectile()
    {
        m_IsShooting = false;
        m_Destination = null;
    }
}
