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

    /// <summary>
    /// The looping sounds playing, by tag: the clip looping and the clip played when it stops.
    /// </summary>
    protected Dictionary<string, string> m_LoopingClips = new Dictionary<string, string>();
    protected Dictionary<string, string> m_LoopingEndClips = new Dictionary<string, string>();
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
    /// Loops clipName under tag; restart false keeps a loop already playing under that tag.
    /// </summary>
    public void PlayLoopingSFX(string tag, string clipName, float volume, bool restart)
    {
        if (!restart && m_LoopingClips.ContainsKey(tag))
        {
            return;
        }
        m_LoopingClips[tag] = clipName;
        m_LoopingEndClips.Remove(tag);
    }

    /// <summary>
    /// Plays startClip once, loops loopClip under tag, and keeps endClip for when it stops.
    /// </summary>
    public void PlayLoopingSFX(string tag, string startClip, string loopClip, string endClip)
    {
        PlaySFX(startClip, false, 0f, 1f);
        m_LoopingClips[tag] = loopClip;
        m_LoopingEndClips[tag] = endClip;
    }

    /// <summary>
    /// Ends the loop under tag; unless immediate, its end clip plays.
    /// </summary>
    public void StopLoopingSFX(string tag, bool immediate)
    {
        string endClip;
        if (!immediate && m_LoopingEndClips.TryGetValue(tag, out endClip))
        {
            PlaySFX(endClip, false, 0f, 1f);
        }
        m_LoopingClips.Remove(tag);
        m_LoopingEndClips.Remove(tag);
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
