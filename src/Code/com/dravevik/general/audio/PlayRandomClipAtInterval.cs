/*
 * Plays a random clip from a list at random intervals, with random volume and pitch, from one
 * coroutine started in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Code.com.dravevik.general.audio
{
    public class PlayRandomClipAtInterval : MonoBehaviour
    {
        public List<AudioClip> clips;
        public AudioSource source;
        public float minTime = 1f;
        public float maxTime = 10f;
        public float minVolume = .5f;
        public float maxVolume = 1f;
        public float minPitch = .5f;
        public float maxPitch = 1f;

        private float _time;
        private bool _playing = true;

        private void Start()
        {
            StartCoroutine(WaitThenPlay());
        }

        private IEnumerator WaitThenPlay()
        {
            while (_playing)
            {
                _time = Random.Range(minTime, maxTime);

                // Counting down with deltaTime makes the wait follow game time, so it pauses while
                // the time scale is zero.
                while (_time > 0)
                {
                    _time -= Time.deltaTime;
                    yield return null;
                }

                var volume = Random.Range(minVolume, maxVolume);
                var pitch = Random.Range(minPitch, maxPitch);
                // Integer Random.Range excludes the upper bound, so the index runs from 0 to Count
                // - 1.
                var clip = clips[Random.Range(0, clips.Count)];

                // Pitch is set on the source itself, so it also applies to later sounds from that
                // source.
                source.pitch = pitch;
                source.PlayOneShot(clip, volume);
            }
        }
    }
}
