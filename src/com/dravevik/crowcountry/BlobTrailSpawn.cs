/*
 * Leaves pooled trail pieces behind a moving object. At random intervals it checks whether the
 * object has moved at least spawnMoveThreshold since the last spawn point. If so, it nudges the
 * wiggle transform sideways and activates the oldest pooled object.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

namespace com.dravevik.crowcountry {
    public class BlobTrailSpawn : MonoBehaviour {
        public float timeMin = 0.01f;
        public float timeMax = 0.1f;

        public float spawnMoveThreshold = 0.05f;
        public float wiggleSize = 0.1f;
        public Transform wiggle;
        public List<GameObject> pool;

        private float _t;
        private float _wait;
        private Vector3 _lastSpawnPoint;
        
        public void OnEnable() {
            _wait = Random.Range(timeMin, timeMax);
            _t = 0f;
            var globalsParent = PlayMakerGlobals.Instance.Variables.FindFsmGameObject("Level Parent");
            _lastSpawnPoint = this.transform.position;
        }

        public void Update() {
            _t += Time.deltaTime;
            if (_t >= _wait) {
                // Subtracting the interval keeps the leftover time for the next one, though at
                // most one spawn happens per frame.
                _t -= _wait;
                _wait = Random.Range(timeMin, timeMax);
                

                var pos = this.transform.position;
                // Only spawns once the object has moved far enough from the last spawn.
                if (Vector3.Distance(pos, _lastSpawnPoint) >= spawnMoveThreshold) {
                    _lastSpawnPoint = pos;
                    Spawn();
                }
            }
        }

        private void Spawn() {
            // The pool works as a queue: the front entry is used only if it is inactive, then
            // moved to the back. If it is still active nothing appears, but _lastSpawnPoint has
            // already moved. An empty pool makes pool[0] throw.
            if (!pool[0].activeSelf) {
                var obj = pool[0];
                pool.RemoveAt(0);
                pool.Add(obj);
            
                wiggle.transform.localPosition = new Vector3(Random.Range(-wiggleSize, wiggleSize), 0, 0);
                obj.SetActive(true);
            }
        }
    }
}
