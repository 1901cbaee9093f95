using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scrolls the level: units move left at BaseSpeed x SpeedMultiplier, a unit that has left the
/// screen goes back to the pool and a new one is laid after the last. While the gameplay
/// sequences play, each new unit takes the next UnitData of the mission's sequences, with its
/// obstacles sent on their lanes; otherwise units come empty.
/// </summary>
public class SequenceController : MonoBehaviour
{
    #region members
    [SerializeField] protected float m_BaseSpeed = 600f;

    protected Mission m_Mission;
    protected float m_RightScreenEdge;
    protected float m_LeftScreenEdge;

    protected List<Unit> m_ActiveUnits = new List<Unit>();
    protected List<Incident> m_ActiveIncidents = new List<Incident>();
    protected List<GameObject> m_MovingObjects = new List<GameObject>();

    protected SequenceData m_CurrentSequence;
    protected int m_CurrentUnitIndex;
    protected bool m_IsPlayingSequences = false;
    protected bool m_ForceEmptySequences = false;

    protected static SequenceController m_Instance = null;
    #endregion

    #region properties
    public static SequenceController Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<SequenceController>();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Scroll speed in units per second at a multiplier of 1.
    /// </summary>
    public float BaseSpeed
    {
        get { return m_BaseSpeed; }
    }

    public float SpeedMultiplier
    {
        get { return SpeedController.Instance.SpeedMultiplier; }
    }
    #endregion

    #region MONOBEHAVIOUR
    protected virtual void Update()
    {
        if (m_Mission == null)
        {
            return;
        }

        float step = m_BaseSpeed * SpeedMultiplier * Time.deltaTime;

        for (int i = m_ActiveUnits.Count - 1; i >= 0; i--)
        {
            Unit unit = m_ActiveUnits[i];
            unit.transform.position = unit.transform.position - new Vector3(step, 0f, 0f);
            if (unit.transform.position.x + unit.Width / 2f < m_LeftScreenEdge)
            {
                unit.Recycle();
                m_ActiveUnits.RemoveAt(i);
            }
        }

        for (int i = m_MovingObjects.Count - 1; i >= 0; i--)
        {
            if (m_MovingObjects[i] == null)
            {
                m_MovingObjects.RemoveAt(i);
                continue;
            }
            m_MovingObjects[i].transform.position = m_MovingObjects[i].transform.position - new Vector3(step, 0f, 0f);
        }

        // Obstacles move themselves; they keep the level's multiplier so they stay on their unit.
        for (int i = m_ActiveIncidents.Count - 1; i >= 0; i--)
        {
            if (m_ActiveIncidents[i] == null || m_ActiveIncidents[i].IsAvailable)
            {
                m_ActiveIncidents.RemoveAt(i);
                continue;
            }
            m_ActiveIncidents[i].SpeedMultiplier = SpeedMultiplier;
        }

        FillScreen();
    }
    #endregion

    #region methods
    /// <summary>
    /// Starts the level's scrolling with the screen covered by empty units.
    /// </summary>
    public void Init(Mission mission, float rightScreenEdge, float leftScreenEdge)
    {
        m_Mission = mission;
        m_RightScreenEdge = rightScreenEdge;
        m_LeftScreenEdge = leftScreenEdge;
        FillScreen();
    }

    public void PlayGamePlaySequences()
    {
        m_IsPlayingSequences = true;
        m_ForceEmptySequences = false;
    }

    public void ForceEmptySequences()
    {
        m_ForceEmptySequences = true;
    }

    /// <summary>
    /// Gives back the units laid past the right edge, which the player has not seen yet.
    /// </summary>
    public void RemoveUnseenUnits()
    {
        for (int i = m_ActiveUnits.Count - 1; i >= 0; i--)
        {
            Unit unit = m_ActiveUnits[i];
            if (unit.transform.position.x - unit.Width / 2f > m_RightScreenEdge)
            {
                unit.Recycle();
                m_ActiveUnits.RemoveAt(i);
            }
        }
    }

    public void AddMovingObject(GameObject go)
    {
        if (!m_MovingObjects.Contains(go))
        {
            m_MovingObjects.Add(go);
        }
    }

    public void RemoveMovingObject(GameObject go)
    {
        m_MovingObjects.Remove(go);
    }

    /// <summary>
    /// Turns on the colliders of the obstacles on the lane the character moved to, and off the
    /// others.
    /// </summary>
    public void OnCharacterChangedLane(GameEnums.eLane laneType)
    {
        for (int i = 0; i < m_ActiveIncidents.Count; i++)
        {
            m_ActiveIncidents[i].OnCharacterChangedLane(laneType);
        }
    }

    protected void FillScreen()
    {
        float nextLeft = m_LeftScreenEdge;
        if (m_ActiveUnits.Count > 0)
        {
            Unit last = m_ActiveUnits[m_ActiveUnits.Count - 1];
            nextLeft = last.transform.position.x + last.Width / 2f;
        }

        while (nextLeft < m_RightScreenEdge)
        {
            Unit unit = SpawnUnit(nextLeft);
            if (unit == null)
            {
                return;
            }
            nextLeft += unit.Width;
        }
    }

    protected Unit SpawnUnit(float left)
    {
        Unit unit = SequencePoolController.Instance.GetNextAvailableUnit();
        if (unit == null)
        {
            return null;
        }

        UnitData unitData = GetNextUnitData();
        unit.Init(unitData);
        unit.transform.position = new Vector3(left + unit.Width / 2f, transform.position.y, transform.position.z);
        m_ActiveUnits.Add(unit);

        if (unitData != null)
        {
            SpawnIncident(GameEnums.eLane.TOP, unitData.TopObstacleHeight);
            SpawnIncident(GameEnums.eLane.BOTTOM, unitData.BottomObstacleHeight);
        }
        return unit;
    }

    protected UnitData GetNextUnitData()
    {
        if (!m_IsPlayingSequences || m_ForceEmptySequences)
        {
            return null;
        }

        if (m_CurrentSequence == null || m_CurrentUnitIndex >= m_CurrentSequence.UnitDatas.Count)
        {
            m_CurrentSequence = m_Mission.GetNextSequence();
            m_CurrentUnitIndex = 0;
            if (m_CurrentSequence == null || m_CurrentSequence.UnitDatas.Count == 0)
            {
                return null;
            }
        }
        return m_CurrentSequence.UnitDatas[m_CurrentUnitIndex++];
    }

    protected void SpawnIncident(GameEnums.eLane lane, GameEnums.eObstacleHeight height)
    {
        if (height == GameEnums.eObstacleHeight.NONE)
        {
            return;
        }

        PoolableObstacleCollection obstacles = SequencePoolController.Instance.GetNextAvailableObstacles(lane, height);
        if (obstacles == null)
        {
            return;
        }

        for (int i = 0; i < obstacles.Incidents.Count; i++)
        {
            Incident incident = obstacles.Incidents[i];
            incident.BaseSpeed = m_BaseSpeed;
            incident.Init(m_RightScreenEdge, m_LeftScreenEdge, SpeedMultiplier, true, lane);
            m_ActiveIncidents.Add(incident);
        }
    }
    #endregion
}
