/*
 * Collects every object under this one, inactive ones included, whose MeshRenderer has a negative
 * world-scale product. That means an odd number of axes are negative, so the object is mirrored.
 * Zero scales give a product of 0 and are not collected.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.dravevik.general.transform {
    public class FindOddNegativeScaling : MonoBehaviour {
    	public List<GameObject> gameObjects;

        public void FindAll() {
            gameObjects = new List<GameObject>();
            foreach(MeshRenderer rr in GetComponentsInChildren<MeshRenderer>(true)) {
                Vector3 scale = rr.transform.lossyScale;
                if(scale.x * scale.y * scale.z < 0) {
                    gameObjects.Add(rr.gameObject);
                }
            }
        }
    }
}
