// Stand-in for UnityEngine.AnimationCurve and UnityEngine.Keyframe: Evaluate interpolates between keys by cubic Hermite on their tangents, as Unity does.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inSlope;
        public float outSlope;

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            inSlope = inTangent;
            outSlope = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        // Unity's serialized form: the keys sorted by time, and what happens before the first and after the last
        // (0 ping-pong, 1 repeat, 2 hold the end value).
        public Keyframe[] m_Curve = new Keyframe[0];
        public int m_PreInfinity = 2;
        public int m_PostInfinity = 2;

        public AnimationCurve()
        {
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            m_Curve = keys ?? new Keyframe[0];
        }

        public float Evaluate(float time)
        {
            Keyframe[] keys = m_Curve;
            if (keys == null || keys.Length == 0)
            {
                return 0f;
            }
            Keyframe first = keys[0], last = keys[keys.Length - 1];
            float span = last.time - first.time;
            if (time < first.time || time > last.time)
            {
                int mode = time < first.time ? m_PreInfinity : m_PostInfinity;
                if (span <= 0f || (mode != 0 && mode != 1))
                {
                    return time < first.time ? first.value : last.value;
                }
                time = first.time + (mode == 1 ? Mathf.Repeat(time - first.time, span) : Mathf.PingPong(time - first.time, span));
            }
            int i = 1;
            while (i < keys.Length - 1 && keys[i].time < time)
            {
                i++;
            }
            Keyframe k0 = keys[i - 1], k1 = keys[i];
            float dx = k1.time - k0.time;
            if (dx <= 0f)
            {
                return time < k1.time ? k0.value : k1.value;
            }
            float m0 = k0.outSlope, m1 = k1.inSlope;
            // An infinite tangent is a step: the value holds until the next key.
            if (float.IsInfinity(m0) || float.IsInfinity(m1))
            {
                return k0.value;
            }
            float t = (time - k0.time) / dx, t2 = t * t, t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * m0 * dx + (t3 - t2) * m1 * dx + (-2f * t3 + 3f * t2) * k1.value;
        }
    }
}
