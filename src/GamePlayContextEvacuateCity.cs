/*
 * Gameplay context for the evacuate-city mission. During PLAY it counts civilians saved, removes
 * each saved civilian's sequence data from the mission, updates the mission UI, may play a
 * voice-over, and completes the character's objective once the count reaches the target. Moving to
 * the next character resets the count, the civilian sequences and the special-event flag.
 */
using System;
using UnityEngine;

public class GamePlayContextEvacuateCity : GamePlayContext
{

    protected int m_CivilianSavedCounter = 0;

    /// <summary>
    /// Per-character target. Special events are turned off one save earlier, at 2 with the default
    /// of 3.
    /// </summary>
    public int CIVILIAN_TO_SAVE_COUNT = 3;

    public int CivilianSavedCount { get { return m_CivilianSavedCounter; } }

    public override void Init() {
        base.Init();
    }

    public override void ProgressToNextCharacter(Action progressionCompleteCallback) {
        base.ProgressToNextCharacter(progressionCompleteCallback);
        // The reset happens after base progression returns, so the next character starts from zero
        // saves with special events allowed again.
        m_CivilianSavedCounter = 0;
        (m_ActiveMission as EvacuateCityMission).ResetCivilianSequences();
        m_IsSpecialEventAutorized = true;
    }

    public override void OnCivilianSaved(CivilianContext civilianContext) {
        base.OnCivilianSaved(civilianContext);
        // Saves outside PLAY still reach the base handler but are not counted.
        if (m_CurrentState.StateId == eGamePlayStateID.PLAY) {
            // RemoVe seqence data
            (m_ActiveMission as EvacuateCityMission).RemoveSequenceDataFromCivilianSequence(civilianContext.UnitData.SequenceData);

            m_CivilianSavedCounter++;
            GameUI.Instance.UpdateMission(0f, CurrentCharacter.LivesLeft, civilianContext);
            if (m_CivilianSavedCounter == CIVILIAN_TO_SAVE_COUNT - 1) {
                m_IsSpecialEventAutorized = false;
            }

            // Check if we can launch VO
            Character currentCharacter = GamePlayContext.Instance.CurrentCharacter;
            // Chase and Heatwave each get their own line unless they are in special mode.
            // Otherwise, including either of them in special mode, a bot line plays only on the
            // character's first save.
            if (currentCharacter != null && currentCharacter.CharacterState != null) {
                if (currentCharacter.CharacterId == GameEnums.eCharacters.CHASE && currentCharacter.CurrentState.StateId != eCharacterStateId.SPECIAL_MODE) {
                    VOController.PlayVoiceOver("CIV_CHASE_RANDOM");
                } else if (currentCharacter.CharacterId == GameEnums.eCharacters.HEATWAVE && currentCharacter.CurrentState.StateId != eCharacterStateId.SPECIAL_MODE) {
                    VOController.PlayVoiceOver("CIV_HEATWAVE_RANDOM");
                } else if (m_CivilianSavedCounter == 1) {
                    VOController.PlayVoiceOver(VoiceOverDataUtils.GetBotCivilianVO(GamePlayContext.Instance.CurrentCharacter.CharacterId));
                }
            }

            // Checked last, so the line and the special events above are the saving character's.
            // The check is >= so the objective still completes if the counter skips past the
            // target.
            if (m_CivilianSavedCounter >= CIVILIAN_TO_SAVE_COUNT) {
                OnCharacterObjectiveAccomplished();
            }
        }
    }

    protected override void LoadMission() {
        // Reads the mission JSON from a TextAsset under Resources and parses it into an
        // EvacuateCityMission.
        string missionJson = Resources.Load<TextAsset>("Data/SequenceData/EvacuateCityMission").text;
        m_ActiveMission = MissionLoader.LoadMission<EvacuateCityMission>(missionJson);
    }
}
