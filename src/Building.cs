using UnityEngine;

/// <summary>
/// The city building behind a unit. In use while a unit holds it.
/// </summary>
public class Building : MonoBehaviour
{
    #region members
    protected bool m_IsAvailable = true;
    protected Transform m_PoolParent;
    #endregion

    #region properties
    public bool IsAvailable
    {
        get { return m_IsAvailable; }
    }
    #endregion

    #region methods
    public virtual void PlaceOn(Transform anchor)
    {
        m_IsAvailable = false;
        m_PoolParent = transform.parent;
        transform.parent = anchor;
        transform.localPosition = Vector3.zero;
    }

    public virtual void Release()
    {
        m_IsAvailable = true;
        transform.parent = m_PoolParent;
        transform.localPosition = Vector3.zero;
    }
    #endregion
}
