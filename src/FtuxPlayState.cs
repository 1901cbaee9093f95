/*
 * Starts tutorial play: drops unseen units, ramps to bot speed over 10 s if the current character
 * is in bot mode, shows the robot, mission and life UI and touch input, switches the UI to the
 * current character, then plays the gameplay sequences.
 */
using DG.Tweening;
using UnityEngine;

public class FtuxPlayState : GamePlayState {

    public override void OnBegin() {
        base.OnBegin();
        SequenceController.Instance.RemoveUnseenUnits();
        if (GamePlayContext.CurrentCharacter.CurrentState.StateId == eCharacterStateId.BOT_MODE) {
            SpeedController.Instance.SetSpeedMultiplier(GameConstants.BOT_SPEED, 10f, Ease.InOutQuad, false);
        }

        ShowGameUI();

        GameUI.Instance.SwitchCharacter(GamePlayContext.CurrentCharacter);
        SequenceController.Instance.PlayGamePlaySequences();
    }

    public void ShowGameUI() {
        GameUI.Instance.ShowRobotUI(true);
        GameUI.Instance.ShowPanel(GameEnums.eGameUIPanel.MISSION_PANEL);
        GameUI.Instance.ShowPanel(GameEnums.eGameUIPanel.LIFE_PANEL);
        GameUI.Instance.TouchController.gameObject.SetActive(true);
    }

}
