using System;
using UnityEngine;

/// <summary>
/// Base of the level's states (intro, play, outro). OnBegin reports the state to whoever set
/// m_OnStateBegin and marks it running; a state sets m_IsDone when it has finished its part.
/// </summary>
public abstract class GamePlayBaseState : MonoBehaviour
{
    #region members
    public Action<GamePlayBaseState> m_OnStateBegin;

    protected bool m_IsRunning = false;
    protected bool m_IsDone = false;
    #endregion

    #region properties
    public abstract string StateId { get; }

    public bool IsDone
    {
        get { return m_IsDone; }
    }

    public GamePlayContext GamePlayContext
    {
        get { return GamePlayContext.Instance; }
    }
    #endregion

    #region methods
    public virtual void OnBegin()
    {
        if (m_OnStateBegin != null)
        {
            m_OnStateBegin(this);
        }

        m_IsRunning = true;
        m_IsDone = false;
    }

    public virtual void OnEnd()
    {
        m_IsRunning = false;
    }
    #endregion
}
