/// <summary>
/// Counts the attempts in a row at one level and mission; an attempt at another level or mission
/// starts the count again.
/// </summary>
public class LevelAttemptTracker
{
    #region Private
    private const int NO_MISSION = -1;

    private GameEnums.eLevel m_Level;
    private int m_Mission = NO_MISSION;
    private int m_AttemptCount = 0;
    #endregion Private

    #region Public Properties
    public GameEnums.eLevel Level { get { return m_Level; } }
    public int Mission { get { return m_Mission; } }
    public int AttemptCount { get { return m_AttemptCount; } }
    #endregion

    #region Public Methods
    public void TrackAttempt(GameEnums.eLevel level, int mission)
    {
        if (level != m_Level || mission != m_Mission)
        {
            m_Level = level;
            m_Mission = mission;
            m_AttemptCount = 0;
        }

        m_AttemptCount++;
    }

    /// <summary>
    /// Forgets the tracked mission, so no level and mission match it until the next attempt.
    /// </summary>
    public void Reset()
    {
        m_Mission = NO_MISSION;
        m_AttemptCount = 0;
    }
    #endregion
}
