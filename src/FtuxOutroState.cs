/*
 * Ends the tutorial. It shows the background room and hides settings, then after portal-in it
 * zooms, plays the clear voice-over, transitions the level out, and finally runs the base
 * portal-in handling and exits the tutorial.
 */
using TelraTia.Voiceovers;
using TelraTia.Voiceovers.VoiceoverResources;
using UnityEngine;

public class FtuxOutroState : GamePlayOutroState {
    public override void OnBegin() {
        base.OnBegin();
        MainMenuContext.Instance.SettingPanel.Hide(true, true);

        GamePlayContextFtux context = GamePlayContext.Instance as GamePlayContextFtux;
        context.FTUXTransitionController.BackgroundRoomObject.SetActive(true);
    }

    protected override void OnPortalInDone() {
        // The 900 zoom at the iPad position is used only when the screen ratio is 1.5 or less and
        // the save already marks FTUX_Completed. Every other case uses 700 at the normal position.
        if (HardwareManager.Instance.ScreenRatio <= 1.5f && SaveManager.Instance.Load("FTUX_Completed", false))
        {
            MiniGameCameraHandler.Instance.Zoom(900f, GameConstants.IPAD_ZOOM_POSITION, 1f, true, 0f);
        } else
        {
            MiniGameCameraHandler.Instance.Zoom(700f, GameConstants.NORMAL_ZOOM_POSITION, 1f, true, 0f);
        }

        VOController.PlayVoiceOver("FTUX_CLEAR", (VoiceoverResource voiceover) => {
            OnCodyFtuxClearVODone();
        });
    }

    void OnCodyFtuxClearVODone() {
        TransitionOutLevel();
    }

    void TransitionOutLevel() {
        (GamePlayContext as GamePlayContextFtux).TransitionLevelOut(OnTransitionOutComplete);
    }

    void OnTransitionOutComplete() {
        // The base handler is deferred to this point so that it runs after the voice-over and
        // transition out. The main menu's current state must be an FTUXDisasterMenuState.
        base.OnPortalInDone();
        (MainMenuContext.Instance.CurrentState as FTUXDisasterMenuState).ExitTutorial();
    }
}
