using DG.Tweening;
using UnityEngine;

/// <summary>
/// A civilian waiting on a unit's lane with a help hint above. The character saves it by running
/// into it: the civilian reports itself to the gameplay context once.
/// </summary>
public class CivilianContext : MonoBehaviour
{
    #region members
    [SerializeField] protected Collider2D m_Collider = null;
    [SerializeField] protected GameObject m_Hint = null;

    protected UnitData m_UnitData;
    protected bool m_IsAvailable = true;
    protected bool m_IsSaved = false;
    protected Transform m_PoolParent;
    #endregion

    #region properties
    public UnitData UnitData
    {
        get { return m_UnitData; }
    }

    public bool IsAvailable
    {
        get { return m_IsAvailable; }
    }
    #endregion

    #region MONOBEHAVIOUR
    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        if (!m_IsSaved && collider.CompareTag("Player"))
        {
            m_IsSaved = true;
            DeactivateCollider();
            HideHint(false);
            GamePlayContext.Instance.OnCivilianSaved(this);
        }
    }
    #endregion

    #region methods
    /// <summary>
    /// Called once the pool has made this civilian.
    /// </summary>
    public void OnPrefabInstantiated()
    {
        if (m_Collider == null)
        {
            m_Collider = GetComponent<Collider2D>();
        }
        m_IsAvailable = true;
    }

    /// <summary>
    /// Handing the civilian out turns its collider on; it stays in use until released.
    /// </summary>
    public void ActivateCollider()
    {
        m_IsAvailable = false;
        if (m_Collider != null)
        {
            m_Collider.enabled = true;
        }
    }

    public void DeactivateCollider()
    {
        if (m_Collider != null)
        {
            m_Collider.enabled = false;
        }
    }

    /// <summary>
    /// Puts the civilian of unitData on a lane anchor, at localPosition, with its hint shown.
    /// </summary>
    public virtual void Place(UnitData unitData, Transform anchor, Vector3 localPosition)
    {
        m_UnitData = unitData;
        m_IsSaved = false;
        if (m_PoolParent == null)
        {
            m_PoolParent = transform.parent;
        }
        transform.parent = anchor;
        transform.localPosition = localPosition;

        if (m_Hint != null)
        {
            m_Hint.transform.localScale = Vector3.one;
            m_Hint.SetActive(true);
        }
    }

    /// <summary>
    /// Gives the civilian back to the pool.
    /// </summary>
    public virtual void Release()
    {
        DeactivateCollider();
        m_UnitData = null;
        transform.parent = m_PoolParent;
        transform.localPosition = Vector3.zero;
        m_IsAvailable = true;
    }

    /// <summary>
    /// Hides the help hint, at once or by shrinking it away.
    /// </summary>
    public void HideHint(bool immediate)
    {
        if (m_Hint == null)
        {
            return;
        }

        if (immediate)
        {
            m_Hint.SetActive(false);
        }
        else
        {
            m_Hint.transform.DOScale(Vector3.zero, 0.2f).OnComplete(() => m_Hint.SetActive(false));
        }
    }
    #endregion
}
