using System;

public static class ActionExtensions
{
    /// <summary>
    /// Invokes the action when it is set.
    /// </summary>
    public static void SafeInvoke(this Action a)
    {
        if (a != null)
        {
            a();
        }
    }
}
