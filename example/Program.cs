// The engine's part, played on the stand-ins: it sets up what the Unity editor and player would
// (globals, the addressable prefab, a scene), runs frames, and prints what the game's classes did.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Code.com.dravevik.crowcountry;
using Code.com.dravevik.general.animation;
using Code.com.dravevik.general.apis;
using com.dravevik.crowcountry;
using com.dravevik.general.localisation;
using com.dravevik.general.text;
using com.dravevik.general.transform;
using com.dravevik.playmaker;
using HutongGames.PlayMaker;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;

/// <summary>
/// Each printed block reads state left by the frames or events just before it, so the steps in Main
/// only make sense in their written order; the private helpers build objects and turn game state
/// into printable strings.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Persistent data in a fresh folder of this run; a fixed seed so a run repeats.
        string dataPath = Path.Combine(Path.GetTempPath(), "crowcountry-example-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dataPath);
        Application.persistentDataPath = dataPath;
        UnityEngine.Random.InitState(1984);

        // The PlayMaker globals the scripts read (PlayMaker's globals asset).
        FsmVariables globals = FsmVariables.GlobalVariables;
        // The returned variables are kept so Main can change these globals directly between
        // frames.
        FsmInt keyboardBind = globals.Add(new FsmInt("SETTINGSKeyboardBind") { Value = 0 });
        globals.Add(new FsmInt("Control Mode") { Value = 3 });
        globals.Add(new FsmBool("SETTINGSCombatControls") { Value = true });
        FsmBool shootReload = globals.Add(new FsmBool("SETTINGSShootReload") { Value = false });
        object[] trophies = new object[16];
        for (int i = 0; i < trophies.Length; i++)
        {
            // Boxed bools, true only at 2 and 5, so Globals first prints TrophyArray as
            // [0010010000000000]; setting entry 9 later makes it [0010010001000000].
            trophies[i] = i == 2 || i == 5;
        }
        FsmArray trophyArray = globals.Add(new FsmArray("TrophyArray") { ElementType = VariableType.Bool, Values = trophies });
        FsmFloat groundHeight = globals.Add(new FsmFloat("GroundHeight") { Value = 0.25f });
        FsmGameObject levelParent = globals.Add(new FsmGameObject("Level Parent"));
        FsmInt crystalCrows = globals.Add(new FsmInt("CrystalCrows") { Value = 3 });
        // Empty here; after the first frame Main expects it to hold a character whose parent
        // carries a CharacterAndCamera.
        FsmGameObject player = globals.Add(new FsmGameObject("Player"));

        // The addressable prefab: a CharacterAndCamera whose fields point at its own children.
        GameObject prefab = new GameObject("CharacterCameraPrefab");
        // Kept inactive, so the components on the template itself do not run while it stays so.
        prefab.SetActive(false);
        GameObject character = Child("Character", prefab.transform);
        character.AddComponent<AudioSource>();
        SetPMGlobalGameObject setPlayer = character.AddComponent<SetPMGlobalGameObject>();
        setPlayer.pmGlobalGameObject = "Player";
        setPlayer.gameObject = character;
        GameObject camera = Child("Camera", prefab.transform);
        CharacterAndCamera rig = prefab.AddComponent<CharacterAndCamera>();
        rig.character = character;
        rig.camera = camera;
        rig.cameraRotateMe = Child("CameraRotateMe", camera.transform);
        // An empty list instead of null, so this rig has nothing to reset.
        rig.resetters = new List<com.dravevik.general.reset.AbstractResetter>();
        Addressables.Register("CharacterCameraPrefab", prefab);

        // The scene. Objects are built inactive, set up as the inspector would, then switched on.
        GameObject systems = new GameObject("Systems");
        // Components added to an inactive object get no Awake or OnEnable until it is switched on,
        // so every field is set first and the object is switched on once at the end.
        systems.SetActive(false);
        systems.AddComponent<PlatformAPI>().steamFullGameID = 480;
        CrowCountryAchievements achievements = systems.AddComponent<CrowCountryAchievements>();
        // Sixteen ids, ACH_TROPHY_0 to ACH_TROPHY_15, one per trophy flag; Unlocked later lists
        // those the platform reports complete.
        achievements.steamIDs = Enumerable.Range(0, 16).Select(i => "ACH_TROPHY_" + i).ToList();
        systems.AddComponent<CrowCountryKeyMapCheck>();
        systems.AddComponent<KeyboardOrControllerCheck>();
        systems.SetActive(true);

        GameObject level = new GameObject("Level");
        levelParent.Value = level;
        GameObject startPoint = Child("StartPoint", level.transform);
        startPoint.transform.position = new Vector3(4f, 1.2f, -6f);
        Child("MaraLoader", level.transform).AddComponent<MaraLoader>();
        MaraLoader.SetPosition(startPoint.transform, 90f, 45f);

        GameObject crow = new GameObject("Crow");
        // Inactive while its fields are set, for the same reason as Systems: the components first
        // run with their ranges already in place.
        crow.SetActive(false);
        crow.transform.position = new Vector3(-2f, 8f, 3f);
        RandomScale scale = crow.AddComponent<RandomScale>();
        scale.target = crow.transform;
        scale.xMin = 0.8f;
        scale.xMax = 1.3f;
        RotationAnimationScript sway = crow.AddComponent<RotationAnimationScript>();
        sway.useX = false;
        sway.useZ = false;
        // Only the y axis moves, within -40 to 40 degrees, and each move takes 0.5 to 1 second;
        // PINGPONG picks a new random move whenever one ends.
        sway.yMin = -40f;
        sway.yMax = 40f;
        sway.durMin = 0.5f;
        sway.durMax = 1f;
        sway.loop = AnimationLoopType.PINGPONG;
        crow.AddComponent<SetOnGround>();
        crow.SetActive(true);

        GameObject title = Text("Title", "MENU_NEW_GAME", TargetTextAlignment.LEFT);
        GameObject intro = Text("Intro", "INTRO_TEXT", TargetTextAlignment.CENTER, typer: true);

        // An FSM that saves slot 1, waits, and on LOAD loads it back, through a filter that
        // leaves the SETTINGS globals out (as ticked in the filter asset's inspector).
        PMGlobalVarFilter filter = ScriptableObject.CreateInstance<PMGlobalVarFilter>();
        filter.GrabGlobalsTrue();
        // Of the globals added above, SETTINGSKeyboardBind, SETTINGSCombatControls and
        // SETTINGSShootReload match and are excluded; the others keep whatever include flag
        // GrabGlobalsTrue gave them.
        filter.globalVars.Where(g => g.name.StartsWith("SETTINGS")).ToList().ForEach(g => g.include = false);
        FsmString sceneToLoad = new FsmString("sceneToLoad");
        PlayMakerFSM saveFsm = new GameObject("SaveFSM").AddComponent<PlayMakerFSM>();
        Fsm fsm = saveFsm.Fsm;
        // Only SAVED leads on from Save; no transition is declared for FAILED.
        fsm.AddState("Save", new PMSaveGame
        {
            slotID = 1, savePointName = "Gatehouse", savePointScene = "Park",
            isSuccess = new FsmEvent("SAVED"), isFailure = new FsmEvent("FAILED"), filter = filter, isGameplay = true
        }).AddTransition("SAVED", "Playing");
        fsm.AddState("Playing").AddTransition("LOAD", "Load");
        // Same slot and filter as Save, so it reads back the file the first state wrote.
        fsm.AddState("Load", new PMLoadGame { slotID = 1, sceneToLoad = sceneToLoad, filter = filter })
            .AddTransition(FsmEvent.Finished, "Loaded");
        fsm.AddState("Loaded");

        Console.WriteLine("--- frame 1: Start runs; the FSM saves slot 1");
        StandInEngine.Frame();
        // Taken right after the save and before any global is changed, so it shows the values that
        // went into slot 1.
        string globalsText = Globals();
        Console.WriteLine("FSM state: " + fsm.ActiveStateName + ", save files: "
            + string.Join(", ", Directory.GetFiles(dataPath).Select(Path.GetFileName)));
        Console.WriteLine("globals saved:    " + globalsText);
        Console.WriteLine("key layout: " + Layout() + ", keyboard mode: " + CrowCountryKeyMap.isKeyboard);
        // The Player's parent is the root that holds CharacterAndCamera, so this finds the rig
        // that owns that character.
        CharacterAndCamera mara = player.Value.transform.parent.GetComponent<CharacterAndCamera>();
        Console.WriteLine("character (\"Player\" global) at " + mara.character.transform.position + ", facing "
            + mara.character.transform.rotation.eulerAngles + "; camera at " + mara.camera.transform.position);

        Console.WriteLine("--- 60 frames of play: a crystal crow found, a trophy won, the layout set to Original");
        // Saved globals (CrystalCrows, TrophyArray, GroundHeight) and filtered ones (the two
        // SETTINGS values) are both changed, so the printout after LOAD shows which of them the
        // load puts back.
        crystalCrows.Value = 4;
        trophyArray.Values[9] = true;
        keyboardBind.Value = 2;
        shootReload.Value = true;
        groundHeight.Value = 3f;
        StandInEngine.Frames(60);
        Console.WriteLine("key layout: " + Layout());
        // The crow starts at the scene root, so reading its parent's name relies on the frames
        // having given it one.
        Console.WriteLine("crow: position " + crow.transform.position + " under " + crow.transform.parent.name
            + ", scale " + crow.transform.localScale + ", yaw " + crow.transform.localRotation.eulerAngles.y.ToString("0.0"));
        Console.WriteLine("intro text so far: " + Revealed(intro.GetComponent<TMP_Text>()));
        Console.WriteLine("achievements unlocked: " + Unlocked(achievements.steamIDs));

        Console.WriteLine("--- LOAD sent to the FSM: slot 1 goes back into the globals (SETTINGS filtered out)");
        Console.WriteLine("globals before:   " + Globals());
        // No frame runs between SendEvent and the next print, so the reloaded globals appear only
        // if the Load state acts within this call.
        saveFsm.SendEvent("LOAD");
        Console.WriteLine("globals reloaded: " + Globals());
        Console.WriteLine("FSM state: " + fsm.ActiveStateName + ", scene to load: " + sceneToLoad.Value
            + ", save number: " + CrowCountrySave.currentSaveCount);

        Console.WriteLine("--- a pad button, then the key L");
        Rewired.ReInput.players.GetPlayer(0).PressButton();
        StandInEngine.Frame();
        Console.WriteLine("after the pad button: keyboard in use = " + KeyboardOrControllerCheck.isKeyboard);
        Input.PressKey(KeyCode.L);
        StandInEngine.Frame();
        // Lists every action of the current map whose binding reports a key press this frame, that
        // is, the actions L stands for in that layout.
        string actions = string.Join(", ", CrowCountryKeyMap.currentMap.bindings.Where(b => b.Value.GetKeyDown()).Select(b => b.Key));
        Console.WriteLine("after L: keyboard in use = " + KeyboardOrControllerCheck.isKeyboard + ", actions down in "
            + Layout() + ": " + actions);

        StandInEngine.Frames(400);
        Console.WriteLine("--- 400 frames later");
        Console.WriteLine("intro text: " + Revealed(intro.GetComponent<TMP_Text>()));
        Console.WriteLine("achievements unlocked: " + Unlocked(achievements.steamIDs));
        Console.WriteLine("title in each language (ManualLocalise, re-enabled after each switch):");
        foreach (string language in LocalizationManager.GetAllLanguages())
        {
            LocalizationManager.CurrentLanguage = language;
            // Switching the object off and on lets ManualLocalise run its enable handling again
            // under the new language before the text is read.
            title.SetActive(false);
            title.SetActive(true);
            TMP_Text text = title.GetComponent<TMP_Text>();
            Console.WriteLine("  " + language + ": \"" + text.text + "\" aligned " + text.alignment
                + (text.isRightToLeftText ? ", right to left" : ""));
        }

        StandInEngine.Quit();
        Directory.Delete(dataPath, true);
    }

    private static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        // worldPositionStays false keeps the new object's identity local transform, so it sits
        // exactly at its parent's origin.
        go.transform.SetParent(parent, false);
        return go;
    }

    private static GameObject Text(string name, string locID, TargetTextAlignment alignment, bool typer = false)
    {
        GameObject go = new GameObject(name);
        // Built inactive so ManualLocalise and the typer first run with locID, alignment and
        // reveal rate already set.
        go.SetActive(false);
        // Centre is only the starting value; the title's printed alignment shows what
        // ManualLocalise made of LEFT in each language.
        go.AddComponent<TextMeshProUGUI>().alignment = TextAlignmentOptions.Center;
        ManualLocalise localise = go.AddComponent<ManualLocalise>();
        localise.locID = locID;
        localise.alignment = alignment;
        if (typer)
        {
            go.AddComponent<TextMeshProTyperScript>().revealRate = 12;
        }
        go.SetActive(true);
        return go;
    }

    private static string Layout()
    {
        CrowCountryKeyMap map = CrowCountryKeyMap.currentMap;
        // Compared by reference against the three shared maps; any other map prints as ?.
        return map == CrowCountryKeyMap.CLASSIC ? "Classic" : map == CrowCountryKeyMap.MOUSE ? "Mouse" : map == CrowCountryKeyMap.ORIGINAL ? "Original" : "?";
    }

    private static string Globals()
    {
        return string.Join(", ", FsmVariables.GlobalVariables.GetAllNamedVariables()
            .Where(v => v.VariableType != VariableType.GameObject)
            .Select(v => v.Name + "=" + (v is FsmArray a
                ? "[" + string.Join("", a.Values.Select(x => x is true ? "1" : "0")) + "]"
                : Convert.ToString(v.RawValue, System.Globalization.CultureInfo.InvariantCulture))));
    }

    // The characters the typer has faded in so far (hidden ones shown as _).
    private static string Revealed(TMP_Text text)
    {
        TMP_TextInfo info = text.textInfo;
        Color32[] colours = info.meshInfo[0].colors32;
        // characterInfo may be longer than the text, so only as many entries as the parsed text
        // has are taken; only the first mesh's colours are read.
        return "\"" + new string(info.characterInfo.Take(text.GetParsedText().Length)
            .Select(c => !c.isVisible || colours[c.vertexIndex].a > 0 ? c.character : '_').ToArray()) + "\"";
    }

    private static string Unlocked(List<string> ids)
    {
        // With no platform service every id counts as not complete, so the result is none.
        List<string> done = ids.Where(id => PlatformAPI.api != null && PlatformAPI.api.IsAchievementComplete(id)).ToList();
        return done.Count == 0 ? "none" : string.Join(", ", done);
    }
}
