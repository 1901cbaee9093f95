/*
 * Holds the chosen level's settings, set once by the constructor and read through getters, with no
 * setters or checks.
 */
using System.Collections.Generic;

/// <summary>
/// The level chosen to be played: its city, mission, game type and characters, with the play
/// state type of each character.
/// </summary>
public class CurrentLevelData
{
    #region members
    protected GameEnums.eLevel m_CityType;
    /// <summary>
    /// GamePlayContext.Init passes this index with CityType to ProgressionTracker to log the
    /// attempt and pick the mission's difficulty.
    /// </summary>
    protected int m_CurrentMissionIndex;
    protected GameEnums.eGameType m_GameType;
    protected List<GameEnums.eCharacters> m_Characters;
    protected List<GameEnums.ePlayStateType> m_PlayStateTypes;
    #endregion

    #region properties
    /// <summary>
    /// GamePlayContext.CurrentLevel returns this value.
    /// </summary>
    public GameEnums.eLevel CityType
    {
        get { return m_CityType; }
    }

    public int CurrentMissionIndex
    {
        get { return m_CurrentMissionIndex; }
    }

    public GameEnums.eGameType GameType
    {
        get { return m_GameType; }
    }

    public List<GameEnums.eCharacters> Characters
    {
        get { return m_Characters; }
    }

    public List<GameEnums.ePlayStateType> PlayStateTypes
    {
        get { return m_PlayStateTypes; }
    }
    #endregion

    /// <summary>
    /// The two lists are stored as passed, not copied, so later changes by the caller show through
    /// Characters and PlayStateTypes.
    /// </summary>
    public CurrentLevelData(GameEnums.eLevel cityType, int missionIndex, GameEnums.eGameType gameType, List<GameEnums.eCharacters> characters, List<GameEnums.ePlayStateType> playStateTypes)
    {
        m_CityType = cityType;
        m_CurrentMissionIndex = missionIndex;
        m_GameType = gameType;
        m_Characters = characters;
        m_PlayStateTypes = playStateTypes;
    }
}
