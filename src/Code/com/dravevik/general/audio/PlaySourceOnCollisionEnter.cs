/*
 * Plays the source on a collision with a random pitch and volume, but only when it is not already
 * playing. Quick repeated hits therefore do not restart the sound.
 */
using UnityEngine;

namespace Code.com.dravevik.general.audio
{
    public class PlaySourceOnCollisionEnter : MonoBehaviour
    {
        public AudioSource source;

        public float pitchMin = 1;
        public float pitchMax = 1;

        public float volMin = 1;
        public float volMax = 1;

        private void OnCollisionEnter(Collision other)
        {
            if (source.isPlaying == false)
            {
                source.pitch = Random.Range(pitchMin, pitchMax);
                source.volume = Random.Range(volMin, volMax);
                source.Play();
            }
        }
    }
}
