using UnityEngine;

/// <summary>
/// Applied to an integer to keep it positive or zero.
/// </summary>
public class NonNegativeAttribute : PropertyAttribute
{
    /// <summary>
    /// This attribute has no settings; only its presence on a field matters.
    /// </summary>
    public NonNegativeAttribute()
    {
    }
}
