/*
 * Asset that lists clip sets by sound type. GetSoundSet returns the first set with a matching
 * type, or null if there is none.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class SoundsDB : ScriptableObject
{
    [SerializeField]
    private List<SoundSet> soundSets;

    public SoundSet GetSoundSet(SoundType type)
    {
        return soundSets.Find(x => x.type == type);
    }
}

[System.Serializable]
public class SoundSet
{
    public SoundType type;
    public List<AudioClip> clips;
}
