/*
 * Fills one pooled stretch of the run and empties it again. Init marks the unit taken, keeps its
 * UnitData and, when the data is not null, takes a building, the energon patterns, the hearts and
 * the civilians from SequencePoolController and places them on the anchors. Energon patterns and
 * hearts pass through Attach into m_PooledObjects and are recycled as a group, while the building
 * and the two civilians are held in their own fields and released one by one. Recycle undoes all
 * of this and puts the unit back under the parent it had at its first Init.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One stretch of the run. Init fills it from its UnitData with a building, and on each lane the
/// energon pattern, heart and civilian the data names, taken from the SequencePoolController;
/// Recycle gives them all back.
/// </summary>
public class Unit : MonoBehaviour
{
    #region members
    /// <summary>
    /// A HIGH civilian or heart sits this far above its lane.
    /// </summary>
    protected const float HIGH_OFFSET = 200f;

    [SerializeField] protected float m_Width = 1000f;

    [SerializeField] protected Transform m_TopAnchor = null;
    [SerializeField] protected Transform m_BottomAnchor = null;
    [SerializeField] protected Transform m_BuildingAnchor = null;

    [SerializeField] protected Transform m_TopGrassAnchor = null;
    [SerializeField] protected Transform m_TopGrassUnderWalkLaneAnchor = null;
    [SerializeField] protected Transform m_BladesLaneStartRoadAnchor = null;
    [SerializeField] protected Transform m_BladesLaneEndRoadAnchor = null;
    [SerializeField] protected Transform m_BladesLaneRoadAnchor = null;

    /// <summary>
    /// False from Init until Recycle, even when Init was given no data.
    /// </summary>
    protected bool m_IsAvailable = true;
    protected UnitData m_UnitData;
    /// <summary>
    /// Set only on the first Init, so later Inits keep the first parent, and Recycle always returns
    /// the unit there.
    /// </summary>
    protected Transform m_PoolParent;
    protected Building m_Building;
    protected CivilianContext m_TopCivilian;
    protected CivilianContext m_BottomCivilian;
    /// <summary>
    /// Holds only what Attach was given; Recycle empties it after recycling each entry, so a second
    /// Recycle does not recycle them again.
    /// </summary>
    protected List<PoolableObject> m_PooledObjects = new List<PoolableObject>();
    #endregion

    #region properties
    public bool IsAvailable
    {
        get { return m_IsAvailable; }
    }

    public float Width
    {
        get { return m_Width; }
    }

    public CivilianContext TopCivilian
    {
        get { return m_TopCivilian; }
    }

    public Transform TopGrassAnchor
    {
        get { return m_TopGrassAnchor; }
    }

    public Transform TopGrassUnderWalkLaneAnchor
    {
        get { return m_TopGrassUnderWalkLaneAnchor; }
    }

    public Transform BladesLaneStartRoadAnchor
    {
        get { return m_BladesLaneStartRoadAnchor; }
    }

    public Transform BladesLaneEndRoadAnchor
    {
        get { return m_BladesLaneEndRoadAnchor; }
    }

    public Transform BladesLaneRoadAnchor
    {
        get { return m_BladesLaneRoadAnchor; }
    }
    #endregion

    #region methods
    /// <summary>
    /// Takes the unit out of the pool and fills it; a null unitData leaves it empty.
    /// </summary>
    public virtual void Init(UnitData unitData)
    {
        m_IsAvailable = false;
        m_UnitData = unitData;
        if (m_PoolParent == null)
        {
            m_PoolParent = transform.parent;
        }

        // The unit stays taken but holds nothing, and Recycle still restores it.
        if (unitData == null)
        {
            return;
        }

        m_Building = SequencePoolController.Instance.GetNextAvailableBuilding();
        if (m_Building != null)
        {
            m_Building.PlaceOn(m_BuildingAnchor);
        }

        AddEnergonPattern(unitData.TopEnergonPatternId, m_TopAnchor);
        AddEnergonPattern(unitData.BottomEnergonPatternId, m_BottomAnchor);

        AddHeart(unitData.TopHeartHeight, m_TopAnchor);
        AddHeart(unitData.BottomHeartHeight, m_BottomAnchor);

        // The civilians are returned and kept so that Recycle can release them; TopCivilian
        // exposes the top one.
        m_TopCivilian = AddCivilian(unitData.TopCivilianHeight, m_TopAnchor);
        m_BottomCivilian = AddCivilian(unitData.BottomCivilianHeight, m_BottomAnchor);
    }

    /// <summary>
    /// Gives everything the unit holds back to the pools and makes it available again.
    /// </summary>
    public virtual void Recycle()
    {
        for (int i = 0; i < m_PooledObjects.Count; i++)
        {
            m_PooledObjects[i].Recycle();
        }
        m_PooledObjects.Clear();

        if (m_Building != null)
        {
            m_Building.Release();
            m_Building = null;
        }

        if (m_TopCivilian != null)
        {
            m_TopCivilian.Release();
            m_TopCivilian = null;
        }

        if (m_BottomCivilian != null)
        {
            m_BottomCivilian.Release();
            m_BottomCivilian = null;
        }

        m_UnitData = null;
        // Moving it back under the pool parent at the local origin lets the next Init start from
        // the same place.
        transform.parent = m_PoolParent;
        transform.localPosition = Vector3.zero;
        m_IsAvailable = true;
    }

    protected void AddEnergonPattern(string id, Transform anchor)
    {
        // A null or empty id means that lane has no energon pattern.
        if (string.IsNullOrEmpty(id))
        {
            return;
        }

        EnergonPattern pattern = SequencePoolController.Instance.GetNextAvailableEnergonPattern(id);
        if (pattern != null)
        {
            Attach(pattern, anchor, Vector3.zero);
        }
    }

    protected void AddHeart(GameEnums.eHeartHeight height, Transform anchor)
    {
        if (height == GameEnums.eHeartHeight.NONE)
        {
            return;
        }

        HeartCollection heart = SequencePoolController.Instance.GetNextAvailableHeart();
        // HIGH puts the heart at (0, 200, 0) under the anchor; any other height except NONE puts
        // it at (0, 0, 0).
        Attach(heart, anchor, new Vector3(0f, height == GameEnums.eHeartHeight.HIGH ? HIGH_OFFSET : 0f, 0f));
    }

    protected CivilianContext AddCivilian(GameEnums.eCivilianHeight height, Transform anchor)
    {
        if (height == GameEnums.eCivilianHeight.NONE)
        {
            return null;
        }

        CivilianContext civilian = SequencePoolController.Instance.GetNextAvailableCivilian();
        if (civilian != null)
        {
            // Uses m_UnitData, which Init assigns before it calls AddCivilian, so that order has
            // to be kept.
            civilian.Place(m_UnitData, anchor, new Vector3(0f, height == GameEnums.eCivilianHeight.HIGH ? HIGH_OFFSET : 0f, 0f));
        }
        return civilian;
    }

    protected void Attach(PoolableObject pooled, Transform anchor, Vector3 localPosition)
    {
        pooled.transform.parent = anchor;
        pooled.transform.localPosition = localPosition;
        // Recording it here is the only way Recycle learns about it.
        m_PooledObjects.Add(pooled);
    }
    #endregion
}
