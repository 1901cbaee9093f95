/*
 * Carries the outcome of a finished ad: click, completion and time watched.
 */
using System;

public class AdFinishedEventArgs : EventArgs
{
    public bool WasCallToActionClicked { get; set; }
 
    public bool IsCompletedView { get; set; }
 
    public double TimeWatched { get; set; }
}
