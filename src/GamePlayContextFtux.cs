using System;

/// <summary>
/// The tutorial level: an evacuation whose level is brought in and out by the tutorial's
/// transition controller, which links itself here when it wakes.
/// </summary>
public class GamePlayContextFtux : GamePlayContextEvacuateCity
{
    protected FtuxTransitionController m_FTUXTransitionController;

    public FtuxTransitionController FTUXTransitionController {
        get {
            return m_FTUXTransitionController;
        }
    }

    public void LinkTransitionController(FtuxTransitionController controller) {
        m_FTUXTransitionController = controller;
    }

    public void TransitionLevelIn(Action onComplete) {
        m_FTUXTransitionController.TransitionIn(onComplete);
    }

    public void TransitionLevelOut(Action onComplete) {
        m_FTUXTransitionController.TransitionOut(onComplete);
    }
}
