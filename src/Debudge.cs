using UnityEngine;

/// <summary>
/// Logging helper: messages carry the tag of the module that logs them.
/// </summary>
public static class Debudge
{
    public static void LogErrorFormat(string tag, string format, params object[] args)
    {
        Debug.LogErrorFormat("[" + tag + "] " + format, args);
    }
}
