using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TelraTia.LandanoAnimations
{
  /// <summary>
  /// Plays named clips one at a time, with a queue of clips to play after the current one.
  /// A clip that does not loop ends after its length and reports its name to its callback.
  /// </summary>
  public class LandanoAnimator : MonoBehaviour
  {
    /// <summary>
    /// Keys of the parameters given to Play: QUEUE (bool) plays the clip after the current one,
    /// WRAP_MODE (WrapMode) sets how it ends, CLIP_ENDED_CALLBACK (Action&lt;string&gt;) is called
    /// with the clip name when it ends.
    /// </summary>
    public enum eAnimationParameters
    {
      QUEUE,
      WRAP_MODE,
      CLIP_ENDED_CALLBACK,
    }

    /// <summary>
    /// A clip of the animation: its name and length in seconds.
    /// </summary>
    [Serializable]
    public class ClipData
    {
      public string Name;
      public float Length;
    }

    private class PlayRequest
    {
      public ClipData Clip;
      public WrapMode WrapMode;
      public Action<string> ClipEndedCallback;
    }

    //------------------------------------------------------------------------/
    // Fields
    //------------------------------------------------------------------------/
    #region Fields

    [SerializeField]
    private List<ClipData> m_Clips = new List<ClipData>();

    [SerializeField]
    private bool m_PlayAutomatically = true;

    private PlayRequest m_Current;
    private float m_Time;
    private Queue<PlayRequest> m_Queue = new Queue<PlayRequest>();

    #endregion // Fields

    //------------------------------------------------------------------------/
    // Properties
    //------------------------------------------------------------------------/
    #region Properties

    /// <summary>
    /// When true, the first clip starts on Start.
    /// </summary>
    public bool PlayAutomatically { get { return m_PlayAutomatically; } set { m_PlayAutomatically = value; } }

    #endregion // Properties

    //------------------------------------------------------------------------/
    // Methods
    //------------------------------------------------------------------------/
    #region Methods

    private void Start()
    {
      if (m_PlayAutomatically && m_Current == null && m_Clips.Count > 0)
      {
        Play(m_Clips[0].Name, null);
      }
    }

    private void Update()
    {
      if (m_Current == null)
      {
        return;
      }
      m_Time += Time.deltaTime;
      if (m_Time < m_Current.Clip.Length)
      {
        return;
      }
      if (m_Current.WrapMode == WrapMode.Loop || m_Current.WrapMode == WrapMode.PingPong || m_Current.WrapMode == WrapMode.ClampForever)
      {
        // Looping clips never end; ClampForever holds its last frame.
        if (m_Current.WrapMode != WrapMode.ClampForever && m_Current.Clip.Length > 0f)
        {
          m_Time %= m_Current.Clip.Length;
        }
        return;
      }

      PlayRequest ended = m_Current;
      m_Current = null;
      if (ended.ClipEndedCallback != null)
      {
        ended.ClipEndedCallback(ended.Clip.Name);
      }
      if (m_Current == null && m_Queue.Count > 0)
      {
        StartClip(m_Queue.Dequeue());
      }
    }

    /// <summary>
    /// Plays the named clip now, dropping the queue, or after the queued clips when QUEUE is set
    /// and a clip is playing. parameters may be null.
    /// </summary>
    public void Play(string clipName, Hashtable parameters)
    {
      ClipData clip = m_Clips.Find(c => c.Name == clipName);
      if (clip == null)
      {
        Debug.LogWarning("LandanoAnimator::Play : no clip named " + clipName + " on " + name);
        return;
      }

      PlayRequest request = new PlayRequest();
      request.Clip = clip;
      request.WrapMode = WrapMode.Default;
      bool queue = false;
      if (parameters != null)
      {
        if (parameters.ContainsKey(eAnimationParameters.WRAP_MODE))
        {
          request.WrapMode = (WrapMode)parameters[eAnimationParameters.WRAP_MODE];
        }
        if (parameters.ContainsKey(eAnimationParameters.QUEUE))
        {
          queue = (bool)parameters[eAnimationParameters.QUEUE];
        }
        request.ClipEndedCallback = parameters[eAnimationParameters.CLIP_ENDED_CALLBACK] as Action<string>;
      }

      if (queue && m_Current != null)
      {
        m_Queue.Enqueue(request);
      }
      else
      {
        m_Queue.Clear();
        StartClip(request);
      }
    }

    public bool IsPlaying()
    {
      return m_Current != null;
    }

    /// <summary>
    /// Stops the current clip and drops the queue; no clip-ended callback runs.
    /// </summary>
    public void Stop()
    {
      m_Current = null;
      m_Queue.Clear();
    }

    private void StartClip(PlayRequest request)
    {
      m_Current = request;
      m_Time = 0f;
    }

    #endregion // Methods
  }
}
