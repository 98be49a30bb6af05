// Stand-in for Unity's animation types (Animator, RuntimeAnimatorController, AnimatorControllerParameter, AnimationClip, AnimationEvent): they keep controller, parameters and clip events, and move nothing; a placeholder controller holds one blank clip.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        [SerializeField] private RuntimeAnimatorController m_Controller;

        public RuntimeAnimatorController runtimeAnimatorController { get { return m_Controller; } set { m_Controller = value; } }
        public AnimatorControllerParameter[] parameters => m_Controller != null ? m_Controller.m_Parameters.ToArray() : new AnimatorControllerParameter[0];

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { }

        // Playback mode is the recorder's; the stand-in never records, so there is nothing to stop.
        public void StopPlayback() { }

        /// <summary>
        /// The value is dropped; in Unity it sets the controller's bool parameter, which GetBool
        /// then reads.
        /// </summary>
        public void SetBool(string name, bool value) { }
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
        [SerializeField] private float m_DefaultFloat;

        public string name { get { return m_Name; } set { m_Name = value; } }
        public float defaultFloat { get { return m_DefaultFloat; } set { m_DefaultFloat = value; } }
    }

    public class AnimationClip : Object
    {
        [SerializeField] private float m_Length;
        [SerializeField] private List<AnimationEvent> m_Events = new List<AnimationEvent>();

        public AnimationClip() { }

        public float length => m_Length;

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
