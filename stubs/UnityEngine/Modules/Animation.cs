// Stand-in for Unity's animation types (Animator, RuntimeAnimatorController, AnimatorControllerParameter, AnimationClip, AnimationEvent): they keep controller, played state, parameters and clip events, and move nothing; a placeholder controller holds one blank clip.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    public sealed class Animator : Behaviour
    {
        [SerializeField] private RuntimeAnimatorController m_Controller;
        [SerializeField] private float m_Speed = 1f;
        private readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        private string m_State;

        public RuntimeAnimatorController runtimeAnimatorController { get { return m_Controller; } set { m_Controller = value; } }
        public float speed { get { return m_Speed; } set { m_Speed = value; } }
        public AnimatorControllerParameter[] parameters => m_Controller != null ? m_Controller.m_Parameters.ToArray() : new AnimatorControllerParameter[0];
        public int parameterCount => parameters.Length;
        internal string stateName => m_State; // not in Unity: the state last played

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            m_State = stateName;
        }

        // Playback mode is the recorder's; the stand-in never records, so there is nothing to stop.
        public void StopPlayback() { }

        public void SetBool(string name, bool value) { m_Bools[name] = value; }

        public bool GetBool(string name)
        {
            if (m_Bools.TryGetValue(name, out bool value))
                return value;
            return parameters.FirstOrDefault(p => p.name == name)?.defaultBool ?? false;
        }
    }

    public class RuntimeAnimatorController : Object
    {
        [SerializeField] private AnimationClip[] m_AnimationClips = { new AnimationClip() };
        [SerializeField] internal AnimatorControllerParameter[] m_Parameters = new AnimatorControllerParameter[0];

        protected RuntimeAnimatorController() { }

        public AnimationClip[] animationClips => (AnimationClip[])m_AnimationClips.Clone();
    }

    [Serializable]
    public class AnimatorControllerParameter
    {
        [SerializeField] private string m_Name = "";
        [SerializeField] private AnimatorControllerParameterType m_Type = AnimatorControllerParameterType.Float;
        [SerializeField] private float m_DefaultFloat;
        [SerializeField] private int m_DefaultInt;
        [SerializeField] private bool m_DefaultBool;

        public string name { get { return m_Name; } set { m_Name = value; } }
        public AnimatorControllerParameterType type { get { return m_Type; } set { m_Type = value; } }
        public float defaultFloat { get { return m_DefaultFloat; } set { m_DefaultFloat = value; } }
        public int defaultInt { get { return m_DefaultInt; } set { m_DefaultInt = value; } }
        public bool defaultBool { get { return m_DefaultBool; } set { m_DefaultBool = value; } }
    }

    public class AnimationClip : Object
    {
        [SerializeField] private float m_Length;
        [SerializeField] private List<AnimationEvent> m_Events = new List<AnimationEvent>();

        public AnimationClip() { }

        public float length => m_Length;

        public AnimationEvent[] events
        {
            get { return m_Events.ToArray(); }
            set { m_Events = (value ?? new AnimationEvent[0]).OrderBy(e => e.time).ToList(); }
        }

        public void AddEvent(AnimationEvent evt)
        {
            if (evt == null)
                throw new ArgumentNullException(nameof(evt));
            m_Events.Add(evt);
            m_Events = m_Events.OrderBy(e => e.time).ToList();
        }

        // A blank clip has no curves, so sampling it moves nothing.
        public void SampleAnimation(GameObject go, float time) { }
    }

    [Serializable]
    public sealed class AnimationEvent
    {
        [SerializeField] private string m_FunctionName = "";
        [SerializeField] private float m_Time;

        public string functionName { get { return m_FunctionName; } set { m_FunctionName = value; } }
        public float time { get { return m_Time; } set { m_Time = value; } }
    }
}
