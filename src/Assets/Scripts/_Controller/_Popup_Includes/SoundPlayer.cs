/*
 * Plays game sounds by type through one AudioSource per configured SoundGroup, each on a child
 * made from soundGroupPrefab in Start. Start also subscribes to the static OnSFXChanged event and
 * applies the SFX setting to the mixer, so playing, stopping and scheduling need Start to have run
 * first. Clips come from DBs.SoundsDB by sound type, either a random one or a chosen index.
 * Scheduled types are replayed in Update whenever their source falls silent, and Mute or losing
 * focus silences every group by zeroing its volume.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Audio;

public class SoundPlayer : MonoBehaviour
{
    /// <summary>
    /// Starts as an empty delegate so callers can invoke it without a null check.
    /// </summary>
    public static Action OnSFXChanged = () => { };

    [Serializable]
    public class SoundGroup
    {
        public SoundType type;
        [SerializeField]
        private bool allowOverlapping;
        [SerializeField]
        private bool isMusic;
        [HideInInspector]
        public AudioSource audioSource;
        [SerializeField]
        private float volume = 0.5f;
        private bool isAppMinimised = false;

        public float GetVolume()
        {
            // The minimised flag overrides the configured volume; the configured value is kept and
            // comes back once the flag is cleared.
            return isAppMinimised ? 0f : volume;
        }

        public void RefreshVolume()
        {
            audioSource.volume = GetVolume();
        }

        public void SetIsAppMinimised(bool value)
        {
            isAppMinimised = value;
            RefreshVolume();
        }

        public bool IsAllowingOverlapping()
        {
            return allowOverlapping;
        }
    }

    [SerializeField]
    private float defaultVolume;

    [SerializeField]
    [Required]
    private AudioMixer audioMixer;

    [SerializeField]
    private List<SoundGroup> soundGroups;
    [SerializeField]
    private Transform soundGroupPrefab;

    /// <summary>
    /// Created in Start; Update walks it each frame, so it must exist before the first Update.
    /// </summary>
    List<SoundType> scheduledSoundTypes;

    /// <summary>
    /// Sentinel for the variation argument meaning a random clip from the set rather than an index.
    /// </summary>
    private const int RANDOM_VARIATION = -1;
    private const string mixerPath = "Master/SFX/Buttons";
    private const string mixerSfxVolumeParam = "sfxVolume";

    private void Start()
    {
        OnSFXChanged += OnSFXChangedAction;
        // Runs before the sources exist, so the per-group null checks skip them here and only the
        // mixer level is set; InstantiateAudioSources then sets each group's volume itself.
        OnSFXChangedAction();
        scheduledSoundTypes = new List<SoundType>();
        InstantiateAudioSources();
    }

    private void OnDestroy()
    {
        OnSFXChanged -= OnSFXChangedAction;
    }

    void Update()
    {
        foreach (SoundType soundType in scheduledSoundTypes)
        {
            SoundGroup soundGroup = GetSoundGroup(soundType);
            // A scheduled type is replayed only once its source has stopped, so its clips follow
            // each other back to back, a fresh random one each time.
            if (!soundGroup.audioSource.isPlaying)
                PlaySound(soundType);
        }
    }

    public void Mute()
    {
        SetIsAppMinimisedToAllSoundGroups(true);
    }
    
    public void UnMute()
    {
        SetIsAppMinimisedToAllSoundGroups(false);
    }

    void OnApplicationFocus(bool focus)
    {
        // Focus lost means minimised, so every group drops to volume 0 until focus returns.
        SetIsAppMinimisedToAllSoundGroups(!focus);
    }

    private void OnSFXChangedAction()
    {
        foreach (SoundGroup sg in soundGroups) {
            if (sg != null && sg.audioSource != null) {
                sg.RefreshVolume();
            }
        }

        ChangeVolume(DeviceData.SFX);
    }

    private void ChangeVolume(bool on)
    {
        // The mixer parameter gets defaultVolume when SFX is on and -80 when off, the mixer's
        // usual floor in decibels.
        audioMixer.SetFloat(mixerSfxVolumeParam, on ? defaultVolume : -80f);
    }

    public void SetIsAppMinimisedToAllSoundGroups(bool isMinimised)
    {
        foreach (SoundGroup sg in soundGroups)
        {
            if (sg != null && sg.audioSource != null)
                sg.SetIsAppMinimised(isMinimised);
        }
    }

    public void PlaySound(SoundType soundType, bool loop, float delay, int variation)
    {
        SoundGroup soundGroup = GetSoundGroup(soundType);
        if (soundGroup != null)
        {
            // Any variation other than -1 is used directly as an index into the clip list.
            if (variation == RANDOM_VARIATION)
                soundGroup.audioSource.clip = DBs.SoundsDB.GetSoundSet(soundType).clips.RandomElement();
            else
                soundGroup.audioSource.clip = DBs.SoundsDB.GetSoundSet(soundType).clips[variation];

            if (Mathf.Approximately(delay, 0f))
            {
                // A non-overlapping group restarts its single source, cutting off whatever it was
                // playing; an overlapping group layers the clip with PlayOneShot.
                if (!soundGroup.IsAllowingOverlapping())
                    soundGroup.audioSource.Play();
                else
                    soundGroup.audioSource.PlayOneShot(soundGroup.audioSource.clip);
            }
            else
            {
                // The delayed one-shot path reads audioSource.clip only when the wait ends, so a
                // PlaySound on the same group during the delay changes which clip is heard.
                if (!soundGroup.IsAllowingOverlapping())
                    soundGroup.audioSource.PlayDelayed(delay);
                else
                    StartCoroutine(PlayOneShotDelayed(soundGroup.audioSource, delay));
            }
            // Set after playback starts; it governs the source's own clip but not clips started
            // with PlayOneShot.
            soundGroup.audioSource.loop = loop;
        }
    }

    /// <summary>
    /// Plays a caller-supplied clip on the group's source, not one from SoundsDB, once and without
    /// looping.
    /// </summary>
    public void PlayAdvanceToNextEraSound(SoundType soundType, AudioClip clip)
    {
        SoundGroup soundGroup = GetSoundGroup(soundType);
        if (soundGroup != null)
        {
            soundGroup.audioSource.clip = clip;
            soundGroup.audioSource.loop = false;
            soundGroup.audioSource.Play();
        }
    }

    public void PlaySound(SoundType soundType)
    {
        PlaySound(soundType, false, 0f, RANDOM_VARIATION);
    }

    public void PlaySound(SoundType soundType, bool loop)
    {
        PlaySound(soundType, loop, 0f, RANDOM_VARIATION);
    }

    public void PlaySound(SoundType soundType, int variation)
    {
        PlaySound(soundType, false, 0f, variation);
    }

    public void PlaySound(SoundType soundType, float delay)
    {
        PlaySound(soundType, false, delay, RANDOM_VARIATION);
    }

    public void PlaySound(SoundType soundType, float delay, int variation)
    {
        PlaySound(soundType, false, delay, variation);
    }

    public void StopSound(SoundType soundType)
    {
        SoundGroup soundGroup = GetSoundGroup(soundType);
        if (soundGroup != null)
        {
            soundGroup.audioSource.Stop();
        }
    }

    public void ScheduleSoundGroup(SoundType soundType)
    {
        // List.Add keeps duplicates and Remove drops only the first match, so a type scheduled
        // twice keeps replaying until it is unscheduled twice.
        scheduledSoundTypes.Add(soundType);
        PlaySound(soundType);
    }

    public void UnScheduleSoundGroup(SoundType soundType)
    {
        scheduledSoundTypes.Remove(soundType);
        StopSound(soundType);
    }

    public int GetSoundsCount(SoundType soundType)
    {
        SoundGroup soundGroup = GetSoundGroup(soundType);
        // Counts the clips in SoundsDB for the type, and returns 0 when no group is configured for
        // it.
        if (soundGroup != null)
            return DBs.SoundsDB.GetSoundSet(soundType).clips.Count;

        return 0;
    }

    private SoundGroup GetSoundGroup(SoundType soundType)
    {
        // Returns the first group whose type matches; with none it logs an error and returns null.
        SoundGroup soundGroup = soundGroups.Find(x => x.type == soundType);

        if (soundGroup == null)
        {
            Debug.LogError("SoundManager. NoSoundGroupFor: " + soundType);
        }

        return soundGroup;
    }

    private void InstantiateAudioSources()
    {
        foreach (SoundGroup sg in soundGroups) {
            Transform soundGroupGameObject = Instantiate(soundGroupPrefab, transform);

            sg.audioSource = soundGroupGameObject.GetComponent<AudioSource>();
            sg.audioSource.playOnAwake = false;
            // Every source goes to the first mixer group matching mixerPath, so the sfxVolume
            // parameter covers all of them.
            sg.audioSource.outputAudioMixerGroup = audioMixer.FindMatchingGroups(mixerPath)[0];
            sg.RefreshVolume();
        }
    }

	private IEnumerator PlayOneShotDelayed(AudioSource audioSource, float delay)
    {
        yield return new WaitForSeconds(delay);
        audioSource.PlayOneShot(audioSource.clip);
    }
}
