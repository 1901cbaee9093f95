/*
 * Runs the intro for a level whose context is a DisasterMachineContext, on top of the
 * catch-baddies intro. It starts the machine active, then on timed delays has the leader Morbot
 * shoot, opens the character portal, retracts the machine and attaches it to the leader's anchor,
 * then detaches it. The machine is put away by moving it to a far-off position, not by disabling
 * it.
 */
using CoroutineUtils;
using DG.Tweening;
using UnityEngine;

public class DisasterMachineIntroState : GameplayIntroStateCatchBaddies {


    /// <summary>
    /// Cast with as, so the current context must be a DisasterMachineContext for the calls below.
    /// </summary>
    DisasterMachineContext CurrentDisasterMachineContext {
        get {
            return CurrentContext as DisasterMachineContext;
        }
    }

    public override void OnBegin() {
        base.OnBegin();

        GameEnums.eGameType gameType = SingletonComponent<DisasterManager>.Instance.CurrentLevelData.GameType;
        // Outside FTUX, when the current character plays as MORBOT_LEADER, the machine starts
        // active and is parked at (0, 9999, 9999).
        if (gameType != GameEnums.eGameType.FTUX) {
            GameEnums.ePlayStateType playStateType = SingletonComponent<DisasterManager>.Instance.CurrentLevelData.PlayStateTypes[GamePlayContext.Instance.CurrentCharacterIndex];
            if (playStateType == GameEnums.ePlayStateType.MORBOT_LEADER) {
                CurrentDisasterMachineContext.DisasterMachineController.Initialize(true);
                CurrentDisasterMachineContext.DisasterMachineController.transform.position = new Vector3(0f, 9999f, 9999f);
            }
        }
    }

    protected override void StartIntroSequence() {                  
        base.StartIntroSequence();
        VOController.PlayVoiceOver("INTRO_DEFUSE", null);
        CurrentDisasterMachineContext.DisasterMachineController.Initialize(true);
    }

    protected override void StartMorbotIntro() {      
        // Removes itself from the all-loaded event so a later load does not start this intro
        // again.
        CurrentDisasterMachineContext.MorbotGroupController.m_OnAllMorbotLoaded -= StartMorbotIntro;   
        CoroutineRunner.DelayedInvokation(CurrentDisasterMachineContext.MorbotGroupController.SetMorbotLeaderShootingAnimation, 0.2f);
        CoroutineRunner.DelayedInvokation(ShowCharacterPortal, 2f);
    }

    protected override void ShowCharacterPortal() {
        // The handler is removed because the same timer is reused below for the jump-out.
        m_WaitTimer.m_OnDone -= ShowCharacterPortal;
        OpenPortal();

        // Times from the portal opening: alerts at 1 s, retract and follow the leader's anchor at
        // 3.5 s, detach and park at 4.7 s, and jump-out when the timer ends at 5 s.
        CoroutineRunner.DelayedInvokation(() => {
            CurrentDisasterMachineContext.MorbotGroupController.TriggerAlertAnimations(true);
        }, 1f);

        CoroutineRunner.DelayedInvokation(() => {
            CurrentDisasterMachineContext.DisasterMachineController.SetToRetractIdle();
            CurrentDisasterMachineContext.DisasterMachineController.StartFollowingAnchor(CurrentDisasterMachineContext.MorbotGroupController.LeaderMorbotContext.DisasterMachineAnchor);
        }, 3.5f);

        CoroutineRunner.DelayedInvokation(() => {
            CurrentDisasterMachineContext.DisasterMachineController.StopFollowingAnchor();
            CurrentDisasterMachineContext.DisasterMachineController.transform.position = new Vector3(0f, 9999f, 9999f);
        }, 4.7f);

        m_WaitForCharacterJumpOutTime = 5f;
        m_WaitTimer.m_OnDone += TriggerCharacterJumpOut;
        m_WaitTimer.Start(m_WaitForCharacterJumpOutTime);
    }
}
