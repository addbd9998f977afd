// Stand-in for UnityEngine.ResourceManagement's ResourceManager (Unity Addressables), written for this project's scripts.
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.ResourceManagement
{
    public class ResourceManager
    {
        // Holds the load once more: it stays until released once more.
        public AsyncOperationHandle<TObject> Acquire<TObject>(AsyncOperationHandle<TObject> handle)
        {
            if (handle.IsValid())
            {
                handle.operation.ReferenceCount++;
            }
            return handle;
        }
    }
}
