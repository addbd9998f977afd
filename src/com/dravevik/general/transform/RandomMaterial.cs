/*
 * Assigns one randomly chosen material to a single renderer or to every renderer in a list, either
 * as the whole shared material or into one slot of the shared materials array. Missing materials,
 * missing targets or a null pick leave everything unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.dravevik.general.transform {
    public class RandomMaterial : AbstractRandomElement {
        public Renderer target;

        public List<Renderer> targets;

        public List<Material> materials;

        public int materialIndex = 0;

        public bool singleTarget = true;

        private void OnValidate() {
            if (this.target == null) {
                this.target = this.GetComponent<Renderer>();
            }
        }

        public override void DoRandom() {
            if (this.materials == null || this.materials.Count == 0) {
                return;
            }
            if (this.singleTarget) {
                if (this.target == null) {
                    return;
                }
            } else if (this.targets == null || this.targets.Count == 0){
                return;
            }
            // Integer Random.Range excludes its maximum, so with three materials the index is 0, 1
            // or 2; one pick is shared by all targets.
            int i = Random.Range(0, this.materials.Count);
            Material m = this.materials[i];
            if (m == null) {
                return;
            }
            // A slot of 0 or less replaces sharedMaterial directly; higher slots edit the array.
            if (this.materialIndex <= 0) {
                if (this.singleTarget) {
                    this.target.sharedMaterial = m;
                } else {
                    for (int j = 0; j < this.targets.Count; j++) {
                        Renderer r = this.targets[j];
                        if (r != null) {
                            r.sharedMaterial = m;
                        }
                    }
                }
            } else {
                if (singleTarget) {
                    if (this.materialIndex < this.target.sharedMaterials.Length) {
                        // sharedMaterials returns a copy in Unity, so the edited array has to be
                        // assigned back; a slot beyond the array is skipped. Example: slot 2 on a
                        // renderer with two materials changes nothing.
                        Material[] mats = this.target.sharedMaterials;
                        if (mats != null) {
                            mats[this.materialIndex] = m;
                            this.target.sharedMaterials = mats;
                        }
                    }
                } else {
                    for (int j = 0; j < this.targets.Count; j++) {
                        Renderer r = this.targets[j];
                        if (r != null) {
                            Material[] mats = r.sharedMaterials;
                            if (mats != null) {
                                if (this.materialIndex < mats.Length) {
                                    mats[this.materialIndex] = m;
                                    r.sharedMaterials = mats;
                                }
                            }
                        }
                    }
                    
                }
            }
        }
    }
}
