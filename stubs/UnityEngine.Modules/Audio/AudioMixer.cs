// Stand-in for UnityEngine.Audio's AudioMixer and AudioMixerGroup (Unity audio), written for this project's scripts.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly List<AudioMixerGroup> _groups = new List<AudioMixerGroup>();

        // The groups whose name is the path or whose path ("Master/Music") ends with it.
        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            List<AudioMixerGroup> found = new List<AudioMixerGroup>();
            foreach (AudioMixerGroup group in _groups)
            {
                if (group.name == subPath || group.path == subPath || group.path.EndsWith("/" + subPath))
                {
                    found.Add(group);
                }
            }
            return found.ToArray();
        }

        // stand-in only: adds a group named name (under parent, if given) and returns it.
        public AudioMixerGroup AddGroup(string name, AudioMixerGroup parent = null)
        {
            AudioMixerGroup group = new AudioMixerGroup();
            group.name = name;
            group.path = parent == null ? name : parent.path + "/" + name;
            _groups.Add(group);
            return group;
        }
    }

    public class AudioMixerGroup : Object
    {
        internal string path = "";
    }
}
