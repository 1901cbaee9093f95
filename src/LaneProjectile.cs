/*
 * Holds the lane a projectile occupies, readable and settable by others.
 */
using UnityEngine;

public class LaneProjectile : MonoBehaviour
{
    protected GameEnums.eLane m_CurrentLane;

    public GameEnums.eLane CurrentLane
    {
        get { return m_CurrentLane; }
        set { m_CurrentLane = value; } 
    }
}
