/*
 * Turns every listed object off, then turns on the first n in list order, with n drawn from numMin
 * to numMax inclusive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.dravevik.general.transform {
    public class RandomNumberEnabled : AbstractRandomElement {
        public List<GameObject> gameObjects;

        public int numMin = 0;
        public int numMax = 1;

        public override void DoRandom() {
            for (int i = 0; i < this.gameObjects.Count; i += 1) {
                this.gameObjects[i].SetActive(false);
            }
            // The +1 makes numMax reachable; numMax must not exceed the list length.
            int num = UnityEngine.Random.Range(this.numMin, this.numMax + 1);
            for (int i = 0; i < num; i += 1) {
                this.gameObjects[i].SetActive(true);
            }
        }
    }
}
