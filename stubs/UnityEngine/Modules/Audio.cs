// Stand-in for UnityEngine.AudioSource and AudioClip: the source keeps clip, volume, loop and mixer group, and is playing from Play/PlayDelayed until the clip's length has passed (for ever when looping) or Stop; nothing is heard.
using UnityEngine.Audio;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        [SerializeField] private float m_Length;

        private AudioClip() { }

        public float length => m_Length;
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField, HideInInspector] private AudioClip m_audioClip;
        [SerializeField, HideInInspector] private AudioMixerGroup m_OutputAudioMixerGroup;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private bool m_Loop;
        [SerializeField] private bool m_PlayOnAwake = true;
        private bool m_Playing;
        private float m_PlayStart;
        private float m_OneShotsEnd = float.NegativeInfinity;

        public AudioClip clip { get { return m_audioClip; } set { m_audioClip = value; } }
        public AudioMixerGroup outputAudioMixerGroup { get { return m_OutputAudioMixerGroup; } set { m_OutputAudioMixerGroup = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }

        // Sound runs on the real clock, whatever Time.timeScale is.
        public bool isPlaying
        {
            get
            {
                if (!isActiveAndEnabled)
                    return false;
                float now = Time.unscaledTime;
                if (now < m_OneShotsEnd)
                    return true;
                return m_Playing && m_audioClip != null && (m_Loop || now < m_PlayStart + m_audioClip.length);
            }
        }

        public void Play() { PlayDelayed(0f); }

        public void PlayDelayed(float delay)
        {
            m_Playing = true;
            m_PlayStart = Time.unscaledTime + Mathf.Max(0f, delay);
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        /// <summary>
        /// volumeScale is ignored; in Unity it scales this shot's volume relative to the source's
        /// volume.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null)
            {
                Debug.LogWarning("PlayOneShot was called with a null AudioClip.");
                return;
            }
            m_OneShotsEnd = Mathf.Max(m_OneShotsEnd, Time.unscaledTime + clip.length);
        }

        public void Stop()
        {
            m_Playing = false;
            m_OneShotsEnd = float.NegativeInfinity;
        }
    }
}
