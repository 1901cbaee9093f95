using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds a layer of the backdrop: Init sets each of its pieces moving between the screen edges.
/// </summary>
public class MovingObjectController : MonoBehaviour
{
    #region members
    [SerializeField] protected List<BackgroundMovingObject> m_BackgroundMovingObjects = new List<BackgroundMovingObject>();
    #endregion

    #region properties
    /// <summary>
    /// Sets the multiplier of every piece; the level keeps it equal to its own.
    /// </summary>
    public float SpeedMultiplier
    {
        set
        {
            for (int i = 0; i < m_BackgroundMovingObjects.Count; i++)
            {
                m_BackgroundMovingObjects[i].SpeedMultiplier = value;
            }
        }
    }
    #endregion

    #region methods
    public virtual void Init(float rightScreenEdge, float leftScreenEdge, float speedMultiplier)
    {
        for (int i = 0; i < m_BackgroundMovingObjects.Count; i++)
        {
            m_BackgroundMovingObjects[i].Init(rightScreenEdge, leftScreenEdge, speedMultiplier);
        }
    }
    #endregion
}
