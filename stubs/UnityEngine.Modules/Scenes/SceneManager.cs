// Stand-in for UnityEngine.SceneManagement's SceneManager (Unity scenes), written for this project's scripts: scenes are code registered by the engine's part.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal class SceneData
        {
            public int handle;
            public string name;
            public bool loaded;
            public readonly List<GameObject> roots = new List<GameObject>();
        }

        private const string FirstSceneName = "Main";
        private static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        private static readonly List<SceneData> _scenes = new List<SceneData>();
        private static SceneData _active;
        private static int _nextHandle;

        static SceneManager()
        {
            StandInEngine.Cleared += Reset;
            Reset();
        }

        // stand-in only: loading the scene called name runs build, and the root objects it creates are the scene's.
        public static void RegisterScene(string name, Action build)
        {
            _builders[name] = build;
        }

        public static Scene GetActiveScene()
        {
            return _active == null ? default(Scene) : new Scene(_active.handle);
        }

        public static Scene GetSceneByName(string name)
        {
            SceneData data = _scenes.FirstOrDefault(s => s.name == name);
            return data == null ? default(Scene) : new Scene(data.handle);
        }

        // The scene is listed at once and loaded on a later frame; null for a scene never registered.
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (sceneName == null || !_builders.TryGetValue(sceneName, out Action build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered.");
                return null;
            }
            SceneData data = new SceneData { handle = ++_nextHandle, name = sceneName };
            _scenes.Add(data);
            AsyncOperation operation = new AsyncOperation();
            ModuleFrame.Later(() =>
            {
                if (mode == LoadSceneMode.Single)
                {
                    // The other scenes close first, their objects destroyed at once, as the engine does before loading.
                    foreach (SceneData other in _scenes.ToArray())
                    {
                        if (other != data)
                        {
                            Unload(other, true);
                        }
                    }
                    _active = data;
                }
                // Unity knows each object's scene; here the scene's roots are the parentless
                // objects that exist after build and not before it, and objects made later fall to
                // the active scene.
                HashSet<GameObject> before = new HashSet<GameObject>(StandInEngine.AllGameObjects, ReferenceEqualityComparer.Instance);
                build();
                foreach (GameObject go in StandInEngine.AllGameObjects)
                {
                    if (!before.Contains(go) && go.transform.parent == null)
                    {
                        data.roots.Add(go);
                    }
                }
                data.loaded = true;
                operation.Finish();
            });
            return operation;
        }

        // The scene's root objects (but those kept with DontDestroyOnLoad) are destroyed on a later frame.
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            // Unlike Unity, which refuses to unload the last loaded scene, this unloads it too and
            // then leaves no active scene.
            SceneData data = Find(scene.handle);
            if (data == null)
            {
                return null;
            }
            AsyncOperation operation = new AsyncOperation();
            ModuleFrame.Later(() =>
            {
                Unload(data);
                operation.Finish();
            });
            return operation;
        }

        internal static SceneData Find(int handle)
        {
            return handle == 0 ? null : _scenes.FirstOrDefault(s => s.handle == handle);
        }

        internal static GameObject[] Roots(int handle)
        {
            SceneData data = Find(handle);
            if (data == null)
            {
                return new GameObject[0];
            }
            if (data != _active)
            {
                return data.roots.Where(IsRootOfScene).ToArray();
            }
            // The active scene also holds every root object no scene built.
            HashSet<GameObject> others = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
            foreach (SceneData s in _scenes)
            {
                if (s != data)
                {
                    others.UnionWith(s.roots);
                }
            }
            return StandInEngine.AllGameObjects.Where(go => !others.Contains(go) && IsRootOfScene(go)).ToArray();
        }

        private static bool IsRootOfScene(GameObject go)
        {
            return go != null && go.transform.parent == null && !go.isDontDestroyOnLoad;
        }

        private static void Unload(SceneData data, bool now = false)
        {
            if (!_scenes.Contains(data))
            {
                return;
            }
            foreach (GameObject go in Roots(data.handle))
            {
                if (now)
                {
                    StandInEngine.DestroyNow(go);
                }
                else
                {
                    Object.Destroy(go);
                }
            }
            data.loaded = false;
            _scenes.Remove(data);
            if (_active == data)
            {
                _active = _scenes.FirstOrDefault(s => s.loaded) ?? _scenes.FirstOrDefault();
            }
        }

        private static void Reset()
        {
            _builders.Clear();
            _scenes.Clear();
            _nextHandle = 0;
            // Reset leaves one loaded, active scene named Main with handle 1 and no builder, so it
            // can't be loaded by name; Cleared also drops every registered builder.
            _active = new SceneData { handle = ++_nextHandle, name = FirstSceneName, loaded = true };
            _scenes.Add(_active);
        }
    }
}
