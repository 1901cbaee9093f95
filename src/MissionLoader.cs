/*
 * Builds a mission of a caller-chosen type from JSON text. The text is decoded into nested
 * Hashtable and ArrayList objects, and each entry of "m_SequenceData" becomes a SequenceData
 * holding a difficulty, a name and its units. Each unit is filled from eight top and bottom fields
 * through the private parse helpers, which read "x" in any case as an empty slot. The finished
 * list is handed to a new T in one call.
 */
using TelraTia.JsonUtilities;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Utility class for loading Mission file(s) from json string.
/// </summary>
public static class MissionLoader
{
    /// <summary>
    /// Loads a mission from a json string.
    /// </summary>
    public static T LoadMission<T>(string jsonString) where T : Mission, new()
    {
        List<SequenceData> sequenceDatas = new List<SequenceData>();
        // The casts assume the root is a JSON object and "m_SequenceData" is an array, and they
        // throw on other shapes.
        Hashtable jsonParse = (Hashtable)SolnoLin.jsonDecode(jsonString);
        ArrayList sequenceDataChildren = (ArrayList)jsonParse["m_SequenceData"];
        foreach (Hashtable sequenceChild in sequenceDataChildren)
        {
            SequenceData sequenceData = new SequenceData();
            // Unlike the unit fields, difficulty has no "x" shortcut and must parse as an
            // eDifficulty value.
            sequenceData.Difficulty = (GameEnums.eDifficulty)Enum.Parse(typeof(GameEnums.eDifficulty), Convert.ToString(sequenceChild["m_Difficulty"]));
            sequenceData.Name = Convert.ToString(sequenceChild["m_Name"]);
            ArrayList unitDatas = (ArrayList)sequenceChild["m_UnitDatas"];
            foreach (Hashtable unitChild in unitDatas)
            {
                UnitData unitData = new UnitData();
                // Convert.ToString turns a missing key into an empty string, which passes through
                // ParseEnergonPattern but makes the height parsers throw.
                unitData.Init(sequenceData,
                  ParseEnergonPattern(Convert.ToString(unitChild["m_TopEnergonPatternId"])), // made to handle JSON format for top half of a unit
                  ParseEnergonPattern(Convert.ToString(unitChild["m_BottomEnergonPatternId"])), // made to handle JSON format for bottom half of a unit
                  ParseObstacle(Convert.ToString(unitChild["m_TopObstacleHeight"])),
                  ParseObstacle(Convert.ToString(unitChild["m_BottomObstacleHeight"])),
                  ParseCivilian(Convert.ToString(unitChild["m_TopCivilianHeight"])),
                  ParseCivilian(Convert.ToString(unitChild["m_BottomCivilianHeight"])),
                  ParseHeart(Convert.ToString(unitChild["m_TopHeartHeight"])),
                  ParseHeart(Convert.ToString(unitChild["m_BottomHeartHeight"])));
                sequenceData.AddUnitData(unitData);
            }
            sequenceDatas.Add(sequenceData);
        }

        // Sequences are set only after every unit has parsed, so any parse error leaves no mission
        // at all.
        T mission = new T();
        mission.SetSequenceData(sequenceDatas);
        return mission;
    }

    private static string ParseEnergonPattern(string patternData)
    {
        // For example, "X" becomes an empty string, while "P3" is returned unchanged.
        if (patternData.ToLower() == "x")
        {
            return string.Empty;
        }

        return patternData;
    }

    private static GameEnums.eObstacleHeight ParseObstacle(string obstacleData)
    {
        GameEnums.eObstacleHeight obstacleHeight = GameEnums.eObstacleHeight.NONE;

        // For example, "x" keeps NONE, while "LOW" must parse as an eObstacleHeight value or
        // Enum.Parse throws.
        if (obstacleData.ToLower() != "x")
        {
            obstacleHeight = (GameEnums.eObstacleHeight)Enum.Parse(typeof(GameEnums.eObstacleHeight), obstacleData);
        }

        return obstacleHeight;
    }

    private static GameEnums.eCivilianHeight ParseCivilian(string civilianData)
    {
        GameEnums.eCivilianHeight civilianHeight = GameEnums.eCivilianHeight.NONE;

        // Uses the same "x" rule as ParseObstacle, applied to eCivilianHeight.
        if (civilianData.ToLower() != "x")
        {
            civilianHeight = (GameEnums.eCivilianHeight)Enum.Parse(typeof(GameEnums.eCivilianHeight), civilianData);
        }

        return civilianHeight;
    }

    private static GameEnums.eHeartHeight ParseHeart(string heartData)
    {
        GameEnums.eHeartHeight heartHeight = GameEnums.eHeartHeight.NONE;

        // Uses the same "x" rule as ParseObstacle, applied to eHeartHeight.
        if (heartData.ToLower() != "x")
        {
            heartHeight = (GameEnums.eHeartHeight)Enum.Parse(typeof(GameEnums.eHeartHeight), heartData);
        }

        return heartHeight;
    }
}
