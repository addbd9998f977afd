/*
 * Loads an addressable prefab by its GUID once per run, however many loader components reference
 * it. Handles are kept in static dictionaries keyed by the GUID. After loading, an extra reference
 * is acquired and stored, which keeps the asset loaded.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.AddressableAssets;
using com.dravevik.general.promises;

namespace com.dravevik.general.utils {
    public class KeepAliveAssetLoader : MonoBehaviour {
        private static Dictionary<string, bool> _instanceExists = new Dictionary<string, bool>();
        private static Dictionary<string, AsyncOperationHandle<GameObject>> _handles = new Dictionary<string, AsyncOperationHandle<GameObject>>();
        private static Dictionary<string, AsyncOperationHandle<GameObject>> _acquired = new Dictionary<string, AsyncOperationHandle<GameObject>>();
    	public AssetReferenceGameObject prefabRef;

        void Awake () {
            KeepAsset(prefabRef.AssetGUID);
        }
        void KeepAsset(string assetPath) {
            // Later loaders for the same GUID return here, so each asset is loaded only once.
            if(_instanceExists.ContainsKey(assetPath)) return;
            _instanceExists[assetPath] = true;
            _handles[assetPath] = Addressables.LoadAssetAsync<GameObject>(assetPath);
            StaticCoroutinableObject.WaitUntilAsPromise(() => {
                // Polled until the load operation reports it is done.
                return _handles[assetPath].IsDone;
            }).ThenDo(o => {
                // Acquire adds a reference to the handle; the returned handle is stored by GUID.
                _acquired[assetPath] = Addressables.ResourceManager.Acquire<GameObject>(_handles[assetPath]);
                Debug.Log("Loaded asset for keeps " + _handles[assetPath].Result.name);
            });
        }
    }
}
