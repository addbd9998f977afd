// Stand-in for UnityEngine.AddressableAssets' Addressables (Unity Addressables), written for this project's scripts: assets are registered by key, not built.
using System.Collections.Generic;
using UnityEngine.ResourceManagement;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        private static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();
        private static readonly Dictionary<string, AddressableOperation> _loads = new Dictionary<string, AddressableOperation>();
        private static readonly ResourceManager _resourceManager = new ResourceManager();

        static Addressables()
        {
            StandInEngine.Cleared += () =>
            {
                _assets.Clear();
                _loads.Clear();
            };
        }

        public static ResourceManager ResourceManager
        {
            get { return _resourceManager; }
        }

        // Finishes on a later frame (or at WaitForCompletion); an unknown key finishes with no result.
        // Loading a key that is still held shares its load.
        public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(object key)
        {
            string k = key is AssetReferenceGameObject reference ? reference.AssetGUID : key?.ToString() ?? "";
            if (_loads.TryGetValue(k, out AddressableOperation load) && load.ReferenceCount > 0)
            {
                load.ReferenceCount++;
            }
            else
            {
                _assets.TryGetValue(k, out Object asset);
                load = new AddressableOperation(asset);
                _loads[k] = load;
            }
            return new AsyncOperationHandle<TObject>(load);
        }

        // stand-in only: the asset that loading key gives.
        public static void Register(string key, Object asset)
        {
            _assets[key] = asset;
        }

        // stand-in only: how many times the load of key is held (loads + acquires).
        public static int ReferenceCount(string key)
        {
            return _loads.TryGetValue(key, out AddressableOperation load) ? load.ReferenceCount : 0;
        }
    }
}
