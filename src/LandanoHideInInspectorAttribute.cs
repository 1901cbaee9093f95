using UnityEngine;

/// <summary>
/// Use this attribute to hide a variable from the inspector.
/// </summary>
public class LandanoHideInInspectorAttribute : PropertyAttribute
{
    /// <summary>
    /// This attribute holds no data; only its presence on a field matters.
    /// </summary>
    public LandanoHideInInspectorAttribute()
    {
    }
}
