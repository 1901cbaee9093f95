/// <summary>
/// The game's shared enums. Several are parsed by name from the data files (Enum.Parse), so the
/// member names must match the JSON exactly.
/// </summary>
public static class GameEnums
{
    public enum eLane
    {
        NONE,
        TOP,
        BOTTOM
    }

    public enum eLevel
    {
        GRIFFIN_ROCK,
        SEAWEED_TOWN,
        FROSTBURG,
        TECHNOPOLIS
    }

    public enum eDifficulty
    {
        NONE,
        BABY_EASY,
        VERY_EASY,
        EASY,
        AVERAGE,
        HARD,
        VERY_HARD
    }

    public enum eObstacleHeight
    {
        NONE,
        LOW,
        HIGH
    }

    public enum eCivilianHeight
    {
        NONE,
        LOW,
        HIGH
    }

    public enum eHeartHeight
    {
        NONE,
        LOW,
        HIGH
    }

    public enum eCharacters
    {
        NONE,
        HEATWAVE,
        CHASE,
        BOULDER,
        BLADES,
        OPTIMUS_PRIME,
        BUMBLEBEE,
        QUICKSHADOW,
        MOROCCO_POD
    }

    public enum eGameType
    {
        FTUX,
        EVACUATE_CITY,
        MORBOT_KING
    }

    public enum ePlayStateType
    {
        MORBOT_LEADER
    }

    public enum eGameUIPanel
    {
        MISSION_PANEL,
        LIFE_PANEL
    }
}
