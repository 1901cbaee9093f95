using UnityEngine;

/// <summary>
/// Follows the game's flow between its views (screens): the current view is the one open now.
/// </summary>
public class FlowManager : SingletonComponent<FlowManager>
{
    /// <summary>
    /// A view is open while its GameObject is active, so the open one is the active View.
    /// </summary>
    public View CurrentView
    {
        get { return FindObjectOfType<View>(); }
    }
}
