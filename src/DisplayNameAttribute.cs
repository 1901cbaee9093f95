/*
 * A Unity property attribute that only stores the display name passed to its constructor and
 * exposes it read-only.
 */
using UnityEngine;

public class DisplayNameAttribute : PropertyAttribute
{
    private readonly string m_DisplayName;

    public DisplayNameAttribute(string displayName)
    {
        m_DisplayName = displayName;
    }

    public string DisplayName
    {
        get { return m_DisplayName; }
    }
}
