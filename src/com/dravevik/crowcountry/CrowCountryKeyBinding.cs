/*
 * Holds up to three alternative keys for one action and reports down, up or held when any of them
 * is, through Unity's legacy Input class. KeyCode.None marks an empty slot.
 */
using Rewired;
using UnityEngine;
using HutongGames.PlayMaker;

namespace com.dravevik.crowcountry {
    public struct CrowCountryKeyBinding {
        public KeyCode key1, key2, key3;
        
        /// <summary>
        /// These flags are set only by the constructor. Assigning key1 to key3 afterwards, or using
        /// default(CrowCountryKeyBinding), leaves every slot disabled and every query false.
        /// </summary>
        private bool _hasKey1, _hasKey2, _hasKey3;

        public CrowCountryKeyBinding(KeyCode key1 = KeyCode.None, KeyCode key2 = KeyCode.None, KeyCode key3 = KeyCode.None) {
            this.key1 = key1;
            this.key2 = key2;
            this.key3 = key3;

            _hasKey1 = key1 != KeyCode.None;
            _hasKey2 = key2 != KeyCode.None;
            _hasKey3 = key3 != KeyCode.None;
        }

        public bool GetKeyDown() {
            // A later key is queried only while no earlier key has matched, so the result is the
            // OR of the three and the same pattern repeats in GetKeyUp and GetKey.
            var hasInput = false;
            if (_hasKey1 && Input.GetKeyDown(key1)) {
                hasInput = true;
            }
            if (!hasInput && _hasKey2 && Input.GetKeyDown(key2)) {
                hasInput = true;
            }
            if (!hasInput && _hasKey3 && Input.GetKeyDown(key3)) {
                hasInput = true;
            }

            return hasInput;
        }
        
        public bool GetKeyUp() {
            var hasInput = false;
            if (_hasKey1 && Input.GetKeyUp(key1)) {
                hasInput = true;
            }
            if (!hasInput && _hasKey2 && Input.GetKeyUp(key2)) {
                hasInput = true;
            }
            if (!hasInput && _hasKey3 && Input.GetKeyUp(key3)) {
                hasInput = true;
            }

            return hasInput;
        }
        
        public bool GetKey() {
            var hasInput = false;
            if (_hasKey1 && Input.GetKey(key1)) {
                hasInput = true;
            }
            if (!hasInput && _hasKey2 && Input.GetKey(key2)) {
                hasInput = true;
            }
            if (!hasInput && _hasKey3 && Input.GetKey(key3)) {
                hasInput = true;
            }

            return hasInput;
        }
    }
}
