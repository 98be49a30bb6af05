/*
 * Plays the current world's theme track on one looping AudioSource. It starts or stops the track
 * when the music setting changes and switches tracks when the world changes. Start subscribes to
 * both events and applies the saved setting; OnDestroy unsubscribes so the static events keep no
 * destroyed instance.
 */
using System;
using IdleCore;
using UnityEngine;

// The game's music: the current theme's track in a loop, on while the music setting is.
public class MusicManager : MonoBehaviour
{
    /// <summary>
    /// Starts with an empty handler, so invoking it never hits null.
    /// </summary>
    public static Action<bool> OnMusicVolumeChanged = (bool a) => { };

    [SerializeField]
    private AudioSource audioSource;

    private void Start()
    {
        OnMusicVolumeChanged += OnMusicVolumeChangedAction;
        CoreEventsUnityImpl.OnWorldChangedAction += OnWorldChangedAction;
        audioSource.loop = true;
        OnMusicVolumeChangedAction(DeviceData.Music);
    }

    private void OnDestroy()
    {
        OnMusicVolumeChanged -= OnMusicVolumeChangedAction;
        CoreEventsUnityImpl.OnWorldChangedAction -= OnWorldChangedAction;
    }

    private void OnMusicVolumeChangedAction(bool on)
    {
        if (on)
            PlayThemeMusic();
        else
            audioSource.Stop();
    }

    private void OnWorldChangedAction(int worldID)
    {
        if (DeviceData.Music)
            PlayThemeMusic();
    }

    private void PlayThemeMusic()
    {
        // CachedPlayerData.WorldID must be a valid index into the theme list.
        AudioClip music = DBs.UIThemeDB.Themes[CachedPlayerData.WorldID].Music;
        // Restarting only when the clip differs or has stopped keeps a repeated event from jumping
        // the track back to its start.
        if (audioSource.clip != music || !audioSource.isPlaying)
        {
            audioSource.clip = music;
            audioSource.Play();
        }
    }
}
