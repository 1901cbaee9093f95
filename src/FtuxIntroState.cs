/*
 * Begins the tutorial intro without calling the base OnBegin: it raises the begin event itself,
 * empties sequences, and starts the intro sequence once the FTUX transition-in completes. OnEnd
 * hides the background room.
 */
using UnityEngine;

public class FtuxIntroState : GamePlayIntroState
{
    public override void OnBegin() {
        if (m_OnStateBegin != null) {
            m_OnStateBegin(this);
        }

        m_IsRunning = true;
        m_IsDone = false;
        SequenceController.Instance.ForceEmptySequences();
        (GamePlayContext as GamePlayContextFtux).TransitionLevelIn(StartIntroSequence);
        Telemetry.Tutorial_Started();

    }

    public override void OnEnd() {
        base.OnEnd();
        GamePlayContextFtux context = GamePlayContext.Instance as GamePlayContextFtux;
        context.FTUXTransitionController.BackgroundRoomObject.SetActive(false);
    }
}
