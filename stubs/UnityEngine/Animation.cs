// Stand-in for the Unity engine: Animator, Animation and WrapMode. They record what was asked
// of them; no clip is evaluated.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public class Animator : Behaviour
    {
        private readonly List<string> m_Triggers = new List<string>();

        // Stand-in only: the state last passed to Play (null before any Play).
        public string CurrentStateName { get; private set; }

        // Stand-in only: the layer last passed to Play (-1 means the first layer holding the state).
        public int CurrentLayer { get; private set; }

        // Stand-in only: the normalized time last passed to Play (0 when none was given).
        public float CurrentNormalizedTime { get; private set; }

        // Stand-in only: every trigger set, in order.
        public IReadOnlyList<string> Triggers
        {
            get { return m_Triggers; }
        }

        public void Play(string stateName)
        {
            Play(stateName, -1, float.NegativeInfinity);
        }

        public void Play(string stateName, int layer)
        {
            Play(stateName, layer, float.NegativeInfinity);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            CurrentStateName = stateName;
            CurrentLayer = layer;
            CurrentNormalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
        }

        public void SetTrigger(string name)
        {
            m_Triggers.Add(name);
        }
    }

    public class Animation : Behaviour
    {
        private bool m_IsPlaying;

        public bool isPlaying
        {
            get { return m_IsPlaying; }
        }

        public bool Play()
        {
            m_IsPlaying = true;
            return true;
        }

        public void Stop()
        {
            m_IsPlaying = false;
        }
    }
}
