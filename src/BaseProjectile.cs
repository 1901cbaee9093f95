using UnityEngine;

/// <summary>
/// Base of the projectiles a character fires: Shoot keeps the destination aimed at until
/// StopProjectile ends the shot.
/// </summary>
public class BaseProjectile : MonoBehaviour
{
    protected Transform m_Destination;
    protected bool m_IsShooting = false;

    public bool IsShooting
    {
        get { return m_IsShooting; }
    }

    public Transform Destination
    {
        get { return m_Destination; }
    }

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
