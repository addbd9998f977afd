/*
 * Plays the source once in Awake with a random pitch and volume. It then deactivates the target
 * object on the first frame the source is no longer playing.
 */
using UnityEngine;

namespace Code.com.dravevik.general.audio
{
    public class PlaySourceThenDeactivate : MonoBehaviour
    {
        public AudioSource source;
        public GameObject deactivateTarget;

        public float pitchMin = 1;
        public float pitchMax = 1;

        public float volMin = 1;
        public float volMax = 1;

        private void Awake()
        {
            if (source.gameObject != null)
            {
                source.pitch = Random.Range(pitchMin, pitchMax);
                source.volume = Random.Range(volMin, volMax);
                source.Play();
            }
        }

        private void Update()
        {
            if (source.gameObject != null)
            {
                if (!source.isPlaying)
                {
                    // If the target is this object or one of its parents, Update stops running
                    // after this call.
                    deactivateTarget.SetActive(false);
                }
            }
        }
    }
}
