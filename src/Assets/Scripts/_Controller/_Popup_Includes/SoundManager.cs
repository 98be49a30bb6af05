/*
 * Passes general sound requests to a SoundPlayer and plays banner sounds itself. Each banner clip
 * gets a temporary AudioSource on this object, routed to the Banners mixer group, which plays
 * after a delay and is destroyed once the clip ends. Running banner coroutines and their sources
 * are tracked so that all of them can be cut off at once.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Audio;

public class SoundManager : Singleton<SoundManager>
{
    [SerializeField]
    private SoundPlayer player;
    [SerializeField]
    [Required]
    private AudioMixer audioMixer;

    private List<Coroutine> coroutines = new List<Coroutine>();
    private List<AudioSource> audioSources = new List<AudioSource>();
    
    public void Start()
    {
    }

    public void OnDestroy()
    {
    }

    public void PlayOneShotBannerAnimation(AudioClip audioClip, float delay)
    {
        if (audioClip != null) {
            coroutines.Add(StartCoroutine(PlayOneShotBannerAnimationCor(audioClip, delay)));
        }
    }

    public void StopAllBannerAnimationSounds()
    {
        foreach (Coroutine item in coroutines) {
            StopCoroutine(item);
        }
        // Fresh lists replace the old ones, dropping the handles to the stopped coroutines and
        // destroyed sources.
        coroutines = new List<Coroutine>();

        foreach (AudioSource audioSource in audioSources) {
            Destroy(audioSource);
        }
        audioSources = new List<AudioSource>();
    }

    public void PlaySound(SoundType soundType)
    {
        player.PlaySound(soundType);
    }

    public void PlayAdvanceToNextEraSound()
    {
        // The era sound is taken from the theme of the current world ID.
        player.PlayAdvanceToNextEraSound(SoundType.AdvanceToNextEra, DBs.UIThemeDB.Themes[CachedPlayerData.WorldID].AdvanceToNextEra);
    }

    public void Mute()
    {
        player.Mute();
    }

    public void UnMute()
    {
        player.UnMute();
    }

    public void PlayPopupShow()
    {
    }

    public void PlayPopupHide()
    {
    }

    private System.Collections.IEnumerator PlayOneShotBannerAnimationCor(AudioClip audioClip, float delay)
    {
        AudioSource audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.outputAudioMixerGroup = audioMixer.FindMatchingGroups("Master/SFX/Banners")[0];
        audioSource.clip = audioClip;
        audioSources.Add(audioSource);
        yield return new WaitForSeconds(delay);

        audioSource.Play();
        // The extra 0.1 s is added to the clip length before the source is removed. For example, a
        // 2 s clip keeps its source for 2.1 s after Play.
        float safeOffset = 0.1f;
        yield return new WaitForSeconds(audioClip.length + safeOffset);

        audioSources.Remove(audioSource);
        // A component already destroyed elsewhere compares equal to null under Unity's overloaded
        // check, so it is not destroyed twice.
        if (audioSource != null) {
            Destroy(audioSource);
        }
    }
}
