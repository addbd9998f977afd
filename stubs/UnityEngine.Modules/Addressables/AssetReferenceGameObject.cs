// Stand-in for UnityEngine.AddressableAssets' AssetReferenceGameObject (Unity Addressables), written for this project's scripts.
namespace UnityEngine.AddressableAssets
{
    public class AssetReferenceGameObject
    {
        public AssetReferenceGameObject(string guid)
        {
            AssetGUID = guid;
        }

        public string AssetGUID { get; }
    }
}
