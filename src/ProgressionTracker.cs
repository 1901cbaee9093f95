/*
 * Picks the difficulty for a level's mission from a per-level list read from a JSON text resource,
 * then lowers it after repeated attempts at the same level and mission. GetDifficulty loads and
 * caches each level's list on first request, sends out-of-range missions to index 0, and passes
 * the entry through ApplyAttemptModifier. That method first honours a forced difficulty on
 * DisasterManager, then uses the attempt count in the shared LevelAttemptTracker, which
 * TrackAttempt feeds. ResetLevelDifficultyProgression drops the cache so lists are read again.
 */
using UnityEngine;
using TelraTia.JsonUtilities;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// This class handles the difficulty progression of the game based on the specified level data.
/// </summary>
public static class ProgressionTracker
{
	#region Private
	private const string PROGRESSION_ROOTPATH = "Data/MIssionProgression/";
	/// <summary>
	/// Each full three attempts counted on the same level and mission lowers the difficulty by one
	/// step in ApplyAttemptModifier.
	/// </summary>
	private const int FAILURES_TILL_DIFFICULTY_REDUCTION = 3;
	private static LevelAttemptTracker m_LevelAttemptTracker = new LevelAttemptTracker();
	/// <summary>
	/// Parsed progressions per level. Which JSON list was read depends on hard mode at load time,
	/// and the entry stays until ResetLevelDifficultyProgression.
	/// </summary>
	private static Dictionary<GameEnums.eLevel,GameEnums.eDifficulty[]> m_LevelDifficultyProgression;
	#endregion Private
	
	#region Public Methods
	/// <summary>
	/// Gets the difficulty level based on the specified level and target mission
	/// </summary>
	/// <returns>
	/// The difficulty that should be used in the level.
	/// </returns>
	/// <param name="level">Level.</param>
	/// <param name="targetMission">Target mission.</param>
	public static GameEnums.eDifficulty GetDifficulty(GameEnums.eLevel level, int targetMission)
	{
		if(m_LevelDifficultyProgression == null)
		{
			m_LevelDifficultyProgression = new Dictionary<GameEnums.eLevel, GameEnums.eDifficulty[]>();
		}
		
		if(!m_LevelDifficultyProgression.ContainsKey(level))
		{
			string filepath = PROGRESSION_ROOTPATH + GetFilenameForLevel(level);
			string jsonText = Resources.Load<TextAsset>(filepath).text;
			
			m_LevelDifficultyProgression.Add(level, LoadDifficultyProgression(jsonText));
		}
		
		// Missions past the end of the list fall back to the first entry, e.g. with five entries
		// mission 5 uses index 0.
		if(targetMission >= m_LevelDifficultyProgression[level].Length)
		{
			Debug.LogWarningFormat("No difficulty value found for progression value {0}. Defaulting to 0", targetMission);
			targetMission = 0;
		}
		
		return ApplyAttemptModifier(m_LevelDifficultyProgression[level][targetMission], level, targetMission);
	}
	
	public static void ResetLevelDifficultyProgression()
	{
		// Clearing the cache makes the next GetDifficulty reload each level's file, so a change in
		// hard mode takes effect.
		m_LevelDifficultyProgression = new Dictionary<GameEnums.eLevel, GameEnums.eDifficulty[]>();
	}
	
	/// <summary>
	/// Tracks a player attempts at the same level and mission.
	/// If the player fails three times at the same level, the difficulty will
	/// reduce.
	/// </summary>
	/// <param name="level">Level.</param>
	/// <param name="targetMission">Target mission.</param>
	public static void TrackAttempt(GameEnums.eLevel level, int targetMission)
	{
		m_LevelAttemptTracker.TrackAttempt(level, targetMission);
	}
	#endregion

	#region Private
	private static GameEnums.eDifficulty ApplyAttemptModifier(GameEnums.eDifficulty difficulty, GameEnums.eLevel level, int targetMission)
	{
		if(DisasterManager.Instance.UseForcedValues && DisasterManager.Instance.ForcedDifficulty != GameEnums.eDifficulty.NONE)
		{
			return DisasterManager.Instance.ForcedDifficulty;
		}

		// A request for a different level or mission than the tracker holds clears its count and
		// returns the listed difficulty unchanged.
		if(m_LevelAttemptTracker.Level != level || m_LevelAttemptTracker.Mission != targetMission)
		{
			m_LevelAttemptTracker.Reset();
			return difficulty;
		}
		
		// Integer division: counts 0 to 2 give no reduction, and 7 gives two, so HARD becomes
		// AVERAGE and then EASY.
		int c_numLevelReductions = m_LevelAttemptTracker.AttemptCount / FAILURES_TILL_DIFFICULTY_REDUCTION;
		
		for(int i = 0; i < c_numLevelReductions; ++i)
		{
			switch(difficulty)
			{
			case GameEnums.eDifficulty.VERY_HARD:
				difficulty = GameEnums.eDifficulty.HARD;
				break;
				
			case GameEnums.eDifficulty.HARD:
				difficulty = GameEnums.eDifficulty.AVERAGE;
				break;
				
			case GameEnums.eDifficulty.AVERAGE:
				difficulty = GameEnums.eDifficulty.EASY;
				break;
				
			case GameEnums.eDifficulty.EASY:
				difficulty = GameEnums.eDifficulty.VERY_EASY;
				break;
				
			// BABY_EASY is the lowest step, so the method returns at once instead of looping
			// further.
			case GameEnums.eDifficulty.VERY_EASY:
				difficulty = GameEnums.eDifficulty.BABY_EASY;
				return difficulty;
				
			// Any other value, BABY_EASY included, also ends as BABY_EASY.
			default:
				difficulty = GameEnums.eDifficulty.BABY_EASY;
				return difficulty;
			}
		}
		
		return difficulty;
	}
	
	private static string GetFilenameForLevel(GameEnums.eLevel level)
	{
		switch(level)
		{
		case GameEnums.eLevel.GRIFFIN_ROCK:
			return "Griffinrock";
			
		case GameEnums.eLevel.SEAWEED_TOWN:
			return "SeaweedTown";
			
		case GameEnums.eLevel.FROSTBURG:
			return "Frostburg";
			
		case GameEnums.eLevel.TECHNOPOLIS:
			return "Technopolis";
			
		// Unknown levels log a warning and use the Griffin Rock file.
		default:
			Debug.LogWarningFormat("Failed to locate file for level {0}, defaulting to Griffin Rock", level.ToString());
			return "Griffinrock";
		}
	}
	
	private static GameEnums.eDifficulty[] LoadDifficultyProgression(string jsonString)
	{
		// The JSON object must hold an array under m_HardProgression or m_Progression, chosen by
		// hard mode.
		Hashtable levelData = SolnoLin.jsonDecode(jsonString) as Hashtable;
		ArrayList list = new ArrayList();
		if(DisasterManager.Instance.HardModeActive)
		{
			list = levelData["m_HardProgression"] as ArrayList;
		}
		else
		{
			list = levelData["m_Progression"] as ArrayList;
		}
		GameEnums.eDifficulty[] difficultyProgression = new GameEnums.eDifficulty[list.Count];
		for(int i = 0, c = list.Count; i < c; ++i)
		{
			// Each entry is turned into text and parsed case-sensitively with Enum.Parse. Text
			// that is neither a member name nor a number throws.
			difficultyProgression[i] = (GameEnums.eDifficulty)System.Enum.Parse(typeof(GameEnums.eDifficulty), System.Convert.ToString(list[i]));
		}
		return difficultyProgression;
	}
	#endregion
}
