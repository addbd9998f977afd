/*
 * Keeps the first object of each name alive across scene loads. That object moves to the scene
 * root, is marked DontDestroyOnLoad and activates its contents. A later object with the same name
 * deactivates itself instead. The static name registry lasts for the whole run, and nothing
 * removes entries from it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.AddressableAssets;
using com.dravevik.general.promises;

namespace com.dravevik.general.utils {
    public class KeepAlive : MonoBehaviour {
    	public List<GameObject> contents;
        private static Dictionary<string, bool> _instanceExists = new Dictionary<string, bool>();
        private static bool _loadedMusic = false;
        static AsyncOperationHandle<GameObject> _loadingMusic;

    	void Awake () {
            string name = gameObject.name;
            // Duplicates are deactivated, not destroyed.
            if(_instanceExists.ContainsKey(name)) {
                ShutThisDown();
                return;
            }
            _instanceExists[name] = true;
            KeepThisAlive();
    	}
        void LoadMusic() {
            Debug.Log("Loading music");
            // Starts an async Addressables load into a static handle, then polls IsDone until it
            // finishes and logs the name of the loaded prefab.
            _loadingMusic = Addressables.LoadAssetAsync<GameObject>("Assets/Prefabs/0 BGM/BGM Prefab.prefab");
            StaticCoroutinableObject.WaitUntilAsPromise(() => {
                return _loadingMusic.IsDone;
            }).ThenDo(o => {
                Debug.Log("Loaded BGM for keeps " + _loadingMusic.Result.name);
            });
        }
        void KeepThisAlive() {
            // The root of the hierarchy has no parent, so this detaches the object to the scene
            // root, where DontDestroyOnLoad takes effect.
            gameObject.transform.SetParent(transform.root.parent);
            DontDestroyOnLoad(gameObject);
            for(int i = 0; i < contents.Count; i++) {
                contents[i].SetActive(true);
            }
        }
        void ShutThisDown() {
            gameObject.SetActive(false);
        }
    }
}
