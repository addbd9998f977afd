/*
 * Loads one character-and-camera prefab through Addressables, creates it once and keeps it across
 * scene loads. Every scene's loader reuses the same instance through static fields. An early
 * loader only starts the asynchronous load two seconds after Awake. A normal loader waits for the
 * asset, creates the instance if needed and activates it. When a loader is destroyed, a kept-alive
 * instance is reset for the next scene instead of being dropped.
 */
using com.dravevik.general.performance;
using com.dravevik.general.promises;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Serialization;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using com.dravevik.general.utils;
using com.dravevik.playmaker;

namespace Code.com.dravevik.crowcountry
{
    public class MaraLoader : MonoBehaviour
    {
        public bool loadMara = true;
        public AudioMixer mixer;

        /// <summary>
        /// These are static so the instance and its load handle outlive this component when its
        /// scene unloads.
        /// </summary>
        private static CharacterAndCamera _maraInstance;
        private static AsyncOperationHandle<GameObject> _loadingMara;
        private static AudioMixer _mixer;

        public void Awake()
        {
            if (mixer != null)
            {
                // A loader without a mixer keeps the mixer stored by an earlier loader.
                _mixer = mixer;
            }

            if (earlyLoader)
            {
                // Returning here means an early loader never creates or activates the instance
                // itself.
                StaticCoroutinableObject.WaitForSecondsAsPromise(2f).ThenDo(_ => EarlyLoadMara());
                return;
            }

            if (loadMara)
            {
                SwitchPerformance.StartPerformanceMode(PerformanceMode.WAITING);
                if (_maraInstance == null)
                {
                    InstantiateMara();
                }
                _maraInstance.Activate();
            }
        }

        public bool earlyLoader;

        public static void DeactivateMara()
        {
            if (_maraInstance != null && _keepAlive)
            {
                _maraInstance.Deactivate();
            }
        }

        void OnDestroy()
        {
            if (_maraInstance != null)
            {
                if (_keepAlive)
                {
                    SwitchPerformance.StartPerformanceMode(PerformanceMode.WAITING);
                    // Reset hides the instance, clears tweens and runs its resetters, so the next
                    // scene's loader finds it ready to activate.
                    _maraInstance.Reset();
                }
                else
                {
                    _maraInstance = null;
                }
            }
        }

        public static void EarlyLoadMara()
        {
            // Checking the handle makes repeated calls share one load instead of starting several.
            if (_maraInstance == null && _loadingMara.IsValid() == false)
            {
                _loadingMara = Addressables.LoadAssetAsync<GameObject>("CharacterCameraPrefab");
            }
        }

        private void InstantiateMara()
        {
            if (_loadingMara.IsValid() == false)
            {
                _loadingMara = Addressables.LoadAssetAsync<GameObject>("CharacterCameraPrefab");
            }

            GameObject asset;

            if (_loadingMara.IsDone == false)
            {
                // Blocks the main thread until the load finishes when it is still running.
                asset = _loadingMara.WaitForCompletion();
            }
            else
            {
                asset = _loadingMara.Result;
            }
            GameObject mara = Instantiate(asset, transform.root.parent);
            mara.SetActive(false);
            if (_mixer != null)
            {
                var sources = mara.GetComponentsInChildren<AudioSource>(true);
                for (int i = 0; i < sources.Length; i++)
                {
                    var mixerGroup = sources[i].outputAudioMixerGroup;
                    if (mixerGroup != null)
                    {
                        string name = mixerGroup.name;
                        // Takes the first mixer group matching the prefab group's name, so a
                        // source on a group named Music moves to this mixer's Music group.
                        var newMG = _mixer.FindMatchingGroups(name)[0];
                        sources[i].outputAudioMixerGroup = newMG;
                    }
                }
            }
            if (_keepAlive)
            {
                DontDestroyOnLoad(mara);
            }

            _maraInstance = mara.GetComponent<CharacterAndCamera>();
        }

        private static bool _keepAlive = true;

        public static void SetPosition(Transform startPoint, float rotationCharacter, float rotationCamera)
        {
            _maraInstance.SetPosition(startPoint, rotationCharacter, rotationCamera);
        }
    }
}
