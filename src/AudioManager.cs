using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds. Nothing is heard here: it keeps each clip as playing until its
/// length has passed.
/// </summary>
public class AudioManager : SingletonComponent<AudioManager>
{
    #region members
    protected const string SFX_PATH = "Audio/SFX/";
    protected List<AudioClip> m_PlayingClips = new List<AudioClip>();
    protected List<float> m_ClipEndTimes = new List<float>();
    #endregion

    #region MONOBEHAVIOUR
    protected virtual void Update()
    {
        for (int i = m_PlayingClips.Count - 1; i >= 0; i--)
        {
            if (Time.time >= m_ClipEndTimes[i])
            {
                m_PlayingClips.RemoveAt(i);
                m_ClipEndTimes.RemoveAt(i);
            }
        }
    }
    #endregion

    #region methods
    /// <summary>
    /// Plays one of the clips, picked at random.
    /// </summary>
    public void PlayRandomSFX(AudioClip[] clips)
    {
        if (clips == null || clips.Length == 0)
        {
            return;
        }
        PlaySFX(clips[Random.Range(0, clips.Length)]);
    }

    /// <summary>
    /// Plays the clip of that name from the SFX folder after delay seconds; a looping clip plays
    /// on. Nothing is heard, so the volume changes nothing here.
    /// </summary>
    public void PlaySFX(string clipName, bool loop, float delay, float volume)
    {
        AudioClip clip = Resources.Load<AudioClip>(SFX_PATH + clipName);
        if (clip == null)
        {
            return;
        }
        m_PlayingClips.Add(clip);
        m_ClipEndTimes.Add(loop ? float.MaxValue : Time.time + delay + clip.length);
    }

    protected void PlaySFX(AudioClip clip)
    {
        if (clip == null)
        {
            return;
        }
        m_PlayingClips.Add(clip);
        m_ClipEndTimes.Add(Time.time + clip.length);
    }
    #endregion
}
