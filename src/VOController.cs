using System;
using CoroutineUtils;
using TelraTia.Voiceovers.VoiceoverResources;
using UnityEngine;

/// <summary>
/// Plays voiceover lines by id. The line's resource is looked up under Voiceovers/; its delays
/// and playback time give the time the line ends, when the callback runs (at once, on the next
/// frame, for an id with no resource).
/// </summary>
public class VOController
{
    #region members
    protected const string VOICEOVERS_PATH = "Voiceovers/";

    protected static string m_CurrentVoiceOverId = null;
    #endregion

    #region properties
    /// <summary>
    /// The line playing now, null when none is.
    /// </summary>
    public static string CurrentVoiceOverId
    {
        get { return m_CurrentVoiceOverId; }
    }
    #endregion

    #region methods
    public static void PlayVoiceOver(string voiceOverId, Action<VoiceoverResource> onComplete = null)
    {
        VoiceoverResource voiceover = Resources.Load<VoiceoverResource>(VOICEOVERS_PATH + voiceOverId);
        float duration = 0f;
        if (voiceover != null)
        {
            duration = voiceover.DelayDuration + voiceover.PlaybackDuration + voiceover.PostPlaybackDelayDuration;
            voiceover.OnStarted();
        }

        m_CurrentVoiceOverId = voiceOverId;
        CoroutineRunner.DelayedInvokation(() =>
        {
            if (voiceover != null)
            {
                voiceover.OnEnded();
            }

            if (m_CurrentVoiceOverId == voiceOverId)
            {
                m_CurrentVoiceOverId = null;
            }

            if (onComplete != null)
            {
                onComplete(voiceover);
            }
        }, duration);
    }
    #endregion
}
