using UnityEngine;

/// <summary>
/// A temporary unit shown during the intro: a pooled unit filled from a UnitData at a spawn
/// position, given back by CleanUp.
/// </summary>
public class IntroUnitData
{
    #region members
    protected UnitData m_UnitData;
    protected Transform m_Parent;
    protected Vector3 m_SpawnPosition;
    protected Unit m_Unit;
    #endregion

    #region properties
    public Unit Unit
    {
        get { return m_Unit; }
    }
    #endregion

    public IntroUnitData(UnitData unitData, Transform parent, Vector3 spawnPosition)
    {
        m_UnitData = unitData;
        m_Parent = parent;
        m_SpawnPosition = spawnPosition;
    }

    #region methods
    public void Init()
    {
        m_Unit = SequencePoolController.Instance.GetNextAvailableUnit();
        m_Unit.Init(m_UnitData);
        m_Unit.transform.parent = m_Parent;
        m_Unit.transform.position = m_SpawnPosition;
    }

    public void CleanUp()
    {
        m_Unit.Recycle();
        m_Unit = null;
    }
    #endregion
}
