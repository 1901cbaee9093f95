using System;

/// <summary>
/// A special event that sends several incidents at once.
/// </summary>
public class SpecialEventMultipleIncidents
{
    /// <summary>
    /// What the event set on one of its incidents.
    /// </summary>
    [Serializable]
    public class IncidentData
    {
    }
}
