/*
 * Each time it is enabled, it waits a random time and then plays the source once. It can set a
 * random pitch and volume first.
 */
using UnityEngine;

namespace Code.com.dravevik.general.audio
{
    public class WaitThenPlaySource : MonoBehaviour
    {
        public AudioSource source;

        public float waitMin = 1f;
        public float waitMax = 2f;

        public float pitchMin = 0f;
        public float pitchMax = 0f;

        public float volMin = 0f;
        public float volMax = 0f;

        private float _time;

        private void OnEnable()
        {
            if (source.gameObject != null)
            {
                _time = Random.Range(waitMin, waitMax);
            }
        }

        private void Update()
        {
            if (_time > 0)
            {
                _time -= Time.deltaTime;

                if (_time <= 0)
                {
                    // Setting the timer to exactly 0 ends the countdown, so the source plays only
                    // once per enable.
                    _time = 0;

                    if (source.gameObject != null)
                    {
                        // Both bounds must be nonzero to override, so the default 0..0 keeps the
                        // source's own pitch. A range of 0.9..1.1 picks a pitch within it.
                        if (pitchMin != 0 && pitchMax != 0)
                        {
                            source.pitch = Random.Range(pitchMin, pitchMax);
                        }

                        if (volMin != 0 && volMax != 0)
                        {
                            source.volume = Random.Range(volMin, volMax);
                        }

                        source.Play();
                    }
                }
            }
        }
    }
}
