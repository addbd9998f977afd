/*
 * Loads AssetBundles, additive scenes, assets from a bundle and Resources asynchronously,
 * returning promises that resolve to a LoadedCollection. LoadingManager owns one static loader per
 * kind; each loader runs a coroutine, wraps the result in a LoadedThing, and caches it by path
 * only when the caller passes keepLoaded. A cached thing is shared: loading its path again raises
 * sharedUsages instead of loading anew, and unloading lowers the count, releasing the thing only
 * at zero. LoadAll waits for bundles before scenes and assets, which then receive the first loaded
 * bundle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.dravevik.general.promises;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace com.dravevik.general.loading {

	#region loaded_things

	/// <summary>
	/// Base record for everything a loader hands out; path is the cache key and sharedUsages the
	/// reference count, starting at 1 for the first holder.
	/// </summary>
	public class LoadedThing {
		public string path;
		public int sharedUsages = 1;
	}
	public class LoadedBundle : LoadedThing {
		public AssetBundle bundle;
	}
	public class LoadedScene : LoadedThing {
		public UnityEngine.SceneManagement.Scene scene;
		/// <summary>
		/// Only the first root object of the scene counts as its root, so Show and Hide leave any
		/// further root objects as they are.
		/// </summary>
		public GameObject root {
			get { return scene.GetRootGameObjects()[0]; }
		}

		public void Show() {
			root.SetActive(true);
		}

		public void Hide() {
			root.SetActive(false);
		}
	}
	public class LoadedAsset : LoadedThing {
		public string bundlePath;
		public UnityEngine.Object asset;
	}
	public class LoadedResource : LoadedThing {
		public UnityEngine.Object resource;
	}

	/// <summary>
	/// Result of one load call; a Load method for a single kind leaves the other arrays null, and
	/// an array is also null when nothing of that kind was requested.
	/// </summary>
	public class LoadedCollection {
		public LoadedBundle[] bundles;
		public LoadedScene[] scenes;
		public LoadedAsset[] assets;
		public LoadedResource[] resources;

	}
	#endregion loaded_things
	#region thing_managers

	/// <summary>
	/// Shared caching and reference counting for one kind of LoadedThing; subclasses supply the
	/// real loading and may hook unloading.
	/// </summary>
	abstract class ThingLoader<T> where T : LoadedThing {
		/// <summary>
		/// things holds the cached entries and lookup maps each path to its index in things, so
		/// lookup must be rebuilt whenever things changes.
		/// </summary>
		public List<T> things = new List<T>();
		public Dictionary<string, int> lookup = new Dictionary<string, int>();

		public T GetThing(string path) {
			if (things == null || things.Count == 0 || !lookup.ContainsKey(path)) {
				return null;
			}
			return things[lookup[path]];
		}

		/// <summary>
		/// Rebuilding from scratch keeps indices right after a removal shifts later entries down;
		/// null entries are skipped, and with duplicate paths the later index wins.
		/// </summary>
		void RefreshLookup() {
			lookup.Clear();
			for (int i = 0; i < things.Count; i++) {
				if (things[i] != null) {
					lookup[things[i].path] = i;
				}
			}
		}

		/// <summary>
		/// Casts each loaded object back to T and, only with keepLoaded, adds those not yet cached
		/// so later loads of the same path share them. Without keepLoaded, uncached things are
		/// returned but never cached, so the next load of that path loads it again. A null input
		/// gives null.
		/// </summary>
		public T[] AddThings(IEnumerable<object> newThings, bool keepLoaded = false) {
			T[] realThings = newThings == null ? null : Array.ConvertAll(newThings.ToArray(), (item) => (T)item);
			if (realThings != null && keepLoaded) {
				for (int i = 0; i < realThings.Length; i++) {
					if (!things.Contains(realThings[i])) {
						things.Add(realThings[i]);
					}
				}
				RefreshLookup();
			}
			return realThings;
		}

		/// <summary>
		/// Starts every load at once and combines them with Promise.All; a null or empty list
		/// resolves straight away with null rather than an empty sequence.
		/// </summary>
		public IPromise<IEnumerable<object>> LoadThings(string[] thingsToLoad, AssetBundle fromBundle = null) {
			if (thingsToLoad == null || thingsToLoad.Length == 0) {
				return Promise<IEnumerable<object>>.Resolved(null);
			}
			List<IPromise<object>> promises = new List<IPromise<object>>(thingsToLoad.Length);

			for (int i = 0, c = thingsToLoad.Length; i < c; i++) {
				promises.Add(LoadThing(thingsToLoad[i], fromBundle));
			}

			return Promise<object>.All(promises);
		}

		/// <summary>
		/// An empty path resolves with null; a cached path counts one more user and resolves at
		/// once with the shared entry, skipping the loading code.
		/// </summary>
		IPromise<object> LoadThing(string path, AssetBundle fromBundle = null) {
			if (string.IsNullOrEmpty(path)) {
				return Promise<object>.Resolved(null);
			}
			Promise<object> thingPromise = new Promise<object>();
			T thing = GetThing(path);
			if (thing != null) {
				thing.sharedUsages++;
				thingPromise.Resolve(thing);
				return thingPromise;
			}

			ActuallyLoadThing(path, thingPromise, fromBundle);

			return thingPromise;
		}

		protected abstract void ActuallyLoadThing(string path, Promise<object> promise, AssetBundle fromBundle = null);

		/// <summary>
		/// Each non-null entry loses one user; at zero it is released through ActuallyUnloadThing
		/// and dropped from the cache, otherwise DontUnloadThing runs. A never-cached entry starts
		/// at 1, so one Unload releases it and the removal finds nothing.
		/// </summary>
		public void Unload(T[] thingList) {
			if (thingList != null) {
				for (int i = 0; i < thingList.Length; i++) {
					if (thingList[i] != null) {
						thingList[i].sharedUsages--;
						if (thingList[i].sharedUsages == 0) {
							ActuallyUnloadThing(thingList[i]);
							things.Remove(thingList[i]);
							RefreshLookup();
						} else {
							DontUnloadThing(thingList[i]);
						}
					}
				}
			}
		}

		protected virtual void ActuallyUnloadThing(T thing) {

		}

		protected virtual void DontUnloadThing(T thing) {

		}
	}

	class BundleLoader : ThingLoader<LoadedBundle> {
		protected override void ActuallyLoadThing(string path, Promise<object> promise, AssetBundle fromBundle = null) {
			StaticCoroutinableObject.StartACoroutine(LoadBundleCoroutine(path, (AssetBundle o) => {
				promise.Resolve(new LoadedBundle { bundle = o, path = path });
			}));
		}

		protected override void ActuallyUnloadThing(LoadedBundle thing) {
			UnityEngine.Debug.Log("Unloaded AssetBundle " + thing.path);
			// Passing true also destroys objects already loaded from the bundle. A bundle that
			// failed to load has nothing to unload.
			if (thing.bundle) {
				thing.bundle.Unload(true);
			}
		}

		IEnumerator LoadBundleCoroutine(string path, System.Action<AssetBundle> onComplete) {
			// path is relative, so "ui/menu" on Android becomes the streaming assets folder plus
			// "/AssetBundles/Android/ui/menu".
			string bundlePath = LoadingManager.GetCurrentAssetBundlePath() + "/" + path;
			AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(bundlePath);
			yield return request;
			UnityEngine.Debug.Log("Loaded AssetBundle " + path);
			// On failure the promise for that bundle resolves with no bundle, as a missing asset
			// resolves with no asset.
			if (!request.assetBundle) {
				UnityEngine.Debug.Log("Failed to load asset bundle " + path);
				onComplete(null);
			} else {
				onComplete(request.assetBundle);
			}
		}
	}

	/// <summary>
	/// Loads scenes additively by name and keeps them hidden until Show is called; fromBundle is
	/// ignored.
	/// </summary>
	class SceneLoader : ThingLoader<LoadedScene> {
		protected override void ActuallyLoadThing(string path, Promise<object> promise, AssetBundle fromBundle = null) {
			StaticCoroutinableObject.StartACoroutine(LoadSceneCoroutine(path, (UnityEngine.SceneManagement.Scene o) => {
				promise.Resolve(new LoadedScene { scene = o, path = path});
			}));
		}

		protected override void ActuallyUnloadThing(LoadedScene thing) {
			// The returned operation is not awaited, so the scene may still be present when the
			// unload promise resolves.
			UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(thing.scene);
		}

		protected override void DontUnloadThing(LoadedScene thing) {
			// While other users remain, releasing one hides the scene's root rather than unloading
			// it.
			thing.Hide();
		}

		public IEnumerator LoadSceneCoroutine(string scene, System.Action<UnityEngine.SceneManagement.Scene> onComplete) {
			// Only the last path segment is used as the scene name, so "levels/forest" loads the
			// scene named "forest".
			string sceneName = scene.Split('/').Last();
			yield return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
			UnityEngine.SceneManagement.Scene sceneInQuestion = UnityEngine.SceneManagement.SceneManager.GetSceneByName(sceneName);
			// Polls once per frame until Unity reports the scene loaded, then deactivates every
			// root object so it stays invisible until Show.
			while (!sceneInQuestion.isLoaded) {
				yield return new WaitForEndOfFrame();
			}
			sceneInQuestion.GetRootGameObjects().Each((o) => o.SetActive(false));
			onComplete(sceneInQuestion);
		}
	}

	/// <summary>
	/// Loads a named asset out of the bundle passed in; a missing bundle or asset still resolves
	/// with a LoadedAsset whose asset is null.
	/// </summary>
	class AssetLoader : ThingLoader<LoadedAsset> {
		protected override void ActuallyLoadThing(string path, Promise<object> promise, AssetBundle fromBundle = null) {
				StaticCoroutinableObject.StartACoroutine(LoadAssetCoroutine(path, fromBundle, (o) => {
					promise.Resolve(new LoadedAsset { asset = o as UnityEngine.Object, path = path });
				}));
		}

		protected override void ActuallyUnloadThing(LoadedAsset thing) {
			thing.asset = null;
		}

		IEnumerator LoadAssetCoroutine(string path, AssetBundle bundle, System.Action<object> onComplete) {
			// Without a bundle there is nothing to load from, so the asset resolves as null.
			if (bundle == null) {
				UnityEngine.Debug.LogError("No asset bundle to load from: " + path);
				onComplete(null);
				yield break;
			}
			AssetBundleRequest asyncop = bundle.LoadAssetAsync(path);
			yield return asyncop;
			if (asyncop.asset == null) {
				UnityEngine.Debug.LogError("No asset found at: " + path);
			}
			onComplete(asyncop.asset);
		}
	}

	/// <summary>
	/// Loads from Unity's Resources folders by path; a missing resource resolves as a
	/// LoadedResource holding null, with a warning rather than an error.
	/// </summary>
	class ResourceLoader : ThingLoader<LoadedResource> {
		protected override void ActuallyLoadThing(string path, Promise<object> promise, AssetBundle fromBundle = null) {
				StaticCoroutinableObject.StartACoroutine(LoadResourceCoroutine(path, (o) => {
					promise.Resolve(new LoadedResource { resource = o as UnityEngine.Object, path = path});
				}));
		}

		protected override void ActuallyUnloadThing(LoadedResource thing) {
			thing.resource = null;
		}

		IEnumerator LoadResourceCoroutine(string path, System.Action<object> onComplete) {
			ResourceRequest asyncop = UnityEngine.Resources.LoadAsync(path);
			yield return asyncop;
			if (asyncop.asset == null) {
				UnityEngine.Debug.LogWarning("No asset found at: " + path);
			}
			onComplete(asyncop.asset);
		}
	}
	#endregion thing_managers
	/// <summary>
	/// Static entry point; every call shares the four loaders below, so caches and counts are
	/// global across callers.
	/// </summary>
	public class LoadingManager {

		/// <summary>
		/// First scene name of the most recent LoadAll or LoadScenes request, set before its scenes
		/// begin loading.
		/// </summary>
		static string _lastSceneLoaded;
		public static string lastSceneLoaded {
			get { return _lastSceneLoaded; }
		}

		/// <summary>
		/// Maps a build target to its folder under streaming assets; any target not listed returns
		/// null.
		/// </summary>
		public static string GetAssetBundlePathFromTarget(AssetBundleTarget target) {
			string retVal = null;
			switch (target) {
				case AssetBundleTarget.IOS:
					retVal = Application.streamingAssetsPath + "/AssetBundles/iOS";
					break;
				case AssetBundleTarget.ANDROID:
					retVal = Application.streamingAssetsPath + "/AssetBundles/Android";
					break;
				case AssetBundleTarget.WIN:
					retVal = Application.streamingAssetsPath + "/AssetBundles/StandaloneWindows";
					break;
				case AssetBundleTarget.OSX:
					retVal = Application.streamingAssetsPath + "/AssetBundles/OSX";
					break;
				case AssetBundleTarget.TVOS:
					retVal = Application.streamingAssetsPath + "/AssetBundles/tvOS";
					break;
				case AssetBundleTarget.SWITCH:
					retVal = Application.streamingAssetsPath + "/AssetBundles/Switch";
					break;
				case AssetBundleTarget.PS4:
					retVal = Application.streamingAssetsPath + "/AssetBundles/PS4";
					break;
				case AssetBundleTarget.XBO:
					retVal = Application.streamingAssetsPath + "/AssetBundles/GCXbO";
					break;
			}
			return retVal;
		}

		public static string GetCurrentAssetBundlePath() {
			// The running platform's folder; Windows for a platform with no folder of its own.
			switch (Application.platform) {
				case RuntimePlatform.OSXEditor:
				case RuntimePlatform.OSXPlayer:
					return GetAssetBundlePathFromTarget(AssetBundleTarget.OSX);
				case RuntimePlatform.IPhonePlayer:
					return GetAssetBundlePathFromTarget(AssetBundleTarget.IOS);
				case RuntimePlatform.Android:
					return GetAssetBundlePathFromTarget(AssetBundleTarget.ANDROID);
				case RuntimePlatform.tvOS:
					return GetAssetBundlePathFromTarget(AssetBundleTarget.TVOS);
				case RuntimePlatform.Switch:
					return GetAssetBundlePathFromTarget(AssetBundleTarget.SWITCH);
				case RuntimePlatform.PS4:
					return GetAssetBundlePathFromTarget(AssetBundleTarget.PS4);
				case RuntimePlatform.GameCoreXboxOne:
					return GetAssetBundlePathFromTarget(AssetBundleTarget.XBO);
			}
			return GetAssetBundlePathFromTarget(AssetBundleTarget.WIN);
		}

		static readonly BundleLoader _bundles = new BundleLoader();
		static readonly SceneLoader _scenes = new SceneLoader();
		static readonly AssetLoader _assets = new AssetLoader();
		static readonly ResourceLoader _resources = new ResourceLoader();

		/// <summary>
		/// Bundles load first because the first bundle becomes the source for scenes and assets;
		/// resources load in the same second step but never use a bundle.
		/// </summary>
		public static IPromise<object> LoadAll(string[] bundlesToLoad, string[] scenesToLoad = null, 
			string[] assetsToLoad = null, string[] resourcesToLoad = null, bool keepLoaded = false) {
			return _bundles.LoadThings(bundlesToLoad)
			.Then((o) => {
				LoadedBundle firstBundle = null;
				AssetBundle firstAssetBundle = null;
				// If the combined result is not an array, no bundles were requested, or the first
				// failed, no bundle is passed on and each requested asset logs an error and yields
				// null.
				object[] objs = o as object[];
				if (objs != null && objs.Length > 0) {
					firstBundle = objs[0] as LoadedBundle;
				}
				if (firstBundle != null) {
					firstAssetBundle = firstBundle.bundle;
				}
				if (scenesToLoad != null && scenesToLoad.Length > 0) {
					_lastSceneLoaded = scenesToLoad[0];
				}
				// The bundle results are put back into the combination so the next step gets all
				// four kinds together, ordered bundles, scenes, assets, resources.
				return Promise<IEnumerable<object>>.All(Promise<IEnumerable<object>>.Resolved(o),
					_scenes.LoadThings(scenesToLoad, firstAssetBundle),
					_assets.LoadThings(assetsToLoad, firstAssetBundle),
					_resources.LoadThings(resourcesToLoad));
			})
			.Then((o) => {
				// Indexes 0 to 3 follow the order passed to All above; each AddThings call applies
				// keepLoaded to its own loader's cache.
				IEnumerable<object>[] things = o as IEnumerable<object>[] ?? o.ToArray();
				return Promise<object>.Resolved(new LoadedCollection {
					bundles = _bundles.AddThings(things[0], keepLoaded),
					scenes = _scenes.AddThings(things[1], keepLoaded),
					assets = _assets.AddThings(things[2], keepLoaded),
					resources = _resources.AddThings(things[3], keepLoaded)
				});
			});
		}

		public static IPromise<object> LoadBundles(string[] bundlesToLoad, bool keepLoaded = false) {
			return _bundles.LoadThings(bundlesToLoad)
			.Then((o) => {
				return Promise<object>.Resolved(new LoadedCollection {
					bundles = _bundles.AddThings(o, keepLoaded)
				});
			});
		}

		public static IPromise<object> LoadScenes(string[] scenesToLoad, AssetBundle fromBundle = null, bool keepLoaded = false) {
			if (scenesToLoad != null && scenesToLoad.Length > 0) {
				_lastSceneLoaded = scenesToLoad[0];
			}
			return _scenes.LoadThings(scenesToLoad, fromBundle)
			.Then((o) => {
				return Promise<object>.Resolved(new LoadedCollection {
					scenes = _scenes.AddThings(o, keepLoaded)
				});
			});
		}

		public static IPromise<object> LoadAssets(string[] assetsToLoad, AssetBundle fromBundle = null, bool keepLoaded = false) {
			return _assets.LoadThings(assetsToLoad, fromBundle)
			.Then((o) => {
				return Promise<object>.Resolved(new LoadedCollection {
					assets = _assets.AddThings(o, keepLoaded)
				});
			});
		}

		public static IPromise<object> LoadResources(string[] resourcesToLoad, bool keepLoaded = false) {
			return _resources.LoadThings(resourcesToLoad)
			.Then((o) => {
				return Promise<object>.Resolved(new LoadedCollection {
					resources = _resources.AddThings(o, keepLoaded)
				});
			});
		}

		/// <summary>
		/// Releases one user of everything in the collection; a null collection or array is
		/// ignored, and the promise resolves at once even though scene unloads run asynchronously.
		/// </summary>
		public static IPromise<object> UnloadAll(LoadedCollection collection) {
			if (collection != null) {
				if (_bundles != null) {
					_bundles.Unload(collection.bundles);
				}
				if (_scenes != null) {
					_scenes.Unload(collection.scenes);
				}
				if (_assets != null) {
					_assets.Unload(collection.assets);
				}
				if (_resources != null) {
					_resources.Unload(collection.resources);
				}
			}

			return Promise<object>.Resolved(null);
		}

		public static IPromise<object> UnloadBundles(params LoadedBundle[] bundles) {
			_bundles.Unload(bundles);
			return Promise<object>.Resolved(null);
		}
		public static IPromise<object> UnloadScenes(params LoadedScene[] scenes) {
			_scenes.Unload(scenes);
			return Promise<object>.Resolved(null);
		}
		public static IPromise<object> UnloadAssets(params LoadedAsset[] assets) {
			_assets.Unload(assets);
			return Promise<object>.Resolved(null);
		}
		public static IPromise<object> UnloadResources(params LoadedResource[] resources) {
			_resources.Unload(resources);
			return Promise<object>.Resolved(null);
		}
	}
}
