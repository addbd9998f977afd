/*
 * Shows one of two object lists and hides the other, as isA says. OnValidate applies the flag
 * whenever it is edited in the inspector, and Flip toggles the flag and applies it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.dravevik.general.utils {
    public class TestFlipper : MonoBehaviour {
        public bool isA = true;
        public List<GameObject> setA, setB;

        /// <summary>
        /// Both lists must be assigned. An object in both lists ends up in setB's state, because
        /// setB is written last.
        /// </summary>
        void OnValidate() {
            for(int i = 0; i < setA.Count; i++) {
                setA[i].SetActive(isA);
            }
            for(int i = 0; i < setB.Count; i++) {
                setB[i].SetActive(!isA);
            }
        }
        /// <summary>
        /// Same result as toggling isA and calling OnValidate.
        /// </summary>
        void Flip() {
            if(isA) {
                isA = false;
                for(int i = 0; i < setA.Count; i++) {
                    setA[i].SetActive(false);
                }
                for(int i = 0; i < setB.Count; i++) {
                    setB[i].SetActive(true);
                }
            } else {
                isA = true;
                for(int i = 0; i < setA.Count; i++) {
                    setA[i].SetActive(true);
                }
                for(int i = 0; i < setB.Count; i++) {
                    setB[i].SetActive(false);
                }
            }
        }
    }
}
