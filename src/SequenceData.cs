using System.Collections.Generic;

/// <summary>
/// One named sequence of units of a mission, in play order.
/// </summary>
public class SequenceData
{
    #region members
    protected List<UnitData> m_UnitDatas = new List<UnitData>();
    #endregion

    #region properties
    public GameEnums.eDifficulty Difficulty { get; set; }

    public string Name { get; set; }

    public List<UnitData> UnitDatas
    {
        get { return m_UnitDatas; }
    }

    /// <summary>
    /// True when one of its units places a civilian on either lane.
    /// </summary>
    public bool ContainsCivilian
    {
        get
        {
            for (int i = 0; i < m_UnitDatas.Count; i++)
            {
                if (m_UnitDatas[i].ContainsCivilian)
                {
                    return true;
                }
            }
            return false;
        }
    }
    #endregion

    #region methods
    public void AddUnitData(UnitData unitData)
    {
        m_UnitDatas.Add(unitData);
    }
    #endregion
}
