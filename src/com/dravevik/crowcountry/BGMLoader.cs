/*
 * Loads the background-music prefab through Addressables and instantiates it under the parent of
 * this object's root once loading completes. The handle and instance are static and shared by
 * every BGMLoader, so calls after a load has started or finished do nothing.
 */
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.SceneManagement;

namespace com.dravevik.crowcountry {
    public class BGMLoader : MonoBehaviour {

        private static GameObject _bgmInstance;
        private static AsyncOperationHandle<GameObject> _loadingBGM;
        
        public void Awake() {
        }

        public void EarlyLoadBGM() {
            if (_bgmInstance == null && !_loadingBGM.IsValid()) {
                _loadingBGM = Addressables.LoadAssetAsync<GameObject>("Assets/Prefabs/0 BGM/BGM Prefab.prefab");
                _loadingBGM.Completed += LoadingBGMOnCompleted;
            }
        }

        private void LoadingBGMOnCompleted(AsyncOperationHandle<GameObject> obj) {
            _bgmInstance = Instantiate(_loadingBGM.Result,transform.root.parent);
        }
    }
    
    
}
