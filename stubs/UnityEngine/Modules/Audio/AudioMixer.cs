// Stand-in for UnityEngine.Audio.AudioMixer and AudioMixerGroup: the mixer keeps the exposed values the game sets and answers a group path with its group (a placeholder mixer has every group asked of it).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Audio
{
    public sealed class AudioMixer : Object
    {
        private readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();
        private readonly List<AudioMixerGroup> m_Groups = new List<AudioMixerGroup>();

        private AudioMixer() { }

        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            var found = m_Groups.Where(g => g.m_Path == subPath || g.m_Path.StartsWith(subPath + "/")).ToArray();
            if (found.Length > 0)
                return found;
            var group = new AudioMixerGroup { m_Path = subPath, name = subPath.Split('/').Last() };
            m_Groups.Add(group);
            return new[] { group };
        }

        /// <summary>
        /// Every name is accepted; Unity returns false for a name that is not an exposed parameter.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            m_Values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) { return m_Values.TryGetValue(name, out value); }
    }

    public class AudioMixerGroup : Object
    {
        internal string m_Path = "";

        internal AudioMixerGroup() { }
    }
}
