using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pooled obstacle prefab: the incidents under it, the lanes it may be used on and its height.
/// It goes back to its pool once every incident it handed out has left the screen.
/// </summary>
public class PoolableObstacleCollection : PoolableObject
{
    #region members
    [SerializeField] protected List<GameEnums.eLane> m_LaneCompatibility = new List<GameEnums.eLane>();
    [SerializeField] protected GameEnums.eObstacleHeight m_Height = GameEnums.eObstacleHeight.LOW;
    [SerializeField] protected List<Incident> m_Incidents = new List<Incident>();
    #endregion

    #region properties
    public List<GameEnums.eLane> LaneCompatibility
    {
        get { return m_LaneCompatibility; }
    }

    public GameEnums.eObstacleHeight Height
    {
        get { return m_Height; }
    }

    public List<Incident> Incidents
    {
        get { return m_Incidents; }
    }
    #endregion

    #region MONOBEHAVIOUR
    protected virtual void Update()
    {
        if (!m_IsAllocated)
        {
            return;
        }

        for (int i = 0; i < m_Incidents.Count; i++)
        {
            if (!m_Incidents[i].IsAvailable)
            {
                return;
            }
        }
        Recycle();
    }
    #endregion
}
