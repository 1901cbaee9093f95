using UnityEngine;

/// <summary>
/// Pauses and resumes the game. Timers that handle the pause manager stand still while it is
/// paused.
/// </summary>
public class PauseManager : SingletonComponent<PauseManager>
{
    private bool m_IsPaused;

    public bool IsPaused
    {
        get { return m_IsPaused; }
    }

    public void Pause()
    {
        m_IsPaused = true;
    }

    public void Resume()
    {
        m_IsPaused = false;
    }
}
