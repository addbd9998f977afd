// Stand-in for UnityEngine's AudioClip (Unity audio), written for this project's scripts: a length, no sound.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        // In seconds.
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
            return clip;
        }
    }
}
