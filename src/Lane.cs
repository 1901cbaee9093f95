using UnityEngine;

/// <summary>
/// One of the two lanes of the run. Obstacles are parented to it and placed against its
/// character anchor.
/// </summary>
public class Lane : MonoBehaviour
{
    #region members
    [SerializeField] protected GameEnums.eLane m_LaneType = GameEnums.eLane.TOP;
    [SerializeField] protected Transform m_CharacterAnchor = null;
    #endregion

    #region properties
    public GameEnums.eLane LaneType
    {
        get { return m_LaneType; }
    }

    /// <summary>
    /// Where a character on this lane runs.
    /// </summary>
    public Transform CharacterAnchor
    {
        get { return m_CharacterAnchor; }
    }
    #endregion
}
