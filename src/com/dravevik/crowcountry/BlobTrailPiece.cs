/*
 * Animates one trail blob each time it is activated. After an optional random delay, it eases its
 * own local height from zero to yEnd and an optional target's uniform scale from one to scaleEnd
 * over a random duration. It then restores the rest pose and deactivates the parent object so the
 * parent can be activated again.
 */
using UnityEngine;

namespace com.dravevik.crowcountry {
    public class BlobTrailPiece : MonoBehaviour {
        public float waitMin = 1.0f;
        public float waitMax = 2.0f;
        public float timeMin = 2.4f;
        public float timeMax = 3.2f;
        public float yEnd = -0.04f;
        public float scaleEnd = 1.0f;
        public Transform parent;
        public Transform scaleTarget;
        public bool wait;
        public HutongGames.EasingFunction.Ease easeType;

        private float _waitTime;
        private float _time;
        private float _t;
        private bool _doY;
        private bool _doScale;
        private HutongGames.EasingFunction.Function _easing;
        
        /// <summary>
        /// Every activation rolls a fresh duration between timeMin and timeMax and restarts
        /// progress. A yEnd of exactly zero, or a missing scaleTarget, switches that half of the
        /// animation off.
        /// </summary>
        private void OnEnable() {
            _time = Random.Range(timeMin, timeMax);
            _t = 0f;
            transform.localPosition = Vector3.zero;

            _easing = HutongGames.EasingFunction.GetEasingFunction(easeType);
            _doY = yEnd != 0f;
            _doScale = scaleTarget != null;

            // When wait is false the delay is not rolled again; it stays at zero because Update
            // clamps it there.
            if (wait) {
                _waitTime = Random.Range(waitMin, waitMax);
            }
        }

        private void Update() {
            if (_waitTime > 0f) {
                _waitTime -= Time.deltaTime;
                if (_waitTime < 0f) {
                    _waitTime = 0f;
                }

                return;
            }
            
            // Progress is clamped so the eased fraction never passes one; e.g. with _time at 3 s,
            // after 1.5 s the easing receives 0.5.
            _t += Time.deltaTime;
            if (_t > _time) {
                _t = _time;
            }
            
            if (_doY) {
                var yLerp = _easing(0, yEnd, _t/_time);
                transform.localPosition = new Vector3(0f, yLerp, 0); 
            }
            if (_doScale) {
                var sLerp = _easing(1f, scaleEnd, _t / _time);
                scaleTarget.localScale = Vector3.one * sLerp;
            }

            // The end pose is reset in the same frame it is reached, so the next OnEnable starts
            // from zero height and unit scale.
            if (_t >= _time) {
                if (_doY) {
                    transform.localPosition = Vector3.zero;
                }
                if (_doScale) {
                    scaleTarget.localScale = Vector3.one;
                }
                parent.transform.localPosition = Vector3.zero;
                parent.transform.rotation = Quaternion.identity;
                parent.gameObject.SetActive(false);
            }
        }
    }
}
