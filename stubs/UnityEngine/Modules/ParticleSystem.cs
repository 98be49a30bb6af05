// Stand-in for UnityEngine.ParticleSystem: it keeps its start lifetime and whether it plays (from Play to Stop), and emits nothing.
using System;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        [Serializable]
        public struct MinMaxCurve
        {
            [SerializeField] private float m_ConstantMax;

            public MinMaxCurve(float constant)
            {
                m_ConstantMax = constant;
            }

            public float constantMax { get { return m_ConstantMax; } set { m_ConstantMax = value; } }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct MainModule
        {
            private readonly ParticleSystem m_ParticleSystem;

            internal MainModule(ParticleSystem particleSystem) { m_ParticleSystem = particleSystem; }

            public MinMaxCurve startLifetime
            {
                get { return m_ParticleSystem.m_StartLifetime; }
                set { m_ParticleSystem.m_StartLifetime = value; }
            }
        }

        [SerializeField] private MinMaxCurve m_StartLifetime = 5f;
        /// <summary>
        /// Starts false, and only Play changes it, whereas a Unity particle system with Play On
        /// Awake (on by default) is already playing when its scene starts.
        /// </summary>
        private bool m_Playing;

        public MainModule main => new MainModule(this);
        public bool isPlaying => m_Playing;

        public void Play(bool withChildren) { SetPlaying(true, withChildren); }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { SetPlaying(false, withChildren); }

        private void SetPlaying(bool playing, bool withChildren)
        {
            if (!withChildren)
                m_Playing = playing;
            else
                foreach (var ps in GetComponentsInChildren<ParticleSystem>(true))
                    ps.m_Playing = playing;
        }
    }
}
