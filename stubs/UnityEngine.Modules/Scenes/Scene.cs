// Stand-in for UnityEngine.SceneManagement's Scene and LoadSceneMode (Unity scenes), written for this project's scripts.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    // A value naming one scene of the SceneManager; it reads the scene's current state.
    public struct Scene
    {
        internal Scene(int handle)
        {
            this.handle = handle;
        }

        public int handle { get; }

        public string name
        {
            get { return SceneManager.Find(handle)?.name; }
        }

        public bool isLoaded
        {
            get { return SceneManager.Find(handle)?.loaded ?? false; }
        }

        public bool IsValid()
        {
            return SceneManager.Find(handle) != null;
        }

        public GameObject[] GetRootGameObjects()
        {
            return SceneManager.Roots(handle);
        }
    }
}
