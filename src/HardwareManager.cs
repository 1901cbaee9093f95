using UnityEngine;

/// <summary>
/// Facts about the device's screen.
/// </summary>
public class HardwareManager : SingletonComponent<HardwareManager>
{
    /// <summary>
    /// The long side of the screen over its short side: about 1.33 on a 4:3 tablet, 1.78 on a
    /// 16:9 phone.
    /// </summary>
    public float ScreenRatio
    {
        get { return (float)Mathf.Max(Screen.width, Screen.height) / Mathf.Min(Screen.width, Screen.height); }
    }

    /// <summary>
    /// Whether the screen is taller than it is wide.
    /// </summary>
    public bool IsPortrait()
    {
        return Screen.height > Screen.width;
    }
}
