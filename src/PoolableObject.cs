using ObjectPool;
using UnityEngine;

/// <summary>
/// A pooled prefab instance: hidden while in the pool, shown while handed out.
/// </summary>
public class PoolableObject : MonoBehaviour, IPoolable
{
    #region members
    protected AbstractPool m_Pool;
    protected bool m_IsAllocated = false;
    #endregion

    #region IPoolable
    public virtual void Init(AbstractPool pool)
    {
        m_Pool = pool;
        gameObject.SetActive(false);
    }

    public virtual void OnAllocate()
    {
        m_IsAllocated = true;
        gameObject.SetActive(true);
    }

    public virtual void OnDeallocate()
    {
        m_IsAllocated = false;
        gameObject.SetActive(false);
    }

    public virtual void Destroy()
    {
        Object.Destroy(gameObject);
    }
    #endregion

    #region methods
    /// <summary>
    /// Gives the object back to the pool it came from.
    /// </summary>
    public virtual void Recycle()
    {
        if (m_IsAllocated)
        {
            m_Pool.Recycle(this);
        }
    }
    #endregion
}
