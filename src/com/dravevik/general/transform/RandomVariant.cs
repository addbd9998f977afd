/*
 * Activates one randomly chosen object from a list and deactivates all the others; null entries
 * are skipped, so a null pick leaves all off, and an empty list does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.dravevik.general.transform {
    public class RandomVariant : AbstractRandomElement {
        public List<GameObject> variants;

        public override void DoRandom() {
            int i = Random.Range(0, this.variants.Count);
            // Deactivating everything first leaves at most one object active.
            for (int j = 0; j < this.variants.Count; j++) {
                if (this.variants[j] != null) {
                    this.variants[j].SetActive(false);
                }
            }
            for (int j = 0; j < this.variants.Count; j++) {
                if (j == i) {
                    if (this.variants[j] != null) {
                        this.variants[j].SetActive(true);
                    }
                }
            }
        }
    }
}
