using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's analytics events. No analytics service is linked here, so the events are kept in
/// order of arrival.
/// </summary>
public static class Telemetry
{
    private const string TUTORIAL_STARTED_EVENT = "Tutorial_Started";

    private static readonly List<string> m_Events = new List<string>();

    public static List<string> Events
    {
        get { return m_Events; }
    }

    public static void Tutorial_Started()
    {
        LogEvent(TUTORIAL_STARTED_EVENT);
    }

    private static void LogEvent(string eventName)
    {
        m_Events.Add(eventName);
        Debug.Log("Telemetry: " + eventName);
    }
}
