using UnityEngine;

/// <summary>
/// The menu state that runs the tutorial; its view is the tutorial level. Leaving the tutorial
/// saves it as completed and hands over to the next menu state.
/// </summary>
public class FTUXDisasterMenuState : MenuState
{
    private const string FTUX_COMPLETED_KEY = "FTUX_Completed";

    [SerializeField] protected MenuState m_NextState = null;

    public void ExitTutorial()
    {
        SaveManager.Instance.Save(FTUX_COMPLETED_KEY, 1);
        MainMenuContext.Instance.ChangeState(m_NextState);
    }
}
