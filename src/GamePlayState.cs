using DG.Tweening;
using UnityEngine;

/// <summary>
/// The run itself: speeds back up and plays the mission's sequences.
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
        SequenceController.Instance.PlayGamePlaySequences();
    }
    #endregion
}
