// Stand-in for UnityEngine's AudioSource (Unity audio), written for this project's scripts: it plays for the clip's length in frame time, silently.
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private bool _playing;
        private float _playEnd;
        private float _oneShotEnd = float.NegativeInfinity;

        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1f;
        public float volume { get; set; } = 1f;
        public bool playOnAwake { get; set; } = true;
        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        // True from Play (or PlayOneShot) until the clip's length has passed in Time.time.
        public bool isPlaying
        {
            get
            {
                if (!(enabled && gameObject.activeInHierarchy))
                {
                    return false;
                }
                bool main = _playing && Time.time < _playEnd;
                return main || Time.time < _oneShotEnd;
            }
        }

        public void Play()
        {
            if (clip == null || !(enabled && gameObject.activeInHierarchy))
            {
                return;
            }
            _playing = true;
            // Pitch is ignored: playing always ends clip.length seconds from now, while in Unity a
            // pitch other than 1 changes how long the clip plays.
            _playEnd = Time.time + clip.length;
        }

        /// <summary>
        /// volumeScale is ignored in this stub.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip == null || !(enabled && gameObject.activeInHierarchy))
            {
                return;
            }
            float end = Time.time + clip.length;
            if (end > _oneShotEnd)
            {
                _oneShotEnd = end;
            }
        }

        private void OnEnable()
        {
            if (playOnAwake)
            {
                Play();
            }
        }

        private void OnDisable()
        {
            _playing = false;
            _oneShotEnd = float.NegativeInfinity;
        }
    }
}
