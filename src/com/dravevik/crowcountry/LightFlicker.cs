/*
 * Makes a light flicker by swapping two sets of GameObjects on a random timer. Update counts _time
 * down, and at zero it steps a three-phase cycle. The cycle runs from a long wait to a short flash
 * on with a sound, then either a short off-gap before another flash or a return to waiting.
 * OnEnable restarts the cycle in the off state.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.dravevik.crowcountry
{
    public class LightFlicker : MonoBehaviour
    {
        public float pitchMin = 0.8f;
        public float pitchMax = 1.2f;
        public float waitMin = 3f;
        public float waitMax = 6f;
        /// <summary>
        /// Chance, checked after each flash, of another quick flash instead of the long wait. 0.5
        /// gives about half the time, and 0 gives one flash per wait.
        /// </summary>
        public float chanceOfFlicker = 0.5f;
        public float flickerOnMin = 0.01f;
        public float flickerOnMax = 0.1f;
        public float flickerOffMin = 0.01f;
        public float flickerOffMax = 0.1f;
        /// <summary>
        /// Objects shown while the light is off; lightOn holds those shown while it is on. Both
        /// lists must be assigned, but null entries inside them are skipped.
        /// </summary>
        public List<GameObject> lightOff;
        public List<GameObject> lightOn;
        public AudioSource sfx;

        private float _time;
        private FlickerPhase _phase;

        private void OnEnable()
        {
            _phase = FlickerPhase.WAITING;
            _time = UnityEngine.Random.Range(waitMin, waitMax);
            TurnOff();
        }

        private void Update()
        {
            _time -= Time.deltaTime;
            // At most one phase change happens per frame. Any overshoot past zero is dropped
            // because _time is reset before the next interval is drawn. Example: with waitMin 3
            // and waitMax 6, the light stays off for 3 to 6 seconds before its first flash.
            if (_time <= 0)
            {
                _time = 0f;
                switch (_phase)
                {
                    case FlickerPhase.WAITING:
                        TurnOn();
                        PlaySound();
                        _phase = FlickerPhase.FLICKER_ON;
                        _time = UnityEngine.Random.Range(flickerOnMin, flickerOnMax);
                        break;
                    case FlickerPhase.FLICKER_ON:
                        TurnOff();
                        if (UnityEngine.Random.value < chanceOfFlicker)
                        {
                            _phase = FlickerPhase.FLICKER_OFF;
                            _time = UnityEngine.Random.Range(flickerOffMin, flickerOffMax);
                        }
                        else
                        {
                            _phase = FlickerPhase.WAITING;
                            _time = UnityEngine.Random.Range(waitMin, waitMax);
                        }
                        break;
                    case FlickerPhase.FLICKER_OFF:
                        TurnOn();
                        PlaySound();
                        _phase = FlickerPhase.FLICKER_ON;
                        _time = UnityEngine.Random.Range(flickerOnMin, flickerOnMax);
                        break;
                }
            }
        }

        private void TurnOff()
        {
            for (int i = 0; i < lightOff.Count; i++)
            {
                if (lightOff[i] != null) 
                    lightOff[i].SetActive(true);
            }
            for (int i = 0; i < lightOn.Count; i++)
            {
                if (lightOn[i] != null)
                    lightOn[i].SetActive(false);
            }
        }

        private void TurnOn()
        {
            for (int i = 0; i < lightOff.Count; i++)
            {
                if(lightOff[i]!=null) 
                    lightOff[i].SetActive(false);
            }
            for (int i = 0; i < lightOn.Count; i++)
            {
                if (lightOn[i] != null)
                    lightOn[i].SetActive(true);
            }
        }

        private void PlaySound()
        {
            if (sfx != null) 
            {
                // A zero bound leaves the source's current pitch unchanged. Otherwise each flash
                // gets a random pitch, between 0.8 and 1.2 by default.
                if (pitchMin != 0 && pitchMax != 0) 
                {
                    sfx.pitch = UnityEngine.Random.Range(pitchMin, pitchMax);
                }
                sfx.Play();
            }
        }
    }
}
