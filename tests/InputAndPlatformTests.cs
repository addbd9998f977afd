/*
 * Drives the game's input, controller-detection, display and store components through
 * StandInEngine frames and checks what they leave behind. The checked results are the active
 * keyboard layout and its key reads, keyboard-versus-pad detection, controller type, combat maps,
 * prompt sprites, speedrun chords, cursor lock, screen size and achievements. Most tests set
 * PlayMaker globals such as Control Mode or SETTINGSKeyboardBind, add a component, step frames and
 * then read static state or an FSM's active state. Static fields such as
 * CrowCountryKeyMap.currentMap are set at the start of a test because they keep their values
 * between tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Code.com.dravevik.crowcountry;
using Code.com.dravevik.general.apis;
using com.dravevik.crowcountry;
using com.dravevik.general.utils;
using com.dravevik.playmaker;
using HutongGames.PlayMaker;
using Rewired;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameScripts.Tests
{
    public class InputAndPlatformTests : EngineTest
    {
        /// <summary>
        /// Builds an FSM whose Start state runs the given action and has, for each event name, a
        /// transition to a new state of that same name. ActiveStateName after a frame therefore
        /// names the event the action sent.
        /// </summary>
        private static PlayMakerFSM Fsm(FsmStateAction action, params string[] events)
        {
            PlayMakerFSM fsm = Add<PlayMakerFSM>("Fsm");
            FsmState start = fsm.Fsm.AddState("Start", action);
            foreach (string e in events)
            {
                start.AddTransition(e, e);
                fsm.Fsm.AddState(e);
            }
            return fsm;
        }

        /// <summary>
        /// The object is created inactive before the component is added, so the test can fill
        /// fields before the component wakes. The caller activates go afterwards.
        /// </summary>
        private static T Inactive<T>(out GameObject go) where T : Component
        {
            go = new GameObject("Test");
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        [Fact]
        public void KeyboardLayouts()
        {
            // Starts from CLASSIC with isKeyboard false. One frame of CrowCountryKeyMapCheck with
            // bind 1 and Control Mode 3 switches to MOUSE and marks keyboard use.
            CrowCountryKeyMap.currentMap = CrowCountryKeyMap.CLASSIC;
            CrowCountryKeyMap.isKeyboard = false;
            FsmInt bind = Global(new FsmInt("SETTINGSKeyboardBind") { Value = 1 });
            FsmInt mode = Global(new FsmInt("Control Mode") { Value = 3 });
            Add<CrowCountryKeyMapCheck>();
            StandInEngine.Frame();
            Assert.Same(CrowCountryKeyMap.MOUSE, CrowCountryKeyMap.currentMap);
            Assert.True(CrowCountryKeyMap.isKeyboard);

            // Bind 2 selects ORIGINAL, where L reads as both CONFIRM and COMBAT_SHOOT. The press
            // is a KeyDown only on its first frame and a held key on the next.
            bind.Value = 2;
            Input.PressKey(KeyCode.L);
            StandInEngine.Frame();
            CrowCountryKeyMap map = CrowCountryKeyMap.currentMap;
            Assert.Same(CrowCountryKeyMap.ORIGINAL, map);
            Assert.True(map.GetKeyDown(CrowCountryAction.CONFIRM) && map.GetAnyKeyDown());
            StandInEngine.Frame();
            Assert.True(map.GetKey(CrowCountryAction.COMBAT_SHOOT) && map.GetAnyKey());
            Assert.False(map.GetKeyDown(CrowCountryAction.CONFIRM) || map.GetAnyKeyUp());
            // Releasing L gives a KeyUp on the following frame, and Control Mode 0 clears
            // isKeyboard in that same frame.
            Input.ReleaseKey(KeyCode.L);
            mode.Value = 0;
            StandInEngine.Frame();
            Assert.True(map.GetKeyUp(CrowCountryAction.CONFIRM) && map.GetAnyKeyUp());
            Assert.False(map.GetKey(CrowCountryAction.CONFIRM) || CrowCountryKeyMap.isKeyboard);
            // The same key guesses differently by context: K is CANCEL in menus but COMBAT_RELOAD
            // in play.
            Assert.Equal(CrowCountryAction.CANCEL, CrowCountryKeyMap.GuessActionMenu(KeyCode.K));
            Assert.Equal(CrowCountryAction.COMBAT_RELOAD, CrowCountryKeyMap.GuessActionGameplay(KeyCode.K));
        }

        // The layout starts as ORIGINAL; an unknown setting keeps it.
        [Theory]
        [InlineData(0, KeyCode.S, CrowCountryAction.CANCEL, CrowCountryAction.MOVE_DOWN)]
        [InlineData(1, KeyCode.Q, CrowCountryAction.MENU_3, CrowCountryAction.CAM_LEFT)]
        [InlineData(7, KeyCode.K, CrowCountryAction.CANCEL, CrowCountryAction.MOVE_DOWN)]
        public void KeyLayouts_ReadEachKeyAsTheChosenLayoutsActions(int layout, KeyCode key, CrowCountryAction on, CrowCountryAction off)
        {
            // The first frame, with bind 2, puts ORIGINAL in place; the second frame applies the
            // tested layout. Layout 0 reads S as CANCEL and layout 1 reads Q as MENU_3. The
            // unknown 7 leaves ORIGINAL, where K is CANCEL, and NONE is not pressed in any row.
            CrowCountryKeyMap.currentMap = CrowCountryKeyMap.CLASSIC;
            FsmInt bind = Global(new FsmInt("SETTINGSKeyboardBind") { Value = 2 });
            Add<CrowCountryKeyMapCheck>();
            StandInEngine.Frame();
            bind.Value = layout;
            Input.PressKey(key);
            StandInEngine.Frame();
            Assert.True(CrowCountryKeyMap.currentMap.GetKeyDown(on));
            Assert.False(CrowCountryKeyMap.currentMap.GetKeyDown(off));
            Assert.False(CrowCountryKeyMap.currentMap.GetKeyDown(CrowCountryAction.NONE));
        }

        /// <summary>
        /// Rows show a key keeping one action in both contexts (F), a key with a gameplay action
        /// only (RightShift is RUN), and Escape mapping to NONE in both.
        /// </summary>
        [Theory]
        [InlineData(KeyCode.L, CrowCountryAction.CONFIRM, CrowCountryAction.COMBAT_SHOOT)]
        [InlineData(KeyCode.J, CrowCountryAction.MENU_4, CrowCountryAction.TORCH)]
        [InlineData(KeyCode.F, CrowCountryAction.FULLSCREEN, CrowCountryAction.FULLSCREEN)]
        [InlineData(KeyCode.RightShift, CrowCountryAction.NONE, CrowCountryAction.RUN)]
        [InlineData(KeyCode.Escape, CrowCountryAction.NONE, CrowCountryAction.NONE)]
        public void GuessAction_MapsKeysByMenuOrGameplay(KeyCode key, CrowCountryAction menu, CrowCountryAction gameplay)
        {
            Assert.Equal(menu, CrowCountryKeyMap.GuessActionMenu(key));
            Assert.Equal(gameplay, CrowCountryKeyMap.GuessActionGameplay(key));
        }

        [Fact]
        public void KeyboardOrController()
        {
            // A pad button press turns the static isKeyboard from true to false within one frame.
            CrowCountryKeyMap.currentMap = CrowCountryKeyMap.CLASSIC;
            KeyboardOrControllerCheck.isKeyboard = true;
            Add<KeyboardOrControllerCheck>();
            ReInput.players.GetPlayer(0).PressButton();
            StandInEngine.Frame();
            Assert.False(KeyboardOrControllerCheck.isKeyboard);

            // The Start action sees pad input and sends PAD. The PAD state runs its action every
            // frame, so a later D press moves the FSM to KB in the frame that isKeyboard turns
            // true.
            PlayMakerFSM fsm = Fsm(new PMKeyboardOrController { isKeyboard = new FsmEvent("KB"), isController = new FsmEvent("PAD") }, "KB");
            fsm.Fsm.States[0].AddTransition("PAD", "PAD");
            fsm.Fsm.AddState("PAD", new PMKeyboardOrController { isKeyboard = new FsmEvent("KB"), isController = new FsmEvent("PAD"), everyFrame = true }).AddTransition("KB", "KB");
            StandInEngine.Frame();
            Assert.Equal("PAD", fsm.Fsm.ActiveStateName);
            Input.PressKey(KeyCode.D);
            StandInEngine.Frame();
            Assert.True(KeyboardOrControllerCheck.isKeyboard);
            Assert.Equal("KB", fsm.Fsm.ActiveStateName);

            // PMKeyOrCon shows keyboardObjects and hides controllerObjects under Control Mode 3,
            // and swaps them one frame after the mode becomes 1.
            FsmInt mode = Global(new FsmInt("Control Mode") { Value = 3 });
            GameObject keys = new GameObject("Keys"), pads = new GameObject("Pads");
            PMKeyOrCon shower = Inactive<PMKeyOrCon>(out GameObject go);
            shower.keyboardObjects = new List<GameObject> { keys };
            shower.controllerObjects = new List<GameObject> { pads };
            go.SetActive(true);
            StandInEngine.Frame();
            Assert.True(keys.activeSelf && !pads.activeSelf);
            mode.Value = 1;
            StandInEngine.Frame();
            Assert.True(!keys.activeSelf && pads.activeSelf);
        }

        // A pad press wins over a key in the same frame; a key must be bound in the current layout.
        [Theory]
        [InlineData(true, false, true, KeyCode.None, false)]
        [InlineData(true, true, false, KeyCode.D, false)]
        [InlineData(false, false, false, KeyCode.Z, false)]
        public void KeyboardOrController_PadBeatsKeysAndUnboundKeysAreIgnored(bool before, bool button, bool negative, KeyCode key, bool after)
        {
            // Row 1: a negative pad press alone turns keyboard off. Row 2: a button and the bound
            // D in one frame still end on pad. Row 3: Z is not bound in CLASSIC, so false stays
            // false.
            CrowCountryKeyMap.currentMap = CrowCountryKeyMap.CLASSIC;
            KeyboardOrControllerCheck.isKeyboard = before;
            Add<KeyboardOrControllerCheck>();
            if (button) ReInput.players.GetPlayer(0).PressButton();
            if (negative) ReInput.players.GetPlayer(0).PressNegativeButton();
            if (key != KeyCode.None) Input.PressKey(key);
            StandInEngine.Frame();
            Assert.Equal(after, KeyboardOrControllerCheck.isKeyboard);
        }

        [Fact]
        public void ControllerTypeOfConnectedPad()
        {
            // A joystick with a DualSense name makes PMControllerType send isPlayStation on the
            // first frame.
            ReInput.ConnectJoystick("Sony DualSense Wireless Controller");
            PlayMakerFSM fsm = Fsm(new PMControllerType { isPlayStation = new FsmEvent("PS"), isOther = new FsmEvent("OTHER") }, "PS", "OTHER");
            StandInEngine.Frame();
            Assert.Equal("PS", fsm.Fsm.ActiveStateName);
        }

        // Steam Input's first pad decides first; otherwise joystick 0's name, or joystick 1's when 0 has none.
        [Theory]
        [InlineData(InputType.PS4Controller, null, null, "PS")]
        [InlineData(InputType.XBoxOneController, "DUALSHOCK 4", null, "PS")]
        [InlineData(InputType.Unknown, "", "Sony Computer Entertainment", "PS")]
        [InlineData(InputType.Unknown, "Xbox One For Windows", "Sony", "OTHER")]
        [InlineData(InputType.Unknown, null, null, "OTHER")]
        public void ControllerType_ChecksSteamThenJoystickNames(InputType steam, string joy0, string joy1, string expected)
        {
            // Steam is started only for a known Steam Input type, so the Unknown rows test
            // joystick names alone. Row 2 shows that an Xbox Steam type still lets joystick 0's
            // name answer PS. Row 3 shows that joystick 0's empty name falls through to joystick
            // 1.
            if (steam != InputType.Unknown)
            {
                SteamClient.Init(480);
                SteamInput.ConnectController(steam);
            }
            if (joy0 != null) ReInput.ConnectJoystick(joy0);
            if (joy1 != null) ReInput.ConnectJoystick(joy1);
            PlayMakerFSM fsm = Fsm(new PMControllerType { isPlayStation = new FsmEvent("PS"), isOther = new FsmEvent("OTHER") }, "PS", "OTHER");
            StandInEngine.Frame();
            Assert.Equal(expected, fsm.Fsm.ActiveStateName);
        }

        [Fact]
        public void CombatControlMaps()
        {
            // While SETTINGSCombatControls is false, the first frame loads no joystick map and the
            // second loads Default/Modern. Setting it true swaps to Default/Default, and a pad
            // connected later gets that map with no frame stepped.
            FsmBool classic = Global(new FsmBool("SETTINGSCombatControls") { Value = false });
            Joystick pad = ReInput.ConnectJoystick("Pad");
            Player.PlayerControllerHelper.MapHelper maps = ReInput.players.GetPlayer(0).controllers.maps;
            Add<CombatControlMap>();
            StandInEngine.Frame();
            Assert.Empty(maps.LoadedMaps(ControllerType.Joystick, pad.id));
            StandInEngine.Frame();
            Assert.Equal(new[] { "Default/Modern" }, maps.LoadedMaps(ControllerType.Joystick, pad.id));
            classic.Value = true;
            StandInEngine.Frame();
            Assert.Equal(new[] { "Default/Default" }, maps.LoadedMaps(ControllerType.Joystick, pad.id));
            Joystick second = ReInput.ConnectJoystick("Second");
            Assert.Equal(new[] { "Default/Default" }, maps.LoadedMaps(ControllerType.Joystick, second.id));
        }

        /// <summary>
        /// Seven lists of 31 distinct sprites let Assert.Same pin both the list index and the slot.
        /// The icon's sprite is already set when first checked, before any frame runs.
        /// </summary>
        private static UIButtonIcon Icon(UIButtonFunction function, out List<ControllerSprites> lists)
        {
            lists = Enumerable.Range(0, 7).Select(_ => new ControllerSprites { sprites = Enumerable.Range(0, 31).Select(__ => new Sprite()).ToList() }).ToList();
            UIButtonIcon icon = Inactive<UIButtonIcon>(out GameObject go);
            icon.function = function;
            icon.image = go.AddComponent<Image>();
            icon.spriteLists = lists;
            icon.oldFunctions = new List<GameObject>();
            go.SetActive(true);
            return icon;
        }

        [Fact]
        public void ButtonPromptIcons()
        {
            // Trace of the fact: mode 0 with classic controls shows shoot from list 0 slot 8, and
            // modern moves it to slot 3. Mode 1 with shoot and reload swapped gives list 1 slot 6.
            // Mode 3 with bind 1 uses keyboard list 6 at slot 3.
            FsmInt mode = Global(new FsmInt("Control Mode") { Value = 0 });
            FsmBool modern = Global(new FsmBool("SETTINGSCombatControls"));
            FsmInt bind = Global(new FsmInt("SETTINGSKeyboardBind"));
            FsmBool swap = Global(new FsmBool("SETTINGSShootReload"));
            UIButtonIcon icon = Icon(UIButtonFunction.COMBAT_SHOOT, out List<ControllerSprites> lists);
            Assert.Same(lists[0].sprites[8], icon.image.sprite);
            modern.Value = true;
            StandInEngine.Frame();
            Assert.Same(lists[0].sprites[3], icon.image.sprite);
            swap.Value = true;
            mode.Value = 1;
            StandInEngine.Frame();
            Assert.Same(lists[1].sprites[6], icon.image.sprite);
            mode.Value = 3;
            bind.Value = 1;
            StandInEngine.Frame();
            Assert.Same(lists[6].sprites[3], icon.image.sprite);
        }

        // Keyboard binds 0/1 use lists 5/6, others the mode's list; shoot and reload trade slots when swapped.
        [Theory]
        [InlineData(UIButtonFunction.COMBAT_RELOAD, 2, false, false, 0, 2, 10)]
        [InlineData(UIButtonFunction.COMBAT_RELOAD, 2, false, true, 0, 2, 8)]
        [InlineData(UIButtonFunction.COMBAT_SHOOT, 0, false, true, 0, 0, 10)]
        [InlineData(UIButtonFunction.COMBAT_RAISE_WEAPON, 1, false, false, 0, 1, 9)]
        [InlineData(UIButtonFunction.COMBAT_RELOAD, 3, false, true, 0, 5, 6)]
        [InlineData(UIButtonFunction.MAP, 3, false, false, 2, 3, 13)]
        public void ButtonPromptIcons_PickListAndSlot(UIButtonFunction function, int mode, bool modern, bool swap, int bind, int list, int slot)
        {
            // Swapping sends RELOAD to slot 8, shoot's classic slot (row 2), and SHOOT to slot 10,
            // reload's (row 3). Mode 3 with bind 0 uses list 5, while bind 2 keeps mode 3's own
            // list 3.
            Global(new FsmInt("Control Mode") { Value = mode });
            Global(new FsmBool("SETTINGSCombatControls") { Value = modern });
            Global(new FsmInt("SETTINGSKeyboardBind") { Value = bind });
            Global(new FsmBool("SETTINGSShootReload") { Value = swap });
            UIButtonIcon icon = Icon(function, out List<ControllerSprites> lists);
            Assert.Same(lists[list].sprites[slot], icon.image.sprite);
        }

        [Fact]
        public void SpeedrunSkipChords()
        {
            // Zeroes the two private static last-checked-frame fields, so frame numbers left by
            // earlier tests do not affect this one.
            foreach (string field in new[] { "_lastFrameCheckedSkip", "_lastFrameCheckedSkipCancel" })
                typeof(CrowCountrySpeedrun).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 0);
            // Alpha2 alone is not the skip chord; with Alpha4 also held it is.
            Input.PressKey(KeyCode.Alpha2);
            StandInEngine.Frame();
            Assert.False(CrowCountrySpeedrun.IsSkipButtonDown());
            Input.PressKey(KeyCode.Alpha4);
            StandInEngine.Frame();
            Assert.True(CrowCountrySpeedrun.IsSkipButtonDown());
            // While skip is held, the fake confirm and cancel alternate. The first frame has
            // confirm down and cancel up, and the next has cancel down and confirm up.
            Assert.True(CrowCountrySpeedrun.FakeConfirmButtonDown() && CrowCountrySpeedrun.FakeCancelButtonUp());
            StandInEngine.Frame();
            Assert.True(CrowCountrySpeedrun.IsSkipButtonDown());
            Assert.True(CrowCountrySpeedrun.FakeCancelButtonDown() && CrowCountrySpeedrun.FakeConfirmButtonUp());
            Input.ReleaseKey(KeyCode.Alpha2);
            Input.ReleaseKey(KeyCode.Alpha4);
            // Alpha5 alone is not skip-cancel, but Alpha5 with Alpha3 is, and that chord does not
            // count as skip.
            Input.PressKey(KeyCode.Alpha5);
            StandInEngine.Frame();
            Assert.False(CrowCountrySpeedrun.IsSkipCancelButtonDown());
            Input.PressKey(KeyCode.Alpha3);
            StandInEngine.Frame();
            Assert.False(CrowCountrySpeedrun.IsSkipButtonDown());
            Assert.True(CrowCountrySpeedrun.IsSkipCancelButtonDown());
        }

        [Fact]
        public void HideMouseCursor()
        {
            // With mapping on and the MOUSE layout, HideMouse hides and locks the cursor.
            // Switching to ORIGINAL unlocks it on the next frame.
            CrowCountryKeyMap.useMapping = true;
            CrowCountryKeyMap.currentMap = CrowCountryKeyMap.MOUSE;
            Add<HideMouse>();
            StandInEngine.Frame();
            Assert.False(Cursor.visible);
            Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
            CrowCountryKeyMap.currentMap = CrowCountryKeyMap.ORIGINAL;
            StandInEngine.Frame();
            Assert.Equal(CursorLockMode.None, Cursor.lockState);
        }

        /// <summary>
        /// Pairs up the flat width,height list and gives each entry refresh rate 60 plus its index.
        /// The repeated 1920x1080 at indices 0 and 4 therefore becomes two entries, at 60 and 64.
        /// </summary>
        private static UnityEngine.Resolution[] Sizes(params int[] wh)
        {
            return Enumerable.Range(0, wh.Length / 2).Select(i => new UnityEngine.Resolution { width = wh[2 * i], height = wh[2 * i + 1], refreshRate = 60 + i }).ToArray();
        }

        [Fact]
        public void FullscreenAndResolution()
        {
            // Windowed is requested on a 2560x1440 display. The mode changes within five frames
            // while the width is still 800, and the size follows on the sixth frame as the listed
            // 1920x1080.
            Screen.currentResolution = Sizes(2560, 1440)[0];
            Screen.resolutions = Sizes(1920, 1080, 2560, 1440, 1920, 1200, 1600, 900, 1920, 1080, 1280, 720);
            Screen.SetResolution(800, 600, FullScreenMode.FullScreenWindow);
            Fsm(new PMFullscreen { fullscreen = false });
            StandInEngine.Frames(5);
            Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
            Assert.Equal(800, Screen.width);
            StandInEngine.Frame();
            Assert.Equal((1920, 1080), (Screen.width, Screen.height));
        }

        // With no 16:9 size listed, the largest 16:9 fitting the display (less 100 px when windowed) is used.
        [Theory]
        [InlineData(true, 3440, 1440, new[] { 1920, 1080, 3440, 1440, 2560, 1440 }, 2560, 1440)]
        [InlineData(true, 1920, 1200, new[] { 1680, 1050, 1920, 1200 }, 1920, 1080)]
        [InlineData(true, 2560, 1080, new[] { 2560, 1080 }, 1920, 1080)]
        [InlineData(false, 1920, 1200, new[] { 1920, 1200 }, 1820, 1023)]
        [InlineData(false, 1920, 1080, new[] { 1920, 1200 }, 1742, 980)]
        public void Resolution_ChoosesLargest16By9OrFitsOne(bool full, int w, int h, int[] sizes, int expectedW, int expectedH)
        {
            // On a windowed 1920x1200 display the area is 1820x1100, and width 1820 gives
            // 1820*9/16 = 1023.75, kept as 1023. On a windowed 1920x1080 display the area is
            // 1820x980; 1820 would need 1023.75 rows, so height 980 gives 980*16/9 = 1742.2, kept
            // as 1742. The starting mode is always the opposite of the requested one.
            Screen.currentResolution = Sizes(w, h)[0];
            Screen.resolutions = Sizes(sizes);
            Screen.SetResolution(640, 360, full ? FullScreenMode.Windowed : FullScreenMode.FullScreenWindow);
            Fsm(new PMFullscreen { fullscreen = full });
            StandInEngine.Frames(6);
            Assert.Equal((expectedW, expectedH), (Screen.width, Screen.height));
        }

        // On the default 1920x1080 display, fullscreen after windowed sets the display's size back.
        [Fact]
        public void Fullscreen_AfterWindowedSetsTheLargestMode()
        {
            // Windowed on this display is expected to settle at 1600x900; fullscreen then gives
            // 1920x1080 in FullScreenWindow mode.
            Fsm(new PMFullscreen { fullscreen = false });
            StandInEngine.Frames(6);
            Assert.Equal((1600, 900), (Screen.width, Screen.height));
            Fsm(new PMFullscreen { fullscreen = true });
            StandInEngine.Frames(6);
            Assert.Equal((FullScreenMode.FullScreenWindow, 1920, 1080), (Screen.fullScreenMode, Screen.width, Screen.height));
        }

        [Fact]
        public void PlatformString()
        {
            FsmString platform = new FsmString("platform");
            Fsm(new PMGetPlatform { platformString = platform });
            StandInEngine.Frame();
            Assert.Equal(OperatingSystem.IsMacOS() ? "mac" : "win", platform.Value);
        }

        /// <summary>
        /// TrophyArray holds 16 bools with only index 3 true, and the achievement ids run from
        /// ACH_0 to ACH_15. Both components are added while inactive so steamFullGameID and
        /// steamIDs are set before they wake.
        /// </summary>
        private static void StartStore()
        {
            FsmArray trophies = Global(new FsmArray("TrophyArray") { ElementType = VariableType.Bool });
            trophies.Values = Enumerable.Range(0, 16).Select(i => (object)(i == 3)).ToArray();
            PlatformAPI platform = Inactive<PlatformAPI>(out GameObject go);
            platform.steamFullGameID = 1234;
            go.AddComponent<CrowCountryAchievements>().steamIDs = Enumerable.Range(0, 16).Select(i => "ACH_" + i).ToList();
            go.SetActive(true);
        }

        [Fact]
        public void StoreAndAchievements()
        {
            StartStore();
            // Activation alone logs in to Steam. After 32 frames only ACH_3 is set, and
            // PMShowSteamPage opens the store overlay for steamFullGameID.
            Assert.True(SteamClient.IsValid && PlatformAPI.api.IsLoggedIn());
            StandInEngine.Frames(32);
            Assert.True(new Achievement("ACH_3").State);
            Assert.False(new Achievement("ACH_2").State);
            Fsm(new PMShowSteamPage());
            StandInEngine.Frame();
            Assert.Equal(1234u, SteamFriends.LastStoreOverlayAppId);
        }

        [Fact]
        public void Achievements_AreSubmittedOnceOnly()
        {
            StartStore();
            StandInEngine.Frames(32);
            // Clearing ACH_3 after it was sent and waiting 400 frames shows it is not sent again
            // while TrophyArray still marks it.
            new Achievement("ACH_3").Clear();
            StandInEngine.Frames(400);
            Assert.False(new Achievement("ACH_3").State);
        }
    }
}
