// Stand-in for UnityEngine's AssetBundle, AssetBundleCreateRequest and AssetBundleRequest (Unity assets), written for this project's scripts: a bundle is a folder on disk.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    // Each file in the folder is an asset, loaded as a TextAsset named after the file.
    public class AssetBundle : Object
    {
        private static readonly List<string> _loadedFolders = new List<string>();
        private readonly string _folder;
        private readonly Dictionary<string, TextAsset> _assets = new Dictionary<string, TextAsset>(StringComparer.OrdinalIgnoreCase);
        private bool _unloaded;

        static AssetBundle()
        {
            StandInEngine.Cleared += () => _loadedFolders.Clear();
        }

        private AssetBundle(string folder)
        {
            _folder = folder;
            name = Path.GetFileName(folder);
        }

        // Finishes on a later frame, with no bundle if the folder is missing or already loaded.
        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            AssetBundleCreateRequest request = new AssetBundleCreateRequest();
            ModuleFrame.Later(() =>
            {
                string folder = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar);
                if (!Directory.Exists(folder))
                {
                    Debug.LogError("Unable to open archive file: " + path);
                }
                else if (_loadedFolders.Contains(folder))
                {
                    Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                }
                else
                {
                    _loadedFolders.Add(folder);
                    request.assetBundle = new AssetBundle(folder);
                }
                request.Finish();
            });
            return request;
        }

        // name is the file's path in the folder or its file name, with or without the extension.
        public AssetBundleRequest LoadAssetAsync(string name)
        {
            AssetBundleRequest request = new AssetBundleRequest();
            ModuleFrame.Later(() =>
            {
                request.asset = Load(name);
                request.Finish();
            });
            return request;
        }

        // With unloadAllLoadedObjects the assets already loaded from it are destroyed too.
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (_unloaded)
            {
                return;
            }
            _unloaded = true;
            _loadedFolders.Remove(_folder);
            if (unloadAllLoadedObjects)
            {
                foreach (TextAsset asset in _assets.Values)
                {
                    Destroy(asset);
                }
            }
            _assets.Clear();
        }

        private TextAsset Load(string assetName)
        {
            if (_unloaded || string.IsNullOrEmpty(assetName) || !Directory.Exists(_folder))
            {
                return null;
            }
            string wanted = assetName.Replace('\\', '/');
            foreach (string file in Directory.EnumerateFiles(_folder, "*", SearchOption.AllDirectories))
            {
                string relative = Path.GetRelativePath(_folder, file).Replace('\\', '/');
                string bare = Path.ChangeExtension(relative, null);
                string fileName = Path.GetFileName(file);
                if (Same(relative, wanted) || Same(bare, wanted) || Same(fileName, wanted) || Same(Path.GetFileNameWithoutExtension(file), wanted))
                {
                    if (!_assets.TryGetValue(relative, out TextAsset asset) || asset == null)
                    {
                        asset = new TextAsset(File.ReadAllBytes(file));
                        asset.name = Path.GetFileNameWithoutExtension(file);
                        _assets[relative] = asset;
                    }
                    return asset;
                }
            }
            return null;
        }

        private static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
