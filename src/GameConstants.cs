using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gameplay constants and per-level asset tables.
/// </summary>
public static class GameConstants
{
    /// <summary>
    /// Speed multiplier of the run in bot mode.
    /// </summary>
    public const float BOT_SPEED = 1f;

    /// <summary>
    /// Lives count half-hearts: two per heart, three hearts.
    /// </summary>
    public const int CHARACTER_MAX_LIVES = 6;

    public static readonly Vector3 IPAD_ZOOM_POSITION = new Vector3(0f, 150f, -1000f);
    public static readonly Vector3 NORMAL_ZOOM_POSITION = new Vector3(0f, 100f, -1000f);

    /// <summary>
    /// Building prefab name under Prefabs/Game/Buildings/ per level.
    /// </summary>
    public static readonly Dictionary<GameEnums.eLevel, string> LEVEL_BUILDINGS = new Dictionary<GameEnums.eLevel, string>()
    {
        { GameEnums.eLevel.GRIFFIN_ROCK, "GriffinRockBuilding" },
        { GameEnums.eLevel.SEAWEED_TOWN, "SeaweedTownBuilding" },
        { GameEnums.eLevel.FROSTBURG, "FrostburgBuilding" },
        { GameEnums.eLevel.TECHNOPOLIS, "TechnopolisBuilding" }
    };

    /// <summary>
    /// Obstacle prefab names under Prefabs/Game/Obstacles/ per level; each carries a
    /// PoolableObstacleCollection.
    /// </summary>
    public static readonly Dictionary<GameEnums.eLevel, List<string>> LEVEL_OBSTACLES = new Dictionary<GameEnums.eLevel, List<string>>()
    {
        { GameEnums.eLevel.GRIFFIN_ROCK, new List<string>() { "GriffinRock/LowObstacle", "GriffinRock/HighObstacle" } },
        { GameEnums.eLevel.SEAWEED_TOWN, new List<string>() { "SeaweedTown/LowObstacle", "SeaweedTown/HighObstacle" } },
        { GameEnums.eLevel.FROSTBURG, new List<string>() { "Frostburg/LowObstacle", "Frostburg/HighObstacle" } },
        { GameEnums.eLevel.TECHNOPOLIS, new List<string>() { "Technopolis/LowObstacle", "Technopolis/HighObstacle" } }
    };
}
