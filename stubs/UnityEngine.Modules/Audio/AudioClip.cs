// Stand-in for UnityEngine's AudioClip (Unity audio), written for this project's scripts: a length, no sound.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        // stand-in only: a blank placeholder clip of no length.
        public AudioClip()
        {
        }

        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        // In seconds.
        public float length
        {
            get { return frequency > 0 ? (float)samples / frequency : 0f; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.samples = lengthSamples;
            clip.channels = channels;
            clip.frequency = frequency;
            return clip;
        }
    }
}
