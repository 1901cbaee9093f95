using System;
using UnityEngine;

/// <summary>
/// An object that scrolls through the screen. Init stores the screen edges and the speed
/// multiplier; while m_Move is set it runs UpdatePosition every frame, and once it has passed the
/// left edge it is reported through OnOutOfScreen and m_OnOutOfScreen.
/// </summary>
public class MovingObject : MonoBehaviour
{
    #region members
    public Action<MovingObject> m_OnOutOfScreen;

    [SerializeField] protected float m_Width = 100f;
    [SerializeField] protected float m_BaseSpeed = 0f;

    protected float m_RightScreenEdge;
    protected float m_LeftScreenEdge;
    protected float m_SpeedMultiplier = 1f;
    protected bool m_Move = false;
    #endregion

    #region properties
    public float Width
    {
        get { return m_Width; }
    }

    public float BaseSpeed
    {
        get { return m_BaseSpeed; }
        set { m_BaseSpeed = value; }
    }

    /// <summary>
    /// Local units per second.
    /// </summary>
    public float MovementSpeed
    {
        get { return m_BaseSpeed * m_SpeedMultiplier; }
    }

    /// <summary>
    /// The multiplier given to Init; the level keeps it equal to its own.
    /// </summary>
    public float SpeedMultiplier
    {
        get { return m_SpeedMultiplier; }
        set { m_SpeedMultiplier = value; }
    }
    #endregion

    #region MONOBEHAVIOUR
    protected virtual void Update()
    {
        if (m_Move)
        {
            UpdatePosition();
        }
    }
    #endregion

    #region methods
    public virtual void Init(float rightScreenEdge, float leftScreenEdge, float speedMultiplier, bool moveOnInit = true, GameEnums.eLane defaultLane = GameEnums.eLane.NONE)
    {
        m_RightScreenEdge = rightScreenEdge;
        m_LeftScreenEdge = leftScreenEdge;
        m_SpeedMultiplier = speedMultiplier;
        m_Move = moveOnInit;
    }

    /// <summary>
    /// Reports the object once its right side has passed the left screen edge. Subclasses move
    /// the object around this check.
    /// </summary>
    protected virtual void UpdatePosition()
    {
        if (transform.position.x + m_Width / 2f < m_LeftScreenEdge)
        {
            OnOutOfScreen();
        }
    }

    public virtual void StartMovement()
    {
        m_Move = true;
    }

    public virtual void StopMovement()
    {
        m_Move = false;
    }

    protected virtual void OnOutOfScreen()
    {
        if (m_OnOutOfScreen != null)
        {
            m_OnOutOfScreen(this);
        }
    }
    #endregion
}
