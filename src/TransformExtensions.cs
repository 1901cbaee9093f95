using UnityEngine;

public static class TransformExtensions
{
    /// <summary>
    /// Puts the local transform back to identity: position zero, scale one.
    /// </summary>
    public static void Reset(this Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localScale = Vector3.one;
    }
}
