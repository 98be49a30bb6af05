// Stand-in for UnityEngine.ParticleSystem: it keeps its main settings and whether it plays (from Play to Stop), and emits nothing.
using System;

namespace UnityEngine
{
    public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }

    public sealed class ParticleSystem : Component
    {
        [Serializable]
        public struct MinMaxCurve
        {
            [SerializeField] private ParticleSystemCurveMode m_Mode;
            [SerializeField] private float m_ConstantMin;
            [SerializeField] private float m_ConstantMax;

            public MinMaxCurve(float constant)
            {
                m_Mode = ParticleSystemCurveMode.Constant;
                m_ConstantMin = 0f;
                m_ConstantMax = constant;
            }

            public MinMaxCurve(float min, float max)
            {
                m_Mode = ParticleSystemCurveMode.TwoConstants;
                m_ConstantMin = min;
                m_ConstantMax = max;
            }

            public ParticleSystemCurveMode mode { get { return m_Mode; } set { m_Mode = value; } }
            public float constant { get { return m_ConstantMax; } set { m_ConstantMax = value; } }
            public float constantMin { get { return m_ConstantMin; } set { m_ConstantMin = value; } }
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

            public bool loop
            {
                get { return m_ParticleSystem.m_Looping; }
                set { m_ParticleSystem.m_Looping = value; }
            }
        }

        [SerializeField] private MinMaxCurve m_StartLifetime = 5f;
        [SerializeField] private bool m_Looping = true;
        private bool m_Playing;

        public MainModule main => new MainModule(this);
        public bool isPlaying => m_Playing;

        public void Play() { Play(true); }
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
