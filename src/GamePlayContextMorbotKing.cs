using UnityEngine;

/// <summary>
/// The Morbot King level: a catch-baddies level played around the disaster machine, with the
/// sequences of its mission file.
/// </summary>
public class GamePlayContextMorbotKing : DisasterMachineContext
{
    protected override void LoadMission() {
        string missionJson = Resources.Load<TextAsset>("Data/SequenceData/MorbotKingMission").text;
        m_ActiveMission = MissionLoader.LoadMission<Mission>(missionJson);
    }
}
