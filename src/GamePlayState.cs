using DG.Tweening;
using UnityEngine;

/// <summary>
/// The run itself: speeds back up, shows the robot controls, the panels and the touch controller,
/// and plays the mission's sequences.
/// </summary>
public class GamePlayState : GamePlayBaseState
{
    #region members
    [SerializeField] protected float m_SpeedUpDuration = 1f;
    #endregion

    #region properties
    public override string StateId
    {
        get { return eGamePlayStateID.PLAY; }
    }
    #endregion

    #region methods
    public override void OnBegin()
    {
        base.OnBegin();
        SpeedController.Instance.SetSpeedMultiplier(GameConstants.BOT_SPEED, m_SpeedUpDuration, Ease.InOutQuad, false);
        GameUI.Instance.ShowRobotUI(true);
        GameUI.Instance.ShowPanel(GameEnums.eGameUIPanel.MISSION_PANEL);
        GameUI.Instance.ShowPanel(GameEnums.eGameUIPanel.LIFE_PANEL);
        GameUI.Instance.TouchController.gameObject.SetActive(true);
        SequenceController.Instance.PlayGamePlaySequences();
    }
    #endregion
}
