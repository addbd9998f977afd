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

        public bool isLoaded
        {
            get { return SceneManager.Find(handle)?.loaded ?? false; }
        }

        public GameObject[] GetRootGameObjects()
        {
            return SceneManager.Roots(handle);
        }
    }
}
