/*
 * Exercises the save system and the PlayMaker global-variable components end to end. Each test
 * registers globals and wraps them in FSM actions or MonoBehaviours, then advances engine frames.
 * It then asserts on the globals, the slot files and the GameObject states that result. Save tests
 * share static state in CrowCountrySave, notably currentSaveCount, so each test sets it explicitly
 * before acting. Run places a single action in a one-state FSM, so the active state name after a
 * frame shows which event that action sent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Code.com.dravevik.crowcountry;
using com.dravevik.playmaker;
using HutongGames.PlayMaker;
using TMPro;
using UnityEngine;
using Xunit;

namespace GameScripts.Tests
{
    public class SaveAndGlobalsTests : EngineTest
    {
        /// <summary>
        /// Builds an FSM whose start state runs the action. For each name in ends, it adds a
        /// transition on the event of that name to an empty state of the same name. Afterwards
        /// ActiveStateName is the name of the event the action sent, e.g. "Saved" when PMSaveGame
        /// fires its isSuccess event named "Saved".
        /// </summary>
        private static PlayMakerFSM Run(FsmStateAction action, params string[] ends)
        {
            var fsm = Add<PlayMakerFSM>("Fsm");
            var state = fsm.Fsm.AddState("Run", action);
            foreach (string end in ends)
            {
                state.AddTransition(end, end);
                fsm.Fsm.AddState(end);
            }
            // A single frame is expected to enter the start state, run the action and follow the
            // transition it fires, so callers read the outcome right after Run returns.
            StandInEngine.Frame();
            return fsm;
        }

        /// <summary>
        /// Creates a filter asset that lists only the given names with their include flags. A
        /// global whose name is not listed counts as excluded, as IsIncluded("Nope") shows in
        /// GlobalVarFilter.
        /// </summary>
        private static PMGlobalVarFilter Filter(params (string name, bool include)[] vars)
        {
            var filter = ScriptableObject.CreateInstance<PMGlobalVarFilter>();
            filter.globalVars = vars.Select(v => new GlobalVarSetting { name = v.name, include = v.include }).ToList();
            return filter;
        }

        /// <summary>
        /// Hosts start inactive so that every field can be assigned before activation. Several
        /// tested components act as soon as their host is enabled, and SetGlobalsOnEnable relies on
        /// this.
        /// </summary>
        private static GameObject Inactive(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        /// <summary>
        /// Compares with a distance tolerance of 0.001, since positions and normalised directions
        /// computed by transforms are not exact in float arithmetic.
        /// </summary>
        private static void Near(Vector3 expected, Vector3 actual)
        {
            Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual);
        }

        /// <summary>
        /// Every save here targets scene "Village" and point "Gate". It signals through events
        /// named "Saved" and "Failed", matching the end-state names passed to Run, and sets no
        /// filter unless a test adds one.
        /// </summary>
        private static PMSaveGame Save(int slot) => new PMSaveGame
        {
            slotID = slot, savePointName = "Gate", savePointScene = "Village",
            isSuccess = new FsmEvent("Saved"), isFailure = new FsmEvent("Failed")
        };

        [Fact]
        public void SaveGame()
        {
            // The count starts at 4, and the gameplay save records 5 as lastSaveNumber, so the
            // count is raised before it is stored.
            CrowCountrySave.currentSaveCount = 4;
            Global(new FsmInt("Crows") { Value = 5 });
            Global(new FsmInt("Secret") { Value = 6 });
            var save = Save(1);
            save.filter = Filter(("Crows", true), ("Secret", false));
            save.isGameplay = true;
            // before is taken in Windows file-time ticks, the unit of lastSaveTime, so the stored
            // time must fall between this reading and one taken after the save.
            long before = DateTime.UtcNow.ToFileTimeUtc();
            Assert.Equal("Saved", Run(save, "Saved", "Failed").Fsm.ActiveStateName);
            var slot = CrowCountrySave.LoadFromSlot(1, false);
            Assert.Equal(("Village", "Gate", 5), (slot.lastSavePointScene, slot.lastSavePointName, slot.lastSaveNumber));
            Assert.InRange(slot.lastSaveTime, before, DateTime.UtcNow.ToFileTimeUtc());
            var saved = CrowCountrySave.BytesToGlobals(slot.globalVarsBytes, false, null);
            Assert.Equal(5, saved.GetFsmInt("Crows").Value);
            // Secret is listed with include false, so it is absent from the saved bytes rather
            // than saved with a value.
            Assert.Null(saved.GetFsmInt("Secret"));
        }

        [Fact]
        public void LoadGame()
        {
            // Slot 3 is saved with count 2 and gameplay true, so it stores save number 3. Crows
            // and the count are then zeroed so the later assertion proves the load restores both.
            var crows = Global(new FsmInt("Crows") { Value = 7 });
            CrowCountrySave.currentSaveCount = 2;
            CrowCountrySave.SaveToSlot(3, CrowCountrySave.GlobalsToBytes(null), "Chapel", "Altar", true);
            crows.Value = 0;
            CrowCountrySave.currentSaveCount = 0;
            var scene = new FsmString("Scene") { Value = "Menu" };
            var count = new FsmInt("Count");
            var fsm = Add<PlayMakerFSM>("Fsm");
            // PMLoadGame must finish by itself so that FINISHED leads on to Count, where
            // PMGetSaveCount reads the restored count in the same frame.
            fsm.Fsm.AddState("Load", new PMLoadGame { slotID = 3, sceneToLoad = scene }).AddTransition("FINISHED", "Count");
            fsm.Fsm.AddState("Count", new PMGetSaveCount { saveCount = count });
            StandInEngine.Frame();
            // 7 comes from the slot's globals, "Chapel" from its stored scene written into
            // sceneToLoad, and 3 from its save number.
            Assert.Equal((7, "Chapel", 3), (crows.Value, scene.Value, count.Value));
        }

        [Theory]
        [InlineData(true, "Deleted")]
        [InlineData(false, "Failed")]
        public void DeleteSave(bool exists, string expected)
        {
            // Slot 1 always exists, so the test can check that deleting slot 2 leaves other slots
            // alone. Slot 2 exists only when exists is true, and deleting a missing slot sends
            // isFailure.
            CrowCountrySave.SaveToSlot(1, CrowCountrySave.GlobalsToBytes(null), "A", "B", false);
            if (exists)
            {
                CrowCountrySave.SaveToSlot(2, CrowCountrySave.GlobalsToBytes(null), "A", "B", false);
            }
            var delete = new PMDeleteSave { slotID = 2, isSuccess = new FsmEvent("Deleted"), isFailure = new FsmEvent("Failed") };
            Assert.Equal(expected, Run(delete, "Deleted", "Failed").Fsm.ActiveStateName);
            // Either way slot 2 ends up absent, which LoadFromSlot reports as null.
            Assert.Null(CrowCountrySave.LoadFromSlot(2, false));
            Assert.NotNull(CrowCountrySave.LoadFromSlot(1, false));
        }

        [Fact]
        public void SaveSlotPanel()
        {
            // Slot 2 is written by a non-gameplay save, so its stored number stays at 11, the text
            // the panel must show.
            CrowCountrySave.currentSaveCount = 11;
            CrowCountrySave.SaveToSlot(2, CrowCountrySave.GlobalsToBytes(null), "Chapel", "Altar", false);
            // Each panel is built inactive and activated only after every reference is set, so its
            // display logic sees a complete component when it is enabled.
            SaveSlotDisplay Panel(CrowCountrySaveSlotID id)
            {
                var go = Inactive("Panel");
                var panel = go.AddComponent<SaveSlotDisplay>();
                panel.slotID = id;
                panel.emptyContainer = new GameObject("Empty");
                panel.hasDataContainer = new GameObject("Data");
                panel.saveNumber = Add<TextMeshProUGUI>();
                panel.saveDate = Add<TextMeshProUGUI>();
                panel.saveLocation = Add<TextMeshProUGUI>();
                go.SetActive(true);
                return panel;
            }
            var empty = Panel(CrowCountrySaveSlotID.SLOT_1);
            var full = Panel(CrowCountrySaveSlotID.SLOT_2);
            // Slot 1 was never written, so its panel shows the empty container and hides the data
            // container. Slot 2's panel shows the reverse.
            Assert.Equal((true, false), (empty.emptyContainer.activeSelf, empty.hasDataContainer.activeSelf));
            Assert.Equal((false, true), (full.emptyContainer.activeSelf, full.hasDataContainer.activeSelf));
            // The date is compared with today's UTC short date because the slot was written
            // moments earlier. The location shows the save point name "Altar", not the scene
            // "Chapel".
            Assert.Equal(("11", DateTime.UtcNow.ToShortDateString(), "Altar"), (full.saveNumber.text, full.saveDate.text, full.saveLocation.text));
        }

        [Theory]
        [InlineData(42, true)]
        [InlineData(41, false)]
        public void CrystalCrowsCheck(int inSlot3, bool expected)
        {
            // Slot 1 stores 41 crystal crows and slot 3 stores inSlot3, while slot 2 is never
            // written. The live global is then zeroed, so only saved data can drive the check. The
            // flag ends true with 42 in slot 3 and false when both slots hold 41.
            var crows = Global(new FsmInt("CrystalCrows") { Value = 41 });
            CrowCountrySave.SaveToSlot(1, CrowCountrySave.GlobalsToBytes(null), "A", "B", false);
            crows.Value = inSlot3;
            CrowCountrySave.SaveToSlot(3, CrowCountrySave.GlobalsToBytes(null), "A", "B", false);
            crows.Value = 0;
            var flag = Global(new FsmBool("ZapgirlEver"));
            Run(new PMCheckForCrystalCrows { zapgirlEverGlobal = flag });
            Assert.Equal(expected, flag.Value);
        }

        [Fact]
        public void GlobalVarFilter()
        {
            // Globals are registered out of order and in mixed case, so GrabGlobals must sort
            // names without regard to case: Alpha, beta, Cam, gamma.
            Global(new FsmInt("beta"));
            Global(new FsmBool("gamma"));
            Global(new FsmBool("Alpha"));
            Global(new FsmGameObject("Cam"));
            var filter = ScriptableObject.CreateInstance<PMGlobalVarFilter>();
            filter.GrabGlobals(true);
            Assert.Equal(new[] { "Alpha", "beta", "Cam", "gamma" }, filter.globalVars.Select(v => v.name));
            // Freshly grabbed globals start included, except the GameObject global Cam, which
            // starts excluded.
            Assert.Equal(new[] { true, true, false, true }, filter.globalVars.Select(v => v.include));
            Assert.Equal((true, false, false), (filter.IsIncluded("beta"), filter.IsIncluded("Cam"), filter.IsIncluded("Nope")));
            // GetGlobalNameList filters by type and keeps the same sorted order, so only the two
            // bool globals appear.
            Assert.Equal(new[] { "Alpha", "gamma" }, PMGlobalTools.GetGlobalNameList(PMGloablType.BOOL));
        }

        [Fact]
        public void GlobalsToObjectStates()
        {
            // DoorOpen starts false and HasKey true, so the single-bool component shows shut. The
            // two-bool component, with its default logic, needs both true and so leaves both off.
            // Chapter 1 selects the second group, c1.
            var door = Global(new FsmBool("DoorOpen"));
            Global(new FsmBool("HasKey") { Value = true });
            var chapter = Global(new FsmInt("Chapter") { Value = 1 });
            GameObject open = new GameObject("Open"), shut = new GameObject("Shut"), both = new GameObject("Both");
            GameObject c0 = new GameObject("C0"), c1 = new GameObject("C1");
            var host = Inactive("Host");
            var one = host.AddComponent<PMGlobalBoolToState>();
            one.pmGlobalBool = "DoorOpen";
            one.statesTrue = new List<GameObject> { open };
            one.statesFalse = new List<GameObject> { shut };
            var all = host.AddComponent<PMGlobalBoolsToState>();
            all.pmGlobalBools = new List<GlobalBool> { new GlobalBool { pmGlobalBool = "DoorOpen" }, new GlobalBool { pmGlobalBool = "HasKey" } };
            all.statesTrue = new List<GameObject> { both };
            all.statesFalse = new List<GameObject>();
            var index = host.AddComponent<PMGlobalIntToState>();
            index.pmGlobalInt = "Chapter";
            index.states = new List<StateGroup> { new StateGroup { gameObjects = new List<GameObject> { c0 } }, new StateGroup { gameObjects = new List<GameObject> { c1 } } };
            host.SetActive(true);
            StandInEngine.Frame();
            Assert.Equal((false, true, false, false, true), (open.activeSelf, shut.activeSelf, both.activeSelf, c0.activeSelf, c1.activeSelf));
            // Setting DoorOpen makes both bools true, and setting Chapter to 0 selects the first
            // group. The next frame must reflect both changes, so these components re-read the
            // globals while running, not only when enabled.
            door.Value = true;
            chapter.Value = 0;
            StandInEngine.Frame();
            Assert.Equal((true, false, true, true, false), (open.activeSelf, shut.activeSelf, both.activeSelf, c0.activeSelf, c1.activeSelf));
        }

        [Fact]
        public void GlobalsToText()
        {
            // Ammo keeps the FsmInt default of 0, shown as "0". Changing both globals and running
            // one more frame must update the text, so the components follow their globals each
            // frame.
            var ammo = Global(new FsmInt("Ammo"));
            var place = Global(new FsmString("Place") { Value = "Gate" });
            var ints = Add<PMGlobalIntToTMP>();
            ints.pmGlobalInt = "Ammo";
            ints.text = Add<TextMeshProUGUI>();
            var strings = Add<PMGlobalStringToTMP>();
            strings.pmGlobalString = "Place";
            strings.text = Add<TextMeshProUGUI>();
            StandInEngine.Frame();
            Assert.Equal(("0", "Gate"), (ints.text.text, strings.text.text));
            ammo.Value = 12;
            place.Value = "Chapel";
            StandInEngine.Frame();
            Assert.Equal(("12", "Chapel"), (ints.text.text, strings.text.text));
        }

        [Fact]
        public void GlobalsAndTransforms()
        {
            // PMTransformToGlobalVectors copies the player's position and yaw into globals, and
            // PMGlobalVectorsToTransform copies them onto Ghost. PMGlobalFloatToRotation sets
            // Sign's local X rotation from Tilt. The follower host chases the GameObject global
            // Target and looks at it.
            var pos = Global(new FsmVector3("PlayerPos"));
            var yaw = Global(new FsmFloat("PlayerYaw"));
            var tilt = Global(new FsmFloat("Tilt") { Value = 30 });
            var player = new GameObject("Player");
            player.transform.position = new Vector3(1, 2, 3);
            player.transform.rotation = Quaternion.Euler(0, 90, 0);
            Global(new FsmGameObject("Target") { Value = player });
            var read = Add<PMTransformToGlobalVectors>();
            read.gameObject = player;
            read.pmGlobalVectorPosition = "PlayerPos";
            read.pmGlobalFloatRotationY = "PlayerYaw";
            var write = Add<PMGlobalVectorsToTransform>();
            write.gameObject = new GameObject("Ghost");
            write.pmGlobalVectorPosition = "PlayerPos";
            write.pmGlobalFloatRotationY = "PlayerYaw";
            var rotate = Add<PMGlobalFloatToRotation>();
            rotate.pmGlobalFloat = "Tilt";
            rotate.axis = RotationAxis.X;
            rotate.target = new GameObject("Sign").transform;
            var host = Inactive("Follower");
            var follow = host.AddComponent<PMFollow>();
            follow.pmGlobalGameObject = "Target";
            // A max speed of 600 is high enough for the follower to cover the distance from the
            // origin to (1, 2, 3), about 3.74 units, within the frames run below.
            follow.maxSpeed = 600;
            var look = host.AddComponent<PMLookAt>();
            look.lookingObject = new GameObject("Eye");
            look.lookingAtObjectGlobal = "Target";
            host.SetActive(true);
            // Two frames are run so that globals written by the reader in one frame reach the
            // writer by the next, whichever order the components update in.
            StandInEngine.Frames(2);
            Near(new Vector3(1, 2, 3), pos.Value);
            Assert.Equal(90f, yaw.Value, 2);
            Near(new Vector3(1, 2, 3), write.gameObject.transform.position);
            Assert.Equal(90f, write.gameObject.transform.rotation.eulerAngles.y, 2);
            // 30 degrees about X reads back through eulerAngles as 30, so a plain angle comparison
            // works here.
            Assert.Equal(30f, rotate.target.localRotation.eulerAngles.x, 2);
            // 120 degrees about X does not read back as 120 through eulerAngles; it reads as 60
            // with Y and Z at 180. The result is therefore compared as a quaternion, on two
            // consecutive frames, to show the rotation holds steady.
            tilt.Value = 120;
            StandInEngine.Frame();
            bool tilted = rotate.target.localRotation == Quaternion.Euler(120, 0, 0);
            StandInEngine.Frame();
            Assert.True(tilted && rotate.target.localRotation == Quaternion.Euler(120, 0, 0));
            Near(new Vector3(1, 2, 3), host.transform.position);
            // Eye sits at the origin and Target at (1, 2, 3), so Eye's forward vector must point
            // that way, normalised to about (0.27, 0.53, 0.80).
            Near(new Vector3(1, 2, 3).normalized, look.lookingObject.transform.forward);
        }

        [Fact]
        public void SetGlobalsOnEnable()
        {
            // Each setter writes its value when the host becomes active, so the assertion right
            // after SetActive runs without advancing a frame.
            var lit = Global(new FsmBool("Lit"));
            var speed = Global(new FsmFloat("Speed"));
            var lives = Global(new FsmInt("Lives"));
            var hero = Global(new FsmGameObject("Hero"));
            var host = Inactive("Setter");
            var b = host.AddComponent<SetPMGlobalBool>();
            b.pmGlobalBool = "Lit";
            b.value = true;
            var f = host.AddComponent<SetPMGlobalFloat>();
            f.pmGlobalFloat = "Speed";
            f.value = 2.5f;
            var i = host.AddComponent<SetPMGlobalInt>();
            i.pmGlobalInt = "Lives";
            i.value = 3;
            var g = host.AddComponent<SetPMGlobalGameObject>();
            g.pmGlobalGameObject = "Hero";
            g.gameObject = host;
            host.SetActive(true);
            Assert.Equal((true, 2.5f, 3, host), (lit.Value, speed.Value, lives.Value, hero.Value));
            // Disabling and re-enabling restores Lives to 3, so the setters run on every enable,
            // not only the first.
            lives.Value = 0;
            host.SetActive(false);
            host.SetActive(true);
            Assert.Equal(3, lives.Value);
        }

        [Theory]
        [InlineData("1,234.5", 1234.5f)]
        [InlineData("12abc", 7f)]
        public void StringToFloat(string text, float expected)
        {
            // The variable starts at 7 so that a failed parse is visible. "1,234.5" becomes
            // 1234.5, with the comma read as a group separator. "12abc" leaves 7 unchanged rather
            // than taking the leading 12.
            var value = new FsmFloat("Value") { Value = 7 };
            Run(new ConvertStringToFloat { floatVariable = value, stringValue = text });
            Assert.Equal(expected, value.Value);
        }

        [Fact]
        public void SaveLoad_RoundTripThroughFilter()
        {
            // The save sets no filter, so every global is written, including arrays of Color and
            // bool. The load then uses a filter and restores only included names, so Kept returns
            // to 3 while Skipped stays 0.
            var kept = Global(new FsmInt("Kept") { Value = 3 });
            var skipped = Global(new FsmInt("Skipped") { Value = 4 });
            var spot = Global(new FsmVector3("Spot") { Value = new Vector3(1, 2, 3) });
            var tints = Global(new FsmArray("Tints") { Values = new object[] { new Color(0.1f, 0.2f, 0.3f, 0.4f) } });
            var flags = Global(new FsmArray("Flags") { ElementType = VariableType.Bool, Values = new object[] { true, false } });
            // A GameObject global is present while saving, and the save must still reach "Saved".
            Global(new FsmGameObject("Hero") { Value = new GameObject("Hero") });
            Assert.Equal("Saved", Run(Save(1), "Saved").Fsm.ActiveStateName);
            kept.Value = skipped.Value = 0;
            spot.Value = Vector3.zero;
            tints.Values = flags.Values = null;
            // SaveChanges is called after clearing Flags so that its typed bool storage is emptied
            // too. The restored boolValues can then come only from the loaded data.
            flags.SaveChanges();
            var filter = Filter(("Kept", true), ("Skipped", false), ("Spot", true), ("Tints", true), ("Flags", true));
            Run(new PMLoadGame { slotID = 1, filter = filter, isGameplay = false });
            Assert.Equal((3, 0), (kept.Value, skipped.Value));
            Assert.Equal(new Vector3(1, 2, 3), spot.Value);
            Assert.Equal(new object[] { new Color(0.1f, 0.2f, 0.3f, 0.4f) }, tints.Values);
            // Flags is checked through boolValues, its typed storage, so the load must fill that
            // storage as well as Values.
            Assert.Equal(new[] { true, false }, flags.boolValues);
        }

        [Fact]
        public void SaveGame_UnwritableFolder_SendsIsFailure()
        {
            // A plain file named blocker is created and the save path is placed beneath it, so no
            // directory can be created there. The save must report this through isFailure.
            string blocker = Path.Combine(Folder, "blocker");
            File.WriteAllText(blocker, "");
            Application.persistentDataPath = Path.Combine(blocker, "saves");
            Assert.Equal("Failed", Run(Save(1), "Saved", "Failed").Fsm.ActiveStateName);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void LoadGame_MissingOrUnreadableSlot_ChangesNothing(bool unreadable)
        {
            // Slot 2 is either absent or holds text that is not a valid save. In both cases the
            // load must still finish and leave the globals, sceneToLoad and currentSaveCount
            // unchanged.
            if (unreadable)
            {
                File.WriteAllText(Path.Combine(Folder, "save2.sav"), "not a save");
            }
            var crows = Global(new FsmInt("Crows") { Value = 5 });
            var scene = new FsmString("Scene") { Value = "Menu" };
            CrowCountrySave.currentSaveCount = 6;
            var fsm = Run(new PMLoadGame { slotID = 2, sceneToLoad = scene }, "FINISHED");
            Assert.Equal(("FINISHED", 5, "Menu", 6), (fsm.Fsm.ActiveStateName, crows.Value, scene.Value, CrowCountrySave.currentSaveCount));
        }

        [Fact]
        public void LoadGame_FromBundledBytes_RestartsCount()
        {
            // The slot file is written, read back as raw bytes into a TextAsset and then deleted,
            // so the load can only succeed by reading bytesToLoad. The slot stored number 5, yet
            // the count afterwards is 0, so loading bundled bytes resets currentSaveCount.
            var crows = Global(new FsmInt("Crows") { Value = 9 });
            CrowCountrySave.currentSaveCount = 4;
            CrowCountrySave.SaveToSlot(1, CrowCountrySave.GlobalsToBytes(null), "Intro", "Start", true);
            var bundled = new TextAsset(File.ReadAllBytes(Path.Combine(Folder, "save1.sav")));
            CrowCountrySave.DeleteSlot(1);
            crows.Value = 0;
            var scene = new FsmString("Scene");
            Run(new PMLoadGame { slotID = 1, sceneToLoad = scene, bytesToLoad = bundled });
            Assert.Equal((9, "Intro", 0), (crows.Value, scene.Value, CrowCountrySave.currentSaveCount));
        }

        /// <summary>
        /// 100,300,200 loads slot 2 as the newest. 300,300,100 is a tie, and the lower slot 1 wins.
        /// 0,0,0 writes no files and sends noData.
        /// </summary>
        [Theory]
        [InlineData(100, 300, 200, 2)]
        [InlineData(300, 300, 100, 1)]
        [InlineData(0, 300, 300, 2)]
        [InlineData(100, 0, 400, 3)]
        [InlineData(0, 0, 0, 0)]
        public void LoadLatestSlot_PicksNewest_LowerSlotOnTie(int t1, int t2, int t3, int expected)
        {
            // Slot files are written directly with BinaryFormatter so that each can carry any
            // lastSaveTime, and a time of 0 means the file is not created. Each slot records its
            // own number in Marker, the scene "S" plus the slot, and a save number of ten times
            // the slot. Each asserted value therefore identifies the loaded slot.
            var marker = Global(new FsmInt("Marker"));
            int[] times = { t1, t2, t3 };
            for (int slot = 1; slot <= 3; slot++)
            {
                if (times[slot - 1] == 0)
                {
                    continue;
                }
                marker.Value = slot;
                var data = new CrowCountrySaveSlot
                {
                    globalVarsBytes = CrowCountrySave.GlobalsToBytes(null), lastSavePointScene = "S" + slot,
                    lastSaveTime = times[slot - 1], lastSaveNumber = slot * 10
                };
                // The using declaration closes each file at the end of its loop pass, before the
                // next slot is written or the load reads it.
                using var file = File.Create(Path.Combine(Folder, "save" + slot + ".sav"));
#pragma warning disable SYSLIB0011
                new BinaryFormatter().Serialize(file, data);
#pragma warning restore SYSLIB0011
            }
            marker.Value = 0;
            CrowCountrySave.currentSaveCount = 0;
            var scene = new FsmString("Scene") { Value = "S0" };
            var latest = new PMLoadLatestSlot { sceneToLoad = scene, loadedData = new FsmEvent("Loaded"), noData = new FsmEvent("None") };
            var fsm = Run(latest, "Loaded", "None");
            // An expected value of 0 doubles as the no-data case. Marker 0, scene "S0" and count 0
            // equal the values set before the load, so nothing was changed.
            Assert.Equal((expected == 0 ? "None" : "Loaded", expected, "S" + expected, expected * 10),
                (fsm.Fsm.ActiveStateName, marker.Value, scene.Value, CrowCountrySave.currentSaveCount));
        }

        [Fact]
        public void SaveCount_FollowsGameplaySavesAndLoads()
        {
            // Two gameplay saves from 0 store 1 and 2. The non-gameplay save to slot 3 stores the
            // current count, 2, without raising it. Loading with false leaves the count at 9,
            // while loading slot 1 with true sets it to that slot's number, 1.
            CrowCountrySave.currentSaveCount = 0;
            byte[] bytes = CrowCountrySave.GlobalsToBytes(null);
            CrowCountrySave.SaveToSlot(1, bytes, "A", "a", true);
            CrowCountrySave.SaveToSlot(2, bytes, "A", "a", true);
            CrowCountrySave.SaveToSlot(3, bytes, "A", "a", false);
            CrowCountrySave.currentSaveCount = 9;
            Assert.Equal(new[] { 1, 2, 2 }, new[] { 1, 2, 3 }.Select(s => CrowCountrySave.LoadFromSlot(s, false).lastSaveNumber));
            Assert.Equal(9, CrowCountrySave.currentSaveCount);
            CrowCountrySave.LoadFromSlot(1, true);
            Assert.Equal(1, CrowCountrySave.currentSaveCount);
        }

        [Fact]
        public void Filter_GrabAgain_KeepsChoicesAndAddsNewGlobals()
        {
            // After A is excluded by hand, grabbing again must keep that choice. It must also add
            // C as included and B as excluded because B is a GameObject global, then re-sort so B
            // falls between A and C.
            Global(new FsmInt("A"));
            var filter = ScriptableObject.CreateInstance<PMGlobalVarFilter>();
            filter.GrabGlobals(true);
            filter.globalVars[0].include = false;
            Global(new FsmInt("C"));
            Global(new FsmGameObject("B"));
            filter.GrabGlobals(true);
            Assert.Equal(new[] { ("A", false), ("B", false), ("C", true) }, filter.globalVars.Select(v => (v.name, v.include)));
        }

        [Theory]
        [InlineData(GlobalBoolLogic.AND, false)]
        [InlineData(GlobalBoolLogic.OR, true)]
        public void BoolsToState_MixedValues_FollowTheLogic(GlobalBoolLogic logic, bool mixed)
        {
            // The list includes a name with no matching global. With On true and Off false, AND
            // turns on whenFalse and OR turns on whenTrue.
            var on = Global(new FsmBool("On") { Value = true });
            Global(new FsmBool("Off"));
            GameObject whenTrue = new GameObject("WhenTrue"), whenFalse = new GameObject("WhenFalse");
            var host = Inactive("Host");
            var state = host.AddComponent<PMGlobalBoolsToState>();
            state.type = logic;
            state.pmGlobalBools = new[] { "Missing", "On", "Off" }.Select(n => new GlobalBool { pmGlobalBool = n }).ToList();
            state.statesTrue = new List<GameObject> { whenTrue };
            state.statesFalse = new List<GameObject> { whenFalse };
            host.SetActive(true);
            StandInEngine.Frame();
            Assert.Equal((mixed, !mixed), (whenTrue.activeSelf, whenFalse.activeSelf));
            // Once On is false as well, OR also selects whenFalse, so the name with no global is
            // not counted as true.
            on.Value = false;
            StandInEngine.Frame();
            Assert.Equal((false, true), (whenTrue.activeSelf, whenFalse.activeSelf));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void IntToState_OutOfRangeTurnsAllOff(bool disableFirst)
        {
            // Index 1 shows group b. 5 is past the last group, so every group is turned off, and 0
            // shows a. The result is the same with disableFirst on or off.
            var index = Global(new FsmInt("Index") { Value = 1 });
            GameObject a = new GameObject("A"), b = new GameObject("B");
            var state = Add<PMGlobalIntToState>();
            state.pmGlobalInt = "Index";
            state.disableFirst = disableFirst;
            state.states = new List<StateGroup> { new StateGroup { gameObjects = new List<GameObject> { a } }, new StateGroup { gameObjects = new List<GameObject> { b } } };
            StandInEngine.Frame();
            Assert.Equal((false, true), (a.activeSelf, b.activeSelf));
            index.Value = 5;
            StandInEngine.Frame();
            Assert.Equal((false, false), (a.activeSelf, b.activeSelf));
            index.Value = 0;
            StandInEngine.Frame();
            Assert.Equal((true, false), (a.activeSelf, b.activeSelf));
        }
    }
}
