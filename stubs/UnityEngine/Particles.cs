// Stand-in for the Unity engine: ParticleSystem. It keeps its playing flag, its start values and
// the particles emitted through Emit (each lives startLifetime seconds of Time.time); nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [SerializeField] private float m_StartLifetime = 5f;
        [SerializeField] private float m_StartSize = 1f;
        [SerializeField] private float m_StartRotation;
        [SerializeField] private float m_ShapeArc = 360f;
        private bool m_IsPlaying;
        private readonly List<float> m_ParticleDeathTimes = new List<float>();
        private int m_EmittedCount;
        private EmitParams m_LastEmitParams;

        public struct ShapeModule
        {
            private readonly ParticleSystem m_System;

            internal ShapeModule(ParticleSystem system)
            {
                m_System = system;
            }

            // Reads and writes go to the system, so a cached copy still works.
            public float arc
            {
                get { return m_System.m_ShapeArc; }
                set { m_System.m_ShapeArc = value; }
            }
        }

        public struct EmitParams
        {
            private Vector3 m_Position;
            private bool m_ApplyShapeToPosition;

            public Vector3 position
            {
                get { return m_Position; }
                set { m_Position = value; }
            }

            public bool applyShapeToPosition
            {
                get { return m_ApplyShapeToPosition; }
                set { m_ApplyShapeToPosition = value; }
            }
        }

        public ShapeModule shape
        {
            get { return new ShapeModule(this); }
        }

        public bool isPlaying
        {
            get { return m_IsPlaying; }
        }

        public float startLifetime
        {
            get { return m_StartLifetime; }
            set { m_StartLifetime = value; }
        }

        public float startSize
        {
            get { return m_StartSize; }
            set { m_StartSize = value; }
        }

        public float startRotation
        {
            get { return m_StartRotation; }
            set { m_StartRotation = value; }
        }

        // The particles still alive at the current Time.time.
        public int particleCount
        {
            get
            {
                RemoveDeadParticles();
                return m_ParticleDeathTimes.Count;
            }
        }

        // Stand-in only: how many particles Emit has made in total.
        public int EmittedCount
        {
            get { return m_EmittedCount; }
        }

        // Stand-in only: the parameters of the last Emit call.
        public EmitParams LastEmitParams
        {
            get { return m_LastEmitParams; }
        }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
                system.m_IsPlaying = true;
        }

        // Emission stops; particles already out live on until their lifetime ends.
        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
                system.m_IsPlaying = false;
        }

        public void Clear()
        {
            Clear(true);
        }

        public void Clear(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
                system.m_ParticleDeathTimes.Clear();
        }

        // Restarts the system at time t: particles are cleared and it is left paused (not playing).
        public void Simulate(float t, bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.m_ParticleDeathTimes.Clear();
                system.m_IsPlaying = false;
            }
        }

        public bool IsAlive()
        {
            return IsAlive(true);
        }

        public bool IsAlive(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                if (system.m_IsPlaying || system.particleCount > 0)
                    return true;
            }
            return false;
        }

        public void Emit(EmitParams emitParams, int count)
        {
            float deathTime = Time.time + m_StartLifetime;
            for (int i = 0; i < count; i++)
                m_ParticleDeathTimes.Add(deathTime);
            if (count > 0)
                m_EmittedCount += count;
            m_LastEmitParams = emitParams;
        }

        private void RemoveDeadParticles()
        {
            float now = Time.time;
            m_ParticleDeathTimes.RemoveAll(death => death <= now);
        }

        // This system, then (withChildren) those on every descendant, depth first.
        private List<ParticleSystem> Systems(bool withChildren)
        {
            List<ParticleSystem> systems = new List<ParticleSystem>();
            systems.Add(this);
            if (withChildren && gameObject != null)
                AddChildSystems(transform, systems);
            return systems;
        }

        private static void AddChildSystems(Transform parent, List<ParticleSystem> systems)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                ParticleSystem system = child.GetComponent<ParticleSystem>();
                if (system != null)
                    systems.Add(system);
                AddChildSystems(child, systems);
            }
        }
    }
}
