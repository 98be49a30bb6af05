using System;
using UnityEngine;

// The game's music: the current theme's track, on while the music setting is.
public class MusicManager : MonoBehaviour
{
    public static Action<bool> OnMusicVolumeChanged = (bool a) => { };
}
