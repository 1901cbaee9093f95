using UnityEngine;

/// <summary>
/// Keeps the level chosen in the menu for the gameplay scene, whether hard mode is on, and the
/// values forced from the inspector over the progression's (a difficulty, used while
/// m_UseForcedValues is ticked).
/// </summary>
public class DisasterManager : SingletonComponent<DisasterManager>
{
    #region members
    protected CurrentLevelData m_CurrentLevelData;
    [SerializeField] protected bool m_HardModeActive = false;
    [SerializeField] protected bool m_UseForcedValues = false;
    [SerializeField] protected GameEnums.eDifficulty m_ForcedDifficulty = GameEnums.eDifficulty.NONE;
    #endregion

    #region properties
    public CurrentLevelData CurrentLevelData
    {
        get { return m_CurrentLevelData; }
        set { m_CurrentLevelData = value; }
    }

    public bool HardModeActive
    {
        get { return m_HardModeActive; }
    }

    public bool UseForcedValues
    {
        get { return m_UseForcedValues; }
    }

    public GameEnums.eDifficulty ForcedDifficulty
    {
        get { return m_ForcedDifficulty; }
    }
    #endregion
}
