/*
 * Exercises object-level game components under StandInEngine. Areas covered are look-at limits,
 * variable reset, GUI relaying, localisation reruns, the Mara loader across scene changes, music
 * and keep-alive loaders, LoadingManager's shared collections, promises, placement, pooled blob
 * trails, audio timing, toggles and console-only actions. Components are usually added to an
 * inactive object so their fields can be filled first, then activated and stepped through frames.
 * Loaders that keep private static handles have them cleared by reflection before a fresh load is
 * relied on.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Code.com.dravevik.crowcountry;
using Code.com.dravevik.general.audio;
using com.dravevik.crowcountry;
using com.dravevik.general.loading;
using com.dravevik.general.promises;
using com.dravevik.general.reset;
using com.dravevik.general.utils;
using com.dravevik.playmaker;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using I2.Loc;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Audio;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.SceneManagement;
using Xunit;

namespace GameScripts.Tests
{
    public class ObjectsAndLoadingTests : EngineTest
    {
        /// <summary>
        /// Counts OnGUI calls so a test can tell whether a state's action received GUI events.
        /// </summary>
        class GuiAction : FsmStateAction, IFsmStateActionGUI
        {
            public int Calls;
            public override void OnGUI() { Calls++; }
        }

        /// <summary>
        /// Writes a private static field of T; used to clear handles that static loaders keep from
        /// earlier tests.
        /// </summary>
        static void SetStatic<T>(string field, object value)
        {
            typeof(T).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }

        // Added to an inactive object so the inspector fields are set before Awake.
        static T Inactive<T>(string name, out GameObject go) where T : Component
        {
            go = new GameObject(name);
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Adds a Look state whose action is reset to defaults, aimed at a new Target object and
        /// limited by max. On a fresh FSM this is the first state, reached as States[0].
        /// </summary>
        static SmoothLookAtWithLimit Look(PlayMakerFSM fsm, Vector3 target, Vector3 max)
        {
            var look = new SmoothLookAtWithLimit();
            look.Reset();
            look.targetObject = new GameObject("Target");
            look.targetObject.Value.transform.position = target;
            look.angleLimitMax = max;
            fsm.Fsm.AddState("Look", look);
            return look;
        }

        [Fact]
        public void SmoothLookAtWithLimit()
        {
            var fsm = Add<PlayMakerFSM>("Head");
            // The target at (10,0,0) lies at yaw 90, past the 45 degree y limit. After 120 frames
            // the head rests at yaw 45 and no finish event has been sent. Moving the target to yaw
            // 30, inside the limit, lets the head reach it and fire done.
            var look = Look(fsm, new Vector3(10, 0, 0), new Vector3(90, 45, 90));
            look.finishEvent = new FsmEvent("done");
            fsm.Fsm.States[0].AddTransition("done", "Done");
            fsm.Fsm.AddState("Done");
            StandInEngine.Frames(120);
            Assert.Equal(45f, fsm.transform.rotation.eulerAngles.y, 1);
            Assert.Equal("Look", fsm.Fsm.ActiveStateName);
            look.targetObject.Value.transform.position = Quaternion.Euler(0, 30, 0) * Vector3.forward * 10;
            StandInEngine.Frames(120);
            Assert.Equal("Done", fsm.Fsm.ActiveStateName);
            Assert.InRange(fsm.transform.rotation.eulerAngles.y, 29f, 31f);
        }

        [Theory]
        [InlineData(true, 120f)]
        [InlineData(false, 45f)]
        public void SmoothLookAt_LocalLimitsFollowTheParent(bool local, float yaw)
        {
            // The body faces yaw 90 and the target lies at world yaw 120. With local limits the 30
            // degree turn relative to the parent is within 45, so the head reaches 120. With world
            // limits the yaw is clamped to 45.
            var body = new GameObject("Body");
            body.transform.rotation = Quaternion.Euler(0, 90, 0);
            var fsm = Add<PlayMakerFSM>("Head");
            fsm.transform.SetParent(body.transform, false);
            Look(fsm, Quaternion.Euler(0, 120, 0) * Vector3.forward * 10, new Vector3(90, 45, 90)).limitIsLocal = local;
            StandInEngine.Frames(120);
            Assert.Equal(yaw, fsm.transform.rotation.eulerAngles.y, 0);
        }

        [Fact]
        public void PlayMakerVarReset()
        {
            var fsm = Add<PlayMakerFSM>("Brain");
            // hp is 3 when the first frame runs. After the test sets hp to 0 and disables the FSM,
            // CharacterAndCamera.Reset brings back 3, re-enables the FSM and leaves Mara inactive.
            var hp = fsm.Fsm.Variables.Add(new FsmInt("hp") { Value = 3 });
            var reset = Inactive<PlayMakerVarReset>("Mara", out var mara);
            reset.fsms = new[] { fsm };
            var cc = mara.AddComponent<CharacterAndCamera>();
            cc.resetters = new List<AbstractResetter> { reset };
            mara.SetActive(true);
            StandInEngine.Frame();
            hp.Value = 0;
            fsm.enabled = false;
            cc.Reset();
            Assert.Equal(3, hp.Value);
            Assert.True(fsm.enabled);
            Assert.False(mara.activeSelf);
        }

        [Fact]
        public void FullScreenColourRelaysGUI()
        {
            Add<FullScreenColour>();
            // FSM A leaves HandleOnGUI unset, yet its action still gets OnGUI through
            // FullScreenColour, while B handles its own. Two frames give exactly two calls each,
            // so B receives no extra relayed call.
            GuiAction relayed = new GuiAction(), own = new GuiAction();
            Add<PlayMakerFSM>("A").Fsm.AddState("Fade", relayed);
            var b = Add<PlayMakerFSM>("B");
            b.Fsm.HandleOnGUI = true;
            b.Fsm.AddState("Fade", own);
            StandInEngine.Frames(2);
            Assert.Equal(2, relayed.Calls);
            Assert.Equal(2, own.Calls);
        }

        /// <summary>
        /// Makes a child FSM whose one state sets text to Hello. notForLoc marks the action for the
        /// localiser to skip.
        /// </summary>
        static PlayMakerFSM TextFsm(string name, Transform parent, FsmString text, bool notForLoc = false)
        {
            var fsm = new GameObject(name).AddComponent<PlayMakerFSM>();
            fsm.transform.SetParent(parent);
            fsm.Fsm.AddState("Set", new SetStringValue { stringVariable = text, stringValue = "Hello", notForLoc = notForLoc });
            return fsm;
        }

        [Fact]
        public void LocalisePlayMakerFSM()
        {
            // After the first run, text is cleared and CurrentLanguage changes, which reruns the
            // grabbed FSM at once. Hello is back without another frame.
            LocalizationManager.LoadSource("Key\tEnglish\tFrench");
            var root = Add<LocalisePlayMakerFSM>("Menu");
            var text = new FsmString("text");
            var fsm = TextFsm("Label", root.transform, text);
            root.GrabFSMs();
            StandInEngine.Frame();
            text.Value = "";
            LocalizationManager.CurrentLanguage = "French";
            Assert.Equal(new[] { fsm }, root.fsms);
            Assert.Equal("Hello", text.Value);
        }

        [Fact]
        public void LocalisePlayMakerFSM_SkipsNotForLocAndMaraAndEnablesDisabled()
        {
            LocalizationManager.LoadSource("Key\tEnglish\tFrench");
            var root = Add<LocalisePlayMakerFSM>("Menu");
            // The MaraLoader is told not to load, so it only serves as a parent. FSMs under it and
            // the notForLoc one are left out of fsms and keep the cleared value. The disabled
            // Label FSM is enabled again for the rerun.
            Inactive<MaraLoader>("Mara", out var mara).loadMara = false;
            mara.SetActive(true);
            mara.transform.SetParent(root.transform);
            FsmString text = new FsmString("a"), other = new FsmString("b");
            var fsm = TextFsm("Label", root.transform, text);
            TextFsm("Code", root.transform, other, true);
            TextFsm("MaraLabel", mara.transform, other);
            root.GrabFSMs();
            StandInEngine.Frame();
            fsm.enabled = false;
            text.Value = other.Value = "";
            LocalizationManager.CurrentLanguage = "French";
            Assert.Equal(new[] { fsm }, root.fsms);
            Assert.True(fsm.enabled);
            Assert.Equal("Hello", text.Value);
            Assert.Equal("", other.Value);
        }

        [Fact]
        public void MaraLoader()
        {
            // Clears the shared load handle so this test starts a fresh load of
            // CharacterCameraPrefab.
            SetStatic<MaraLoader>("_loadingMara", default(AsyncOperationHandle<GameObject>));
            var mixer = new AudioMixer();
            var sfx = mixer.AddGroup("SFX");
            var prefab = new GameObject("CharacterCameraPrefab");
            // The prefab stays inactive, and its character's AudioSource points at an SFX group
            // from another mixer. The assertion below shows the instance moved onto the level
            // mixer's own SFX group.
            prefab.SetActive(false);
            var cc = prefab.AddComponent<CharacterAndCamera>();
            cc.character = new GameObject("Character");
            cc.camera = new GameObject("Camera");
            cc.cameraRotateMe = new GameObject("Rotate");
            cc.character.transform.SetParent(prefab.transform);
            cc.camera.transform.SetParent(prefab.transform);
            cc.cameraRotateMe.transform.SetParent(cc.camera.transform);
            cc.cameraRotateMe.transform.localRotation = Quaternion.Euler(20, 0, 0);
            cc.character.AddComponent<AudioSource>().outputAudioMixerGroup = new AudioMixer().AddGroup("SFX");
            cc.resetters = new List<AbstractResetter>();
            Addressables.Register("CharacterCameraPrefab", prefab);
            var instances = new List<object>();
            // Both levels read the same static _maraInstance, and the prefab's reference count
            // stays 1, so the second level reuses the first instance.
            for (int i = 0; i < 2; i++)
            {
                Inactive<MaraLoader>("Level", out var level).mixer = mixer;
                level.SetActive(true);
                instances.Add(typeof(MaraLoader).GetField("_maraInstance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
            }
            var mara = (CharacterAndCamera)instances[0];
            var start = new GameObject("Start");
            start.transform.position = new Vector3(1, 2, 3);
            // PMActivateMara puts the camera at the start point and the character 0.201 below it
            // (2 - 0.201 = 1.799). It turns them to yaw 90 and 180 and clears the 20 degree pitch
            // on cameraRotateMe.
            Add<PlayMakerFSM>("Level FSM").Fsm.AddState("Place", new PMActivateMara { startPoint = start, rotationCharacter = 90f, rotationCamera = 180f });
            StandInEngine.Frame();

            Assert.Equal(1, Addressables.ReferenceCount("CharacterCameraPrefab"));
            Assert.Same(mara, instances[1]);
            Assert.NotSame(cc, mara);
            Assert.True(mara.gameObject.activeSelf);
            Assert.Same(sfx, mara.character.GetComponent<AudioSource>().outputAudioMixerGroup);
            Assert.True(mara.character.transform.localPosition == new Vector3(1, 1.799f, 3));
            Assert.True(mara.camera.transform.localPosition == new Vector3(1, 2, 3));
            Assert.True(mara.character.transform.localRotation == Quaternion.Euler(0, 90, 0));
            Assert.True(mara.camera.transform.localRotation == Quaternion.Euler(0, 180, 0));
            Assert.True(mara.cameraRotateMe.transform.localRotation == Quaternion.identity);

            // A Single-mode level change: the old level closes before the new one wakes and places the character.
            SceneManager.RegisterScene("Next", () =>
            {
                new GameObject("Level B").AddComponent<MaraLoader>();
                var startB = new GameObject("Start B");
                startB.transform.position = new Vector3(4, 5, 6);
                Add<PlayMakerFSM>("Level B FSM").Fsm.AddState("Place", new PMActivateMara { startPoint = startB, rotationCharacter = 0f, rotationCamera = 0f });
            });
            // Three frames later the same instance is still active and sits at Level B's start
            // point (4,5,6), so it outlived the first level.
            SceneManager.LoadSceneAsync("Next");
            StandInEngine.Frames(3);
            Assert.True(mara.gameObject.activeSelf);
            Assert.True(mara.camera.transform.localPosition == new Vector3(4, 5, 6));

            // A level without MaraLoader keeps the instance alive but turns it off.
            SceneManager.RegisterScene("Empty", () => { });
            SceneManager.LoadSceneAsync("Empty");
            StandInEngine.Frames(3);
            Assert.True(mara);
            Assert.False(mara.gameObject.activeSelf);
        }

        [Fact]
        public void MusicAndKeptObjects()
        {
            // The static handle is cleared first. Two levels calling EarlyLoadBGM are then
            // expected to leave exactly one BGM Prefab clone at the scene root.
            SetStatic<BGMLoader>("_loadingBGM", default(AsyncOperationHandle<GameObject>));
            Addressables.Register("Assets/Prefabs/0 BGM/BGM Prefab.prefab", new GameObject("BGM Prefab"));
            Add<BGMLoader>("Level A").EarlyLoadBGM();
            Add<BGMLoader>("Level B").EarlyLoadBGM();
            Addressables.Register("Kept24", new GameObject("Kept"));
            var contents = new GameObject("Music");
            contents.SetActive(false);
            var keepers = new List<GameObject>();
            // Each round adds a loader for Kept24 and a KeepAlive named Keeper24 over the same
            // inactive contents. After three frames the contents are on, the first keeper stays
            // active and its same-named double is off. The Kept24 reference count is 2.
            for (int i = 0; i < 2; i++)
            {
                Inactive<KeepAliveAssetLoader>("Loader", out var loader).prefabRef = new AssetReferenceGameObject("Kept24");
                loader.SetActive(true);
                Inactive<KeepAlive>("Keeper24", out var keeper).contents = new List<GameObject> { contents };
                keeper.SetActive(true);
                keepers.Add(keeper);
            }
            StandInEngine.Frames(3);
            Assert.Single(SceneManager.GetActiveScene().GetRootGameObjects(), go => go.name == "BGM Prefab(Clone)");
            Assert.True(contents.activeSelf);
            Assert.True(keepers[0].activeSelf);
            Assert.False(keepers[1].activeSelf);
            Assert.Equal(2, Addressables.ReferenceCount("Kept24"));
        }

        [Fact]
        public void KeepAlive_SurvivesSceneChangeAndTurnsOffItsDouble()
        {
            var level = new GameObject("Level");
            // Builds an active, content-free KeepAlive named Keeper-scenes under the given parent,
            // or at the root for null.
            GameObject Keeper(Transform parent)
            {
                Inactive<KeepAlive>("Keeper-scenes", out var go).contents = new List<GameObject>();
                go.transform.SetParent(parent);
                go.SetActive(true);
                return go;
            }
            // Loading Next destroys Level, yet the first keeper survives detached at the root. The
            // same-named keeper Next creates is switched off.
            var first = Keeper(level.transform);
            GameObject second = null;
            SceneManager.RegisterScene("Next", () => second = Keeper(null));
            SceneManager.LoadSceneAsync("Next");
            StandInEngine.Frames(3);
            Assert.False(level);
            Assert.True(first && first.activeSelf);
            Assert.Null(first.transform.parent);
            Assert.False(second.activeSelf);
        }

        [Fact]
        public void LoadingManagerLoadsAndSharesCollections()
        {
            // Places files where LoadingManager looks: data25 inside bundle b25 under the
            // streaming bundle path, res25 under the Resources root, and Room25 as a registered
            // scene.
            Application.streamingAssetsPath = Path.Combine(Folder, "SA");
            string bundle = Path.Combine(LoadingManager.GetCurrentAssetBundlePath(), "b25");
            Directory.CreateDirectory(bundle);
            File.WriteAllText(Path.Combine(bundle, "data25.txt"), "d");
            Resources.RootFolder = Folder;
            File.WriteAllText(Path.Combine(Folder, "res25.txt"), "r");
            SceneManager.RegisterScene("Room25", () => new GameObject("RoomRoot"));
            var got = new List<LoadedCollection>();
            // Loading the same names twice with the final flag true gives two collections whose
            // bundle, scene, asset and resource entries are the very same objects.
            for (int i = 0; i < 2; i++)
            {
                LoadingManager.LoadAll(new[] { "b25" }, new[] { "Scenes/Room25" }, new[] { "data25" }, new[] { "res25" }, true)
                    .Then(o => got.Add((LoadedCollection)o));
                StandInEngine.Frames(10);
            }
            LoadedCollection a = got[0], b = got[1];
            var asset = (TextAsset)a.assets[0].asset;
            Assert.Equal("d", asset.text);
            Assert.Equal("r", ((TextAsset)a.resources[0].resource).text);
            Assert.Equal("Scenes/Room25", LoadingManager.lastSceneLoaded);
            Assert.Equal("RoomRoot", a.scenes[0].root.name);
            // A loaded scene's root stays inactive until Show.
            Assert.False(a.scenes[0].root.activeSelf);
            Assert.Same(a.bundles[0], b.bundles[0]);
            Assert.Same(a.scenes[0], b.scenes[0]);
            Assert.Same(a.assets[0], b.assets[0]);
            Assert.Same(a.resources[0], b.resources[0]);

            a.scenes[0].Show();
            var room = a.scenes[0].root;
            Assert.True(room.activeSelf);
            // Shared entries are released only by the last holder. Unloading a hides the room but
            // keeps it and the asset; unloading b destroys both and clears the resource.
            LoadingManager.UnloadAll(a);
            StandInEngine.Frames(2);
            Assert.True(room && !room.activeSelf);
            Assert.True(asset);
            LoadingManager.UnloadAll(b);
            StandInEngine.Frames(2);
            Assert.False(room);
            Assert.False(asset);
            Assert.Null(a.resources[0].resource);
        }

        [Fact]
        public void LoadingManager_SharesOnlyKeptThingsAndResolvesMissingAsNull()
        {
            Resources.RootFolder = Folder;
            File.WriteAllText(Path.Combine(Folder, "r2.txt"), "x");
            LoadedCollection a = null, b = null;
            // Separate LoadResources calls give distinct r2 entries, so unloading a's entry clears
            // only a's. The missing name still resolves, with a null resource.
            LoadingManager.LoadResources(new[] { "r2", "missing" }).Then(o => a = (LoadedCollection)o);
            StandInEngine.Frames(3);
            LoadingManager.LoadResources(new[] { "r2" }).Then(o => b = (LoadedCollection)o);
            StandInEngine.Frames(3);
            Assert.NotSame(a.resources[0], b.resources[0]);
            Assert.Null(a.resources[1].resource);
            LoadingManager.UnloadResources(a.resources[0]);
            Assert.Null(a.resources[0].resource);
            Assert.NotNull(b.resources[0].resource);
            LoadedCollection c = null;
            // A missing bundle resolves with both the bundle and the asset null.
            LoadingManager.LoadAll(new[] { "no bundle" }, null, new[] { "data" }).Then(o => c = (LoadedCollection)o);
            StandInEngine.Frames(3);
            Assert.True(c.bundles[0].bundle == null && c.assets[0].asset == null);
            LoadingManager.UnloadAll(c);
        }

        [Fact]
        public void Promises_ResolveInOrderAndAll()
        {
            var order = new List<string>();
            // slow waits 0.3 s and fast waits one end of frame. All keeps argument order, turns
            // the null argument into a null result, and resolves only once slow has. Callbacks on
            // one promise run in the order added, and the Then after ThenDo runs after it.
            var slow = StaticCoroutinableObject.WaitForSecondsAsPromise(0.3f);
            var fast = StaticCoroutinableObject.WaitForEndOfFrameAsPromise(1);
            IEnumerable<object> all = null;
            Promise<object>.All(slow.Then(_ => Promise<object>.Resolved("s")), null, fast.Then(_ => Promise<object>.Resolved("f")))
                .Then(v => all = v);
            slow.Then(_ => order.Add("slow 1"));
            slow.Then(_ => order.Add("slow 2"));
            fast.ThenDo(_ => order.Add("fast")).Then(_ => order.Add("after fast"));
            StandInEngine.Frame();
            Assert.Equal(new[] { "fast", "after fast" }, order);
            Assert.Null(all);
            StandInEngine.Frames(20);
            Assert.Equal(new[] { "fast", "after fast", "slow 1", "slow 2" }, order);
            Assert.Equal(new object[] { "s", null, "f" }, all);

            // A second Resolve leaves the first value in place. Then on a resolved promise runs at
            // once, and All with no promises resolves immediately with an empty sequence.
            var once = new Promise<int>();
            once.Resolve(1);
            once.Resolve(2);
            int value = 0, count = -1;
            once.Then(v => value = v);
            Promise<int>.All().Then(v => count = v.Count());
            Assert.Equal(1, value);
            Assert.Equal(0, count);
        }

        [Fact]
        public void SetOnGroundAndRuntimeReparent()
        {
            // Level sits at height 5 turned 90 degrees. SetOnGround puts Item under Level Parent,
            // drops it to GroundHeight 0.5 keeping x and z, and sets its world rotation to
            // identity. RuntimeReparent keeps Moved at world (1,1,1) under its new parent.
            var level = new GameObject("Level");
            level.transform.SetPositionAndRotation(new Vector3(0, 5, 0), Quaternion.Euler(0, 90, 0));
            Global(new FsmFloat("GroundHeight") { Value = 0.5f });
            Global(new FsmGameObject("Level Parent") { Value = level });
            var item = Add<SetOnGround>("Item");
            item.transform.SetPositionAndRotation(new Vector3(3, 7, 2), Quaternion.Euler(0, 40, 0));
            var moved = Inactive<RuntimeReparent>("Moved", out var go);
            moved.newParent = level.transform;
            go.transform.position = new Vector3(1, 1, 1);
            go.SetActive(true);
            StandInEngine.Frame();
            Assert.Same(level.transform, item.transform.parent);
            Assert.True(item.transform.position == new Vector3(3, 0.5f, 2));
            Assert.True(item.transform.rotation == Quaternion.identity);
            Assert.Same(level.transform, go.transform.parent);
            Assert.True(go.transform.position == new Vector3(1, 1, 1));
        }

        [Fact]
        public void BlobTrail()
        {
            // Two inactive pooled blobs each hold a piece living 0.5 s and shrinking towards scale
            // 0.5.
            var pool = new List<GameObject>();
            var pieces = new List<BlobTrailPiece>();
            for (int i = 0; i < 2; i++)
            {
                var blob = new GameObject("Blob" + i);
                blob.SetActive(false);
                var piece = new GameObject("Piece").AddComponent<BlobTrailPiece>();
                piece.transform.SetParent(blob.transform);
                piece.parent = blob.transform;
                piece.scaleTarget = piece.transform;
                piece.timeMin = piece.timeMax = 0.5f;
                piece.scaleEnd = 0.5f;
                pool.Add(blob);
                pieces.Add(piece);
            }
            // With a 0.1 s spawn interval, seven frames take the first blob from the front of the
            // pool, leaving the second at index 0. Fifteen frames later the first piece has sunk
            // slightly and is between full and end scale. Thirty frames with spawning off leave
            // both blobs inactive and the piece reset to scale one at the origin.
            var spawn = Inactive<BlobTrailSpawn>("Trail", out var trail);
            spawn.timeMin = spawn.timeMax = 0.1f;
            spawn.wiggle = new GameObject("Wiggle").transform;
            spawn.pool = new List<GameObject>(pool);
            trail.SetActive(true);
            trail.transform.position = Vector3.right;
            StandInEngine.Frames(7);
            Assert.True(pool[0].activeSelf);
            Assert.False(pool[1].activeSelf);
            Assert.Same(pool[1], spawn.pool[0]);
            StandInEngine.Frames(15);
            spawn.enabled = false;
            var p = pieces[0].transform;
            Assert.InRange(p.localPosition.y, -0.039f, -0.001f);
            Assert.InRange(p.localScale.x, 0.51f, 0.99f);
            StandInEngine.Frames(30);
            Assert.False(pool[0].activeSelf || pool[1].activeSelf);
            Assert.True(p.localScale == Vector3.one && p.localPosition == Vector3.zero);
        }

        /// <summary>
        /// A clip of 12000 samples at 48000 Hz lasts 0.25 s. playOnAwake is off so only the
        /// component under test starts it.
        /// </summary>
        static AudioSource Source(string name, bool active = true)
        {
            var go = new GameObject(name);
            go.SetActive(active);
            var source = go.AddComponent<AudioSource>();
            source.playOnAwake = false;
            source.clip = AudioClip.Create("c", 12000, 1, 48000, false);
            return source;
        }

        [Fact]
        public void Audio()
        {
            // Sources under test: Birds at a fixed 0.2 s interval, Crate on collision at pitch 0.8
            // to 0.9, Once played then deactivated, and Door after a fixed 0.2 s wait.
            var interval = Add<PlayRandomClipAtInterval>("Birds");
            interval.source = Source("Birds source");
            interval.clips = new List<AudioClip> { interval.source.clip };
            interval.minTime = interval.maxTime = 0.2f;
            var hit = Add<PlaySourceOnCollisionEnter>("Crate");
            hit.source = Source("Crate source");
            hit.pitchMin = 0.8f;
            hit.pitchMax = 0.9f;
            var once = Source("Once", false);
            var then = once.gameObject.AddComponent<PlaySourceThenDeactivate>();
            then.source = once;
            then.deactivateTarget = once.gameObject;
            var wait = Inactive<WaitThenPlaySource>("Door", out var door);
            wait.source = Source("Door source");
            wait.waitMin = wait.waitMax = 0.2f;
            door.SetActive(true);
            once.gameObject.SetActive(true);
            hit.gameObject.SendMessage("OnCollisionEnter", new Collision());

            // After six frames the collision and Once sources play, but neither 0.2 s timer has
            // fired. Ten frames later Once's 0.25 s clip has ended and its object is off, and both
            // timers have fired. The interval source uses a pitch from 0.5 to 1, and the waited
            // source keeps pitch 1.
            StandInEngine.Frames(6);
            Assert.True(once.isPlaying && hit.source.isPlaying);
            Assert.InRange(hit.source.pitch, 0.8f, 0.9f);
            Assert.False(interval.source.isPlaying || wait.source.isPlaying);
            StandInEngine.Frames(10);
            Assert.False(once.gameObject.activeSelf);
            Assert.True(interval.source.isPlaying && wait.source.isPlaying);
            Assert.InRange(interval.source.pitch, 0.5f, 1f);
            Assert.Equal(1f, wait.source.pitch);
        }

        [Fact]
        public void ObjectToggles()
        {
            // Most toggles sit on one inactive root; DeactivateSelf sits on Self. The first frame
            // turns Now on and the audio source, renderer and Self off. The 0.2 s delayed
            // activation and EnableBehaviourAfter finish within the next 15 frames.
            GameObject now = new GameObject("Now"), later = new GameObject("Later"), self = new GameObject("Self");
            now.SetActive(false);
            later.SetActive(false);
            self.AddComponent<DeactivateSelf>();
            var behaviour = Add<FullScreenColour>();
            behaviour.enabled = false;
            var audio = Add<AudioSource>();
            var renderer = Add<MeshRenderer>();
            Inactive<ActivateGameObject>("Toggles", out var root).target = now;
            var delayed = root.AddComponent<ActivateGameObject>();
            delayed.target = later;
            delayed.delay = 0.2f;
            var after = root.AddComponent<EnableBehaviourAfter>();
            after.behaviour = behaviour;
            after.wait = 0.2f;
            root.AddComponent<DeactivateBehaviour>().behaviour = audio;
            root.AddComponent<DeactivateRenderer>().renderer = renderer;
            root.SetActive(true);
            StandInEngine.Frame();
            Assert.True(now.activeSelf);
            Assert.False(later.activeSelf || behaviour.enabled || audio.enabled || renderer.enabled || self.activeSelf);
            StandInEngine.Frames(15);
            Assert.True(later.activeSelf && behaviour.enabled);

            GameObject a = new GameObject("A"), b = new GameObject("B");
            // Select activates the chosen setup's objects and deactivates the other setup's. Flip
            // with isA false switches to set A, turning A on and B off.
            var swap = Add<SwapSetup>();
            swap.setups = new List<SetupList> { new SetupList { gameObjects = new List<GameObject> { a } }, new SetupList { gameObjects = new List<GameObject> { b } } };
            swap.Select(swap.setups[1]);
            Assert.False(a.activeSelf);
            Assert.True(b.activeSelf);
            var flipper = Add<TestFlipper>();
            flipper.isA = false;
            flipper.setA = new List<GameObject> { a };
            flipper.setB = new List<GameObject> { b };
            flipper.SendMessage("Flip");
            Assert.True(a.activeSelf && flipper.isA);
            Assert.False(b.activeSelf);
        }

        [Fact]
        public void PlatformNoOps()
        {
            // The intent action sends noIntent, and the activity and save-wait actions each
            // finish, so the chain reaches Done in one frame.
            var fsm = Add<PlayMakerFSM>();
            fsm.Fsm.AddState("Intent", new PMPS5Intent { noIntent = new FsmEvent("none") }).AddTransition("none", "Start");
            fsm.Fsm.AddState("Start", new PMStartPS5Activity()).AddTransition(FsmEvent.Finished, "End");
            fsm.Fsm.AddState("End", new PMSEndPS5Activity()).AddTransition(FsmEvent.Finished, "Wait");
            fsm.Fsm.AddState("Wait", new PMWaitForSaveAPI()).AddTransition(FsmEvent.Finished, "Done");
            fsm.Fsm.AddState("Done");
            StandInEngine.Frame();
            Assert.Equal("Done", fsm.Fsm.ActiveStateName);
        }
    }
}
