/*
 * Keeps a static performance-boost flag on for a number of frames. The first call starts a
 * coroutine that counts the frames down and then clears the flag. A call during a boost only
 * raises the remaining count, never lowers it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.dravevik.general.promises;

namespace com.dravevik.general.utils {
    public static class SwitchPerformance {
        public static int _frameCountdown = 0;
        public static bool _isInBoost = false;
        
        public static void StartPerformanceMode(int frames = 2) {
            if(!_isInBoost) {
                _frameCountdown = frames;
                promises.StaticCoroutinableObject.StartACoroutine(CountdownCo());
            } else if(frames > _frameCountdown) _frameCountdown = frames;
        }

        static IEnumerator CountdownCo() {
            _isInBoost = true;
            while(_frameCountdown > 0) {
                yield return null;
                // The count drops after each yielded frame. For example, 2 frames keep the flag on
                // across two frame boundaries.
                _frameCountdown--;
            }
            _isInBoost = false;
        }
    }
}
