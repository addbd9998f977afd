/*
 * Exercises the game's visual, animation, material, localisation and utility components by
 * building small scenes in code, advancing frames with StandInEngine, and asserting on the
 * transforms, materials, text meshes, lightmap slots and logs that result. Most tests create their
 * object inactive, configure its public fields, then activate it so that enable-time logic sees
 * the finished setup. The localisation tests share one global source and current language, loaded
 * through the Source helper before each such test. Timed assertions rely on linear easing and
 * fixed frame deltas, so the expected values can be traced by hand.
 */
using System.Collections.Generic;
using System.Linq;
using Code.com.dravevik.general.animation;
using Code.com.dravevik.general.lighting;
using com.dravevik.crowcountry;
using com.dravevik.general.extensions;
using com.dravevik.general.localisation;
using com.dravevik.general.materials;
using com.dravevik.general.text;
using com.dravevik.general.transform;
using com.dravevik.general.utils;
using com.dravevik.playmaker;
using DG.Tweening;
using HutongGames.PlayMaker;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.ProBuilder;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;
using AnimationState = Code.com.dravevik.general.animation.AnimationState;

namespace GameScripts.Tests;

public class VisualsAndTextTests : EngineTest
{
    /// <summary>
    /// Space-separated group used as a language entry; in LocalisedLayout the Japanese language
    /// resolves to the entries tagged with this group.
    /// </summary>
    private const string Jp = "JP KO CN TW";

    /// <summary>
    /// Objects are created inactive so that every component can be added and configured before any
    /// enable-time code runs.
    /// </summary>
    private static GameObject Off(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Loads a tab-separated table with one column per language. Term T has one value per language,
    /// and the escaped \n in its English and Arabic values is expected to show as a real line break
    /// (for example "ab\ncd"). The second row gives only an English value, and PMNoticeLoc must
    /// build exactly that key.
    /// </summary>
    private static void Source()
    {
        LocalizationManager.LoadSource("Key\tEnglish\tGerman\tJapanese\tItalian\tArabic\tDevTest\n"
            + "T\tab\\ncd\tde\tja\tit\tar\\nxy\tdev\nPrefab/examine notice set/code/Hints/5/set my string/1\tNotice five\n");
    }

    /// <summary>
    /// TextMeshPro gives each visible character a quad of four vertices, so taking every fourth
    /// vertex colour yields one alpha per character.
    /// </summary>
    private static byte[] Alphas(TMP_Text text)
    {
        return text.textInfo.meshInfo[0].colors32.Where((c, i) => i % 4 == 0).Select(c => c.a).ToArray();
    }

    /// <summary>
    /// Sets up an animation that runs only on X, with linear easing and a fixed one-second
    /// duration, so that positions part-way through a cycle are exact fractions.
    /// </summary>
    private static T Anim<T>(GameObject go, AnimationLoopType loop, float min, float max) where T : AbstractAnimationScript
    {
        T a = go.AddComponent<T>();
        a.loop = loop;
        a.easeType = Ease.Linear;
        a.durMin = a.durMax = 1f;
        a.xMin = min;
        a.xMax = max;
        a.useY = a.useZ = false;
        return a;
    }

    [Fact]
    public void CameraPostEffect()
    {
        // The camera effect is added while inactive so that its setup on enable sees the whole
        // component.
        GameObject go = Off("Cam");
        go.AddComponent<CrowCountryCamEffect>();
        go.SetActive(true);
        StandInEngine.Frame();
        // LastBlitTo returns the source texture and material of the last blit into a target.
        // Walking backwards from the screen (null) recovers the pass chain: grain into a, dither
        // into b, blur into c, colour into d, then d to the screen with no material.
        var (d, none) = Graphics.LastBlitTo(null);
        var (c, post) = Graphics.LastBlitTo((RenderTexture)d);
        var (b, blur) = Graphics.LastBlitTo((RenderTexture)c);
        var (a, dither) = Graphics.LastBlitTo((RenderTexture)b);
        var (image, grain) = Graphics.LastBlitTo((RenderTexture)a);
        Assert.Null(none);
        Assert.Equal(new[] { 416, 1248, 1248, 550, 1248 }, new[] { d.width, c.width, b.width, a.width, image.width });
        Assert.Equal(new[] { "SFB/CC04NoiseColourVignette", "SFB/CC03BlurChromatic", "SFB/CC02RedDitherPoster", "SFB/CC01GrainCRTBrown" },
            new[] { post, blur, dither, grain }.Select(m => m.shader.name));
        Assert.Equal(FilterMode.Point, image.filterMode);
        // The blur pass's output is fed back into the final colour pass as _BlurTex.
        Assert.Same(c, post.GetTexture("_BlurTex"));
        Vector4[] lut = dither.GetVectorArray("lut");
        Assert.Equal(new[] { 0f, 94 / 256f, 255 / 256f }, new[] { lut[0].x, lut[100].x, lut[256 + 255].z });
        // The colour matrix is checked by applying it to mid-grey in homogeneous form.
        Assert.Equal(0.45f, (post.GetMatrix("colorMat") * new Vector4(0.5f, 0.5f, 0.5f, 1f)).x, 4);
    }

    [Fact]
    public void Lights()
    {
        // The lightOff list includes a null entry, so the flicker has to skip missing objects.
        GameObject go = Off("Lights"), on = new GameObject("On"), off = new GameObject("Off");
        AudioSource sfx = Add<AudioSource>("Sfx");
        sfx.playOnAwake = false;
        sfx.clip = AudioClip.Create("buzz", 44100, 1, 44100, false);
        LightFlicker flicker = go.AddComponent<LightFlicker>();
        flicker.lightOn = new List<GameObject> { on };
        flicker.lightOff = new List<GameObject> { off, null };
        flicker.sfx = sfx;
        // A fixed one-second wait with a zero flicker chance makes each toggle land at a known
        // time: two 0.6 s frames pass 1.2 s.
        flicker.waitMin = flicker.waitMax = 1f;
        flicker.flickerOnMin = flicker.flickerOnMax = 0.5f;
        flicker.chanceOfFlicker = 0f;
        Light light = Add<Light>("Light");
        PlatformLightSettings settings = go.AddComponent<PlatformLightSettings>();
        settings.light = light;
        settings.settings = new List<PlatformLightSetting>
        {
            new PlatformLightSetting { platform = PlatformForLighting.PC, intensity = 2.5f }
        };
        Texture2D map = new Texture2D(4, 4), mask = new Texture2D(4, 4);
        LightMapSetter setter = go.AddComponent<LightMapSetter>();
        setter.lightmaps = new[] { map };
        setter.shadowMasks = new[] { mask };
        // Enabling runs the platform intensity, the lightmap install and the flicker's initial
        // state in one step.
        go.SetActive(true);
        Assert.Equal(2.5f, light.intensity);
        Assert.Same(map, LightmapSettings.lightmaps[0].lightmapColor);
        Assert.Same(mask, LightmapSettings.lightmaps[0].shadowMask);
        Assert.True(off.activeSelf && !on.activeSelf);
        // At 1.2 s the lights swap and the buzz plays, and its pitch is expected to be randomised
        // within 0.8 to 1.2.
        StandInEngine.Frames(2, 0.6f);
        Assert.True(on.activeSelf && !off.activeSelf && sfx.isPlaying);
        Assert.InRange(sfx.pitch, 0.8f, 1.2f);
        Assert.NotEqual(1f, sfx.pitch);
        // A further 1.2 s returns the lights to their starting state.
        StandInEngine.Frames(2, 0.6f);
        Assert.True(off.activeSelf && !on.activeSelf);
    }

    [Fact]
    public void AnimationScripts()
    {
        GameObject sw = new GameObject("Switch"), go = Off("Anim"), spin = Off("Spin");
        ScaleAnimationScript scale = Anim<ScaleAnimationScript>(go, AnimationLoopType.ONESHOT, 2f, 2f);
        scale.useXForAll = scale.useY = scale.useZ = true;
        PositionAnimationScript pos = Anim<PositionAnimationScript>(go, AnimationLoopType.ONESHOT, 2f, 4f);
        AnimationState state = go.AddComponent<AnimationState>();
        state.target = sw;
        state.animations = new List<AbstractAnimationScript> { scale, pos };
        // The spin starts at 350 degrees on Z and heads for -30 (that is, 330). Halfway through
        // its one-second tween it should sit at 340.
        spin.transform.localRotation = Quaternion.Euler(0f, 0f, 350f);
        RotationAnimationScript rot = Anim<RotationAnimationScript>(spin, AnimationLoopType.ONESHOT, 0f, 0f);
        rot.useZ = true;
        rot.zMin = rot.zMax = -30f;
        // The rotation starts disabled, and PlatformSpecificAnimation is expected to enable it.
        // The test also expects the MeshCombine tag on the child mesh to be cleared.
        rot.enabled = false;
        MeshRenderer mesh = Add<MeshRenderer>("Mesh");
        mesh.transform.SetParent(spin.transform);
        mesh.tag = "MeshCombine";
        spin.AddComponent<PlatformSpecificAnimation>().animationScripts = new List<MonoBehaviour> { rot };
        go.SetActive(true);
        spin.SetActive(true);
        StandInEngine.Frames(2, 0.25f);
        Assert.Equal(340f, spin.transform.localRotation.eulerAngles.z, 3);
        Assert.Equal("Untagged", mesh.tag);
        StandInEngine.Frames(2, 0.25f);
        // While the switch object is active, the position animation moves X into [2,4] and the
        // scale stays at one.
        float x = go.transform.localPosition.x;
        Assert.InRange(x, 2f, 4f);
        Assert.Equal(Vector3.one, go.transform.localScale);
        // Once the switch is inactive, the test expects the scale to reach 2 on all axes
        // (useXForAll) and the position to freeze where it stopped.
        sw.SetActive(false);
        StandInEngine.Frames(5, 0.25f);
        Assert.Equal(new Vector3(2f, 2f, 2f), go.transform.localScale);
        Assert.Equal(x, go.transform.localPosition.x);
    }

    [Theory]
    [InlineData(AnimationLoopType.LOOP, 0.25f)]
    [InlineData(AnimationLoopType.YOYO, 0.75f)]
    [InlineData(AnimationLoopType.ONESHOT, 1f)]
    [InlineData(AnimationLoopType.PINGPONG, float.NaN)]
    public void AnimationLoopReplaysReversesStopsOrMovesOn(AnimationLoopType loop, float factor)
    {
        GameObject go = Off("A");
        Anim<PositionAnimationScript>(go, loop, 2f, 4f);
        go.SetActive(true);
        // Four quarter-second frames finish the first one-second cycle at the value first. With
        // linear easing, one more quarter-second shows how each loop type continues: LOOP restarts
        // (0.25 of first), YOYO heads back (0.75), and ONESHOT holds (1).
        StandInEngine.Frames(4, 0.25f);
        float first = go.transform.localPosition.x;
        StandInEngine.Frame(0.25f);
        float x = go.transform.localPosition.x;
        if (!float.IsNaN(factor))
        {
            Assert.Equal(factor * first, x, 4);
            return;
        }
        // NaN marks PINGPONG, which tweens from first toward a fresh target in [2,4]. After a
        // quarter of the next cycle, x should be a quarter of the way there.
        StandInEngine.Frames(3, 0.25f);
        float next = go.transform.localPosition.x;
        Assert.InRange(next, 2f, 4f);
        Assert.NotEqual(first, next);
        Assert.Equal(first + (next - first) * 0.25f, x, 4);
    }

    [Theory]
    [InlineData(AnimationWaitType.RANGE, false, "MMWWMMWWMMWW")]
    [InlineData(AnimationWaitType.RANGE, true, "WWMMWWMMWWMM")]
    [InlineData(AnimationWaitType.FACTOR, false, "MMWWWWMMWWWW")]
    [InlineData(AnimationWaitType.RANGE, true, "WWMMWWWWWWWW", AnimationLoopType.ONESHOT)]
    public void AnimationWaitHoldsBetweenMoves(AnimationWaitType wait, bool before, string pattern, AnimationLoopType loop = AnimationLoopType.PINGPONG)
    {
        GameObject go = Off("A");
        PositionAnimationScript a = Anim<PositionAnimationScript>(go, loop, 2f, 4f);
        a.wait = wait;
        a.waitBefore = before;
        // Moves and waits both last 0.5 s, which is two 0.25 s frames, so the pattern shows blocks
        // of two. With FACTOR the wait is waitFactor times the duration, 2 × 0.5 = 1 s, which
        // gives four W frames.
        a.waitMin = a.waitMax = 0.5f;
        a.waitFactor = 2f;
        a.durMin = a.durMax = 0.5f;
        go.SetActive(true);
        string seen = "";
        float last = 0f;
        for (int i = 0; i < 12; i++)
        {
            StandInEngine.Frame(0.25f);
            // A frame counts as a move (M) only when X changed since the previous frame. last
            // starts at 0, so an initial wait reads as W.
            seen += go.transform.localPosition.x == last ? 'W' : 'M';
            last = go.transform.localPosition.x;
        }
        Assert.Equal(pattern, seen);
    }

    [Fact]
    public void RandomElements()
    {
        GameObject go = Off("Random"), child = new GameObject("Child"), keep = new GameObject("Keep");
        RandomPosition pos = go.AddComponent<RandomPosition>();
        // With no onAwake set, the position is expected to be randomised on activation: X in
        // [1,2], Y fixed at 3, and Z left at 0 because useZ is off.
        pos.target = go.transform;
        pos.xMin = 1f;
        pos.xMax = 2f;
        pos.yMin = pos.yMax = 3f;
        pos.useZ = false;
        RandomDeactivate deactivate = go.AddComponent<RandomDeactivate>();
        deactivate.onAwake = false;
        deactivate.onEnable = true;
        // With onEnable set and a chance of 1, the child is always deactivated when this object is
        // enabled.
        deactivate.chanceOfDeactivating = 1f;
        deactivate.target = child;
        RandomScale scale = go.AddComponent<RandomScale>();
        scale.onAwake = false;
        scale.target = go.transform;
        scale.xMin = 2f;
        scale.xMax = 3f;
        RandomDestroyObject destroy = go.AddComponent<RandomDestroyObject>();
        destroy.onAwake = false;
        destroy.target = keep;
        // Only the scale and destroy elements go through the manual randomiser, along with a null
        // entry that must be tolerated.
        go.AddComponent<ManualRandomiser>().randomElements = new List<AbstractRandomElement> { scale, destroy, null };
        go.SetActive(true);
        StandInEngine.Frame();
        Vector3 p = go.transform.localPosition, s = go.transform.localScale;
        Assert.InRange(p.x, 1f, 2f);
        Assert.Equal(new Vector2(3f, 0f), new Vector2(p.y, p.z));
        Assert.False(child.activeSelf);
        Assert.InRange(s.x, 2f, 3f);
        // The scale is expected to be uniform, with every axis taking the random X value.
        Assert.Equal(new Vector3(s.x, s.x, s.x), s);
        // The destroy element is not expected to remove its target in this setup.
        Assert.True(keep != null);
    }

    [Fact]
    public void TransformMotion()
    {
        Oscillate osc = Add<Oscillate>("Osc");
        SpinGameObject spin = Add<SpinGameObject>("Spin");
        spin.speed = new Vector3(0f, 0f, 5f);
        GameObject parent = new GameObject("Parent");
        parent.transform.rotation = Quaternion.Euler(0f, 45f, 0f);
        SetRotationEveryFrame set = Add<SetRotationEveryFrame>("Set");
        set.transform.SetParent(parent.transform);
        set.rotation = new Vector3(0f, 90f, 0f);
        TransformLock held = Add<TransformLock>("Lock");
        held.transform.position = Vector3.one;
        // Two default frames: a Z speed of 5 gives 10 degrees of spin, SetRotationEveryFrame
        // overrides the parent's 45-degree yaw so the world yaw is 90, and the lock pulls its
        // moved object back to the origin.
        StandInEngine.Frames(2);
        Assert.Equal(14f, osc.transform.localRotation.eulerAngles.y, 3);
        Assert.Equal(10f, spin.transform.localRotation.eulerAngles.z, 3);
        Assert.Equal(90f, set.transform.rotation.eulerAngles.y, 3);
        Assert.Equal(Vector3.zero, held.transform.position);
        GameObject root = new GameObject("Root");
        // The root mirrors X. The odd child inherits one negative axis, so its net scale is
        // negative. The even child adds a second negative axis (Y), which cancels out.
        root.transform.localScale = new Vector3(-1f, 1f, 1f);
        MeshRenderer odd = Add<MeshRenderer>("Odd"), even = Add<MeshRenderer>("Even");
        odd.transform.SetParent(root.transform, false);
        even.transform.SetParent(root.transform, false);
        even.transform.localScale = new Vector3(1f, -1f, 1f);
        // The odd child is made inactive to show that FindAll also reaches inactive objects.
        odd.gameObject.SetActive(false);
        FindOddNegativeScaling finder = root.AddComponent<FindOddNegativeScaling>();
        finder.FindAll();
        Assert.Equal(new[] { odd.gameObject }, finder.gameObjects);
    }

    /// <summary>
    /// Property block settings that tint green, used to check that applying them keeps values
    /// already in the renderer's block.
    /// </summary>
    private class Tint : AbstractPropertyBlockSettings
    {
        public override void SetProperties(MaterialPropertyBlock block) => block.SetColor("_Color", Color.green);

        public override void GetProperties(Material material)
        {
        }
    }

    [Fact]
    public void MaterialAtlas()
    {
        Shader standard = Shader.Find("Standard");
        Material red = new Material(standard), blue = new Material(standard);
        red.SetColor("_Color", Color.red);
        red.SetFloat("_Metallic", 0.25f);
        red.SetFloat("_Glossiness", 0.5f);
        blue.SetColor("_Color", Color.blue);
        blue.SetFloat("_Mode", (float)RenderMode.Fade);
        blue.SetFloat("_SpecularHighlights", 1f);
        CombinedMaterial atlas = ScriptableObject.CreateInstance<CombinedMaterial>();
        // The null material still takes a slot in the atlas, which stays white.
        atlas.materials = new List<Material> { red, blue, null };
        atlas.Combine();
        atlas.combined.SetTextures(atlas.albedoTexture, atlas.metallicTexture);
        Material cut = atlas.combined.cutout, fade = atlas.combinedH.fade, clear = atlas.combined.transparent;
        // Each combined variant carries its own render settings: cutout uses alpha test with depth
        // writes, fade uses alpha blending without depth writes, transparent uses premultiplied
        // alpha, and opaque keeps the shader's default queue (-1).
        Assert.Equal((2450, "TransparentCutout", true, 1f), (cut.renderQueue, cut.GetTag("RenderType", false), cut.IsKeywordEnabled("_ALPHATEST_ON"), cut.GetFloat("_ZWrite")));
        Assert.Equal((3000, 5f, 10f, 0f, true), (fade.renderQueue, fade.GetFloat("_SrcBlend"), fade.GetFloat("_DstBlend"), fade.GetFloat("_ZWrite"), fade.IsKeywordEnabled("_ALPHABLEND_ON")));
        Assert.Equal((1f, true, -1), (clear.GetFloat("_SrcBlend"), clear.IsKeywordEnabled("_ALPHAPREMULTIPLY_ON"), atlas.combined.opaque.renderQueue));
        // The texture is 128 pixels wide and the UVs use cells of 1/32, so each material's cell is
        // 4 pixels tall. Pixel row 6 falls in cell 1 (blue), and row 9 falls in cell 2 (the null
        // slot, white).
        Assert.Equal(128, atlas.albedoTexture.width);
        Assert.Equal(new[] { Color.red, Color.blue, Color.white },
            new[] { atlas.albedoTexture.GetPixel(3, 3), atlas.albedoTexture.GetPixel(2, 6), atlas.albedoTexture.GetPixel(1, 9) });
        // Each metallic pixel packs metallic into red and glossiness into alpha: (0.25, 0, 0, 0.5)
        // for the red material.
        Assert.Equal(new Color(0.25f, 0f, 0f, 0.5f), atlas.metallicTexture.GetPixel(0, 0));
        Assert.Same(atlas.metallicTexture, atlas.combined.fade.GetTexture("_MetallicGlossMap"));
        Mesh mesh = new Mesh { vertices = new Vector3[3], uv = new Vector2[3] };
        MeshRenderer renderer = Add<MeshRenderer>("Mesh");
        renderer.sharedMaterial = blue;
        // All UVs collapse to the centre of the renderer material's cell. For blue in cell 1, that
        // is (0.5/32, 1.5/32). Blue's fade mode and specular highlights map it to combinedH.fade.
        Assert.Equal(1, atlas.ApplyToMesh(mesh, renderer));
        Assert.All(mesh.uv, uv => Assert.Equal(new Vector2(0.5f / 32, 1.5f / 32), uv));
        Assert.Same(atlas.combinedH.fade, renderer.sharedMaterial);
        ProBuilderMesh pb = ProBuilderMesh.Create(new[] { Vector3.zero, Vector3.right, Vector3.up }, new[] { new Face(new[] { 0, 1, 2 }) });
        pb.GetComponent<MeshRenderer>().sharedMaterial = red;
        // The ProBuilder path does the same for red: its cell-0 centre is (0.5/32, 0.5/32), and
        // the material becomes combined.opaque.
        atlas.ApplyToProBuilder(pb);
        Assert.Equal(new Vector2(0.5f / 32, 0.5f / 32), pb.GetComponent<MeshFilter>().sharedMesh.uv[2]);
        Assert.Same(atlas.combined.opaque, pb.GetComponent<MeshRenderer>().sharedMaterial);
        Tint tint = Add<Tint>("Tinted");
        MeshRenderer tinted = tint.gameObject.AddComponent<MeshRenderer>();
        MaterialPropertyBlock block = new MaterialPropertyBlock();
        // The block already holds _Other before the frame runs, so the assertion checks that Tint
        // merges into the block rather than replacing it.
        block.SetFloat("_Other", 3f);
        tinted.SetPropertyBlock(block);
        StandInEngine.Frame();
        tinted.GetPropertyBlock(block);
        Assert.Equal((Color.green, 3f), (block.GetColor("_Color"), block.GetFloat("_Other")));
    }

    [Fact]
    public void UIPixelSnap()
    {
        GameObject cam = new GameObject("Cam") { tag = "MainCamera" };
        // UIPixelate is expected to read the main camera's target texture size.
        cam.AddComponent<Camera>().targetTexture = new RenderTexture(832, 468, 0);
        GameObject go = Off("Image");
        Image image = go.AddComponent<Image>();
        image.sprite = Sprite.Create(new Texture2D(20, 10), new Rect(0f, 0f, 20f, 10f), Vector2.zero);
        image.rectTransform.sizeDelta = new Vector2(100f, 50f);
        image.rectTransform.position = new Vector3(53f, 30f, 0f);
        go.AddComponent<UIPixelate>();
        go.SetActive(true);
        StandInEngine.Frame();
        // For a simple image, the test expects uv1 to carry (0.5, 0.5, 50, 25) on every vertex.
        Assert.All(image.builtVertices, v => Assert.Equal(new Vector4(0.5f, 0.5f, 50f, 25f), v.uv1));
        // Switching to sliced changes the expected values to (0.5, 0.5, 10, 5), which are tied to
        // the sprite rather than the rect.
        image.type = Image.Type.Sliced;
        StandInEngine.Frame();
        Assert.All(image.builtVertices, v => Assert.Equal(new Vector4(0.5f, 0.5f, 10f, 5f), v.uv1));
        Image stretched = Add<Image>("Stretched");
        stretched.rectTransform.SetParent(image.rectTransform, false);
        // The child stretches to fill its parent, so its size matches the parent's 100x50 simple
        // case and it is expected to give the same uv1.
        stretched.rectTransform.anchorMin = Vector2.zero;
        stretched.rectTransform.anchorMax = Vector2.one;
        stretched.rectTransform.sizeDelta = Vector2.zero;
        stretched.gameObject.AddComponent<UIPixelate>();
        StandInEngine.Frame();
        Assert.Equal(new Vector4(0.5f, 0.5f, 50f, 25f), stretched.builtVertices[0].uv1);
    }

    [Fact]
    public void TextReveal()
    {
        GameObject typed = Off("Typed"), wiped = Off("Wiped");
        TextMeshPro text = typed.AddComponent<TextMeshPro>();
        text.text = "Hi you";
        typed.AddComponent<TextMeshProTyperScript>().revealRate = 10f;
        TextMeshPro wtext = wiped.AddComponent<TextMeshPro>();
        wtext.fontSize = 10f;
        wtext.text = "ABCD";
        TextMeshProWiperScript wiper = wiped.AddComponent<TextMeshProWiperScript>();
        wiper.startPoint = new Vector2(-4f, 0f);
        wiper.wipeSpeed = 8f;
        wiper.alphaFadeWidth = 10f;
        typed.SetActive(true);
        wiped.SetActive(true);
        // After 0.375 s at 10 characters per second, the first characters are partly faded in. "Hi
        // you" gives five entries because the space has no quad.
        StandInEngine.Frames(3, 0.125f);
        Assert.Equal(new byte[] { 153, 91, 30, 0, 0 }, Alphas(text));
        // The wipe starts at -4 and moves at 8 units per second. After 1.5 s, the earlier letters
        // are partly revealed inside the 10-unit fade band.
        StandInEngine.Frames(12, 0.125f);
        Assert.Equal(new byte[] { 191, 63, 0, 0 }, Alphas(wtext));
        // Over 250 more frames both texts reach full opacity, and the component alpha is left at
        // 1.
        StandInEngine.Frames(250, 0.125f);
        Assert.All(Alphas(text).Concat(Alphas(wtext)), a => Assert.Equal(255, a));
        Assert.Equal(1f, text.alpha);
        wiped.SetActive(false);
        // With resetOnEnable set, re-enabling restarts the wipe, so at least one character is
        // hidden again.
        wiper.resetOnEnable = true;
        wiped.SetActive(true);
        StandInEngine.Frame(0.125f);
        Assert.Contains((byte)0, Alphas(wtext));
    }

    [Fact]
    public void TyperSpeedMapPausesAndResumesTheReveal()
    {
        TextMeshPro text = Add<TextMeshPro>();
        text.text = "abcd";
        TextMeshProTyper typer = new TextMeshProTyper { revealRate = 10f, alphaRate = 6f };
        typer.Reset(text, 4);
        // Speed-map entries are keyed by time: normal speed until 0.1 s, a pause until 0.5 s, then
        // speed 1 again. At 0.55 s the first two characters are expected fully shown.
        typer.SetRevealSpeedMap(new[] { new TimeRevealSpeed { time = 0.1f, speed = 0f }, new TimeRevealSpeed { time = 0.5f, speed = 1f } });
        typer.Update(0.55f, text);
        Assert.Equal(new byte[] { 255, 255, 0, 0 }, Alphas(text));
        typer.Update(0.65f, text);
        // At 0.65 s the third character is expected to be partly faded in (about half alpha) and
        // the fourth still hidden.
        Assert.InRange(Alphas(text)[2], 120, 135);
        Assert.Equal(0, Alphas(text)[3]);
        // A zero-speed map from time 0 is applied and later updated at 29 s. The test expects only
        // the first character to be visible.
        typer.SetRevealSpeedMap(new[] { new TimeRevealSpeed { time = 0f, speed = 0f } });
        typer.Update(29f, text);
        Assert.Equal(new byte[] { 255, 0, 0, 0 }, Alphas(text));
        text.text = "a b";
        // "a b" gives two quads, and after Reset with 2 both are shown within 1 s.
        typer.Reset(text, 2);
        typer.Update(1f, text);
        Assert.Equal(new byte[] { 255, 255 }, Alphas(text));
    }

    [Fact]
    public void LocalisedLayout()
    {
        Source();
        GameObject go = Off("Layout"), first = new GameObject("First"), second = new GameObject("Second"), label = new GameObject("Label");
        RectTransform rt = go.AddComponent<RectTransform>();
        SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
        label.transform.SetParent(go.transform);
        TextMeshPro text = label.AddComponent<TextMeshPro>();
        label.AddComponent<Localize>();
        // Both entries have useCharDist set. The English entry leaves charDist at its default,
        // which the assertion expects as 0 spacing.
        go.AddComponent<SizeLocalise>().sizes = new[]
        {
            new LanguageTextSize { language = "English", size = 20f, useCharDist = true },
            new LanguageTextSize { language = Jp, size = 30f, useCharDist = true, charDist = 2f }
        };
        go.AddComponent<PosLocalise>().positions = new[] { new LanguagePosition { language = "English", pos = Vector3.one }, new LanguagePosition { language = Jp, pos = Vector3.up } };
        go.AddComponent<ScaleLocalise>().scales = new[] { new LanguageScale { language = "English" }, new LanguageScale { language = Jp, scale = Vector3.zero } };
        go.AddComponent<SpriteSizeLocalise>().sizes = new[] { new LanguageSpriteSize { language = "English", size = Vector2.one }, new LanguageSpriteSize { language = Jp, size = Vector2.up } };
        go.AddComponent<UISizeLocalise>().sizes = new[] { new LanguageUISize { language = "English", size = Vector2.one }, new LanguageUISize { language = Jp, size = Vector2.up } };
        go.AddComponent<StateLocalise>().states = new[] { new LanguageState { language = "English", gameObject = first }, new LanguageState { language = Jp, gameObject = second } };
        go.AddComponent<I2ModifierLocalise>().modifiers = new[]
        {
            new LanguageI2Modifier { language = "English" },
            new LanguageI2Modifier { language = Jp, modifier = Localize.TermModification.ToUpper }
        };
        TempTermSetter setter = label.AddComponent<TempTermSetter>();
        setter.term = "T";
        go.SetActive(true);
        // OnValidate is sent by hand so that TempTermSetter applies term T to the Localize
        // component.
        setter.SendMessage("OnValidate");
        StandInEngine.Frame();
        // Index 0 is the English entry and index 1 is the Jp group entry. Every localise component
        // on the object is checked together.
        void Expect(int i, string shown)
        {
            Assert.Equal((new[] { 20f, 30f }[i], new[] { 0f, 2f }[i]), (text.fontSize, text.characterSpacing));
            Assert.Equal(new[] { Vector3.one, Vector3.up }[i], rt.anchoredPosition3D);
            Assert.Equal(new[] { Vector3.one, Vector3.zero }[i], rt.localScale);
            Assert.Equal(new[] { Vector2.one, Vector2.up }[i], sprite.size);
            Assert.Equal(new[] { Vector2.one, Vector2.up }[i], rt.sizeDelta);
            Assert.Equal((i == 0, i == 1), (first.activeSelf, second.activeSelf));
            Assert.Equal(shown, text.text);
        }
        Expect(0, "ab\ncd");
        LocalizationManager.CurrentLanguage = "Japanese";
        // The Japanese value "ja" comes out as "JA" through the ToUpper modifier chosen for the Jp
        // group.
        Expect(1, "JA");
        go.SetActive(false);
        // The language changes while the object is inactive, so the font size is expected to keep
        // the Japanese value until the object is enabled again.
        LocalizationManager.CurrentLanguage = "English";
        Assert.Equal(30f, text.fontSize);
        go.SetActive(true);
        Expect(0, "ab\ncd");
    }

    [Theory]
    [InlineData("German", 0)]
    [InlineData("Italian", 2)]
    [InlineData("English", 0)]
    public void LocaliseTakesExactNameThenGroupElseEntryZero(string language, int shown)
    {
        // Each case sets the language first, so the entry is chosen when the object is first
        // enabled.
        Source();
        LocalizationManager.CurrentLanguage = language;
        GameObject[] objects = { Off("0"), Off("1"), Off("2") };
        GameObject go = Off("State");
        go.AddComponent<StateLocalise>().states = new[]
        {
            new LanguageState { language = "German", gameObject = objects[0] },
            new LanguageState { language = Jp, gameObject = objects[1] },
            new LanguageState { language = "FR DE IT ES NL PR ", gameObject = objects[2] }
        };
        go.SetActive(true);
        Assert.Equal(new[] { shown }, Enumerable.Range(0, 3).Where(i => objects[i].activeSelf));
    }

    [Fact]
    public void LocalisedText()
    {
        Source();
        GameObject go = Off("Text");
        TextMeshPro text = go.AddComponent<TextMeshPro>();
        ManualLocalise manual = go.AddComponent<ManualLocalise>();
        manual.locID = "T";
        // toUpper turns "ab\ncd" into "AB\nCD".
        manual.toUpper = true;
        go.SetActive(true);
        Assert.Equal(("AB\nCD", TextAlignmentOptions.TopLeft, false), (text.text, text.alignment, text.isRightToLeftText));
        LocalizationManager.CurrentLanguage = "Arabic";
        // The object is cycled off and on so that the Arabic value is applied. Each line is
        // reversed, the text is aligned top right, and it is flagged right-to-left.
        go.SetActive(false);
        go.SetActive(true);
        Assert.Equal(("RA\nYX", TextAlignmentOptions.TopRight, true), (text.text, text.alignment, text.isRightToLeftText));
        LocalizationManager.CurrentLanguage = "English";
        FsmString result = new FsmString("result");
        // For idNumber 5, the notice action is expected to resolve the key built from that number,
        // which is the source row whose English value is "Notice five".
        Add<PlayMakerFSM>("Notice").Fsm.AddState("Loc", new PMNoticeLoc { idNumber = "5", result = result });
        StandInEngine.Frame();
        Assert.Equal("Notice five", result.Value);
    }

    [Theory]
    [InlineData("English", "T", TargetTextAlignment.LEFT, TextAlignmentOptions.Bottom, TextAlignmentOptions.BottomLeft, false, "ab\ncd")]
    [InlineData("Arabic", "T", TargetTextAlignment.LEFT, TextAlignmentOptions.Center, TextAlignmentOptions.Right, false, "ra\nyx")]
    [InlineData("Arabic", "T", TargetTextAlignment.RIGHT, TextAlignmentOptions.Justified, TextAlignmentOptions.Left, true, "rayx")]
    [InlineData("Arabic", "T", TargetTextAlignment.CENTER, TextAlignmentOptions.TopRight, TextAlignmentOptions.Top, false, "ra\nyx")]
    [InlineData("DevTest", "T", TargetTextAlignment.LEFT, TextAlignmentOptions.TopRight, TextAlignmentOptions.TopLeft, false, "dev")]
    [InlineData("English", "Missing", TargetTextAlignment.RIGHT, TextAlignmentOptions.TopLeft, TextAlignmentOptions.TopRight, false, "dev")]
    public void LocalisedTextIsReversedAndRealignedRightToLeft(string language, string term, TargetTextAlignment target,
        TextAlignmentOptions current, TextAlignmentOptions aligned, bool oneLine, string shown)
    {
        Source();
        LocalizationManager.CurrentLanguage = language;
        TextMeshPro text = Add<TextMeshPro>();
        text.alignment = current;
        SetLocalisedText.Set(text, term, target, devText: "dev", removeLineBreaks: oneLine);
        Assert.Equal((shown, aligned, language == "Arabic"), (text.text, text.alignment, text.isRightToLeftText));
    }

    [Fact]
    public void LanguageId()
    {
        // Language IDs 1 to 10 follow this list order.
        string[] names = { "English", "French", "German", "Spanish", "Portuguese (Brazil)", "Italian", "Japanese", "Korean", "Chinese (Simplified)", "Chinese (Traditional)" };
        LocalizationManager.LoadSource("Key\t" + string.Join("\t", names));
        // ID 11 is outside the list, and the test expects it to fall back to English, which reads
        // back as ID 1.
        FsmInt id = new FsmInt("id") { Value = 11 }, got = new FsmInt("got");
        PlayMakerFSM fsm = Add<PlayMakerFSM>("Language");
        fsm.Fsm.AddState("Map", new PMSetLanguageFromID { languageID = id }, new PMGetLanguageID { languageID = got });
        StandInEngine.Frame();
        Assert.Equal(("English", 1), (LocalizationManager.CurrentLanguage, got.Value));
        for (int i = 1; i <= 10; i++)
        {
            id.Value = i;
            // Restarting the FSM reruns both actions: set the language from the ID, then read the
            // ID back.
            fsm.Fsm.Start();
            Assert.Equal((names[i - 1], i), (LocalizationManager.CurrentLanguage, got.Value));
        }
    }

    [Fact]
    public void Utilities()
    {
        GameObject meshObject = new GameObject("Mesh");
        MeshFilter filter = meshObject.AddComponent<MeshFilter>();
        filter.sharedMesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.right, Vector3.up }, triangles = new[] { 0, 1, 2 }, uv = new Vector2[3] };
        meshObject.AddComponent<MeshSerialiser>().meshFilter = filter;
        Camera cam = Add<Camera>("Cam");
        Shader flat = Shader.Find("Flat");
        cam.gameObject.AddComponent<CamShaderReplace>().shader = flat;
        GameObject video = Off("Video");
        VideoPlayer player = video.AddComponent<VideoPlayer>();
        player.targetTexture = new RenderTexture(4, 4, 0);
        SetVideoClip setClip = video.AddComponent<SetVideoClip>();
        setClip.videoPlayer = player;
        setClip.clip = new VideoClip();
        video.SetActive(true);
        // Enabling is expected to assign the clip, start playback, clear the target texture to
        // transparent, and restore the active render texture to null.
        Assert.Equal((setClip.clip, true, Color.clear), (player.clip, player.isPlaying, GL.LastClear(player.targetTexture).Value));
        Assert.Null(RenderTexture.active);
        List<string> logs = new List<string>();
        Application.LogCallback log = (message, stack, type) => logs.Add(message);
        Application.logMessageReceived += log;
        Add<DebugOnScreenText>("Log");
        // The string-to-float check logs one result per culture. The English parse is expected to
        // give 0.4, and the French and Spanish parses are expected not to.
        Add<CheckStringToFloat>().DoTest();
        SwitchPerformance._isInBoost = false;
        SwitchPerformance.StartPerformanceMode(2);
        SwitchPerformance.StartPerformanceMode(3);
        SwitchPerformance.StartPerformanceMode(1);
        // The three start calls are made back to back. Boost is expected to still be on after two
        // frames and off after the third.
        StandInEngine.Frames(2);
        Application.logMessageReceived -= log;
        Assert.True(SwitchPerformance._isInBoost);
        StandInEngine.Frame();
        Assert.False(SwitchPerformance._isInBoost);
        Assert.Contains("Result (en): 0.4", logs);
        Assert.Contains("Result (fr): 0", logs);
        Assert.DoesNotContain("Result (es): 0.4", logs);
        DebugOnScreenText.Log("shown");
        StandInEngine.Frame();
        // Logs are drawn as one GUILayout label, ending with the latest messages.
        Assert.EndsWith("[Log] : Log4\n [Log] : shown", GUILayout.DrawnLabels.Single());
        Assert.Equal((flat, "RenderType"), (cam.replacementShader, cam.replacementTag));
        // The original mesh is cleared before cloning, so the copy's vertices can only come from
        // the data MeshSerialiser stored.
        filter.sharedMesh = null;
        GameObject copy = Object.Instantiate(meshObject);
        Assert.Equal(new[] { Vector3.zero, Vector3.right, Vector3.up }, copy.GetComponent<MeshFilter>().sharedMesh.vertices);
        Assert.Null(filter.sharedMesh);
        // The header row is dropped, quotes are stripped, the blank line is skipped, and columns
        // split on tabs.
        string[][] rows = FileUtils.ParseCSV(new TextAsset("head\n\"a\"\tb\n\nc\td"));
        Assert.Equal(new[] { new[] { "a", "b" }, new[] { "c", "d" } }, rows);
        Transform at = new GameObject("At").transform;
        at.position = new Vector3(10f, 0f, 0f);
        GizmoDrawUtils.DrawRect(new Rect(1f, 2f, 3f, -4f), at);
        GizmoDrawUtils.DrawCircle(0f, 0f, 1f);
        var lines = Gizmos.DrawnLines;
        // The rect is offset by the transform's (10,0,0), so its first edge runs from (11,2) to
        // (14,2). The fifth line starts the circle at (0,1,0), which leaves 36 of the 40 lines to
        // the circle.
        Assert.Equal((40, new Vector3(11f, 2f, 0f), new Vector3(14f, 2f, 0f), new Vector3(0f, 1f, 0f)), (lines.Count, lines[0].from, lines[1].to, lines[4].from));
        Rect rect = new Rect(0f, 0f, 10f, 10f);
        // Constrain clamps each axis into the rect. For a Vector3, Z is kept unchanged.
        Assert.Equal(new Vector2(0f, 10f), rect.Constrain(new Vector2(-5f, 20f)));
        Assert.Equal(new Vector3(10f, 5f, 7f), rect.Constrain(new Vector3(15f, 5f, 7f)));
        Assert.Equal(new Rect(0f, 0f, 4f, 5f), new Rect(0f, 0f, 1f, 1f).Union(new Rect(3f, 4f, 1f, 1f)));
        System.Reflection.Assembly project = typeof(RectExtensions).Assembly;
        // The extension classes are reached by name through reflection and invoked as static
        // methods.
        object Ext(string type, string method, params object[] args) =>
            project.GetType("com.dravevik.general.extensions." + type).GetMethod(method).Invoke(null, args);
        Color colour = new Color(1f, 0.5f, 0f, 0.999f);
        // Channels are scaled by 255 and truncated: 0.5 gives 127 (7F) and 0.999 gives 254 (FE).
        // ARGB puts alpha first and RGBA puts it last.
        Assert.Equal(("FEFF7F00", "FF7F00FE"), (Ext("ColorExtensions", "GetHexARGB", colour), Ext("ColorExtensions", "GetHexRGBA", colour)));
        at.rotation = Quaternion.Euler(0f, 0f, 90f);
        at.position = Vector3.zero;
        at.localScale = new Vector3(2f, 2f, 2f);
        // Undoing the 90-degree Z rotation maps the centre (2,0,0) to (0,-2,0), and halving for
        // the scale of 2 gives (0,-1,0). The extents (1,2,3) swap X and Y to (2,1,3), then halve
        // to (1,0.5,1.5).
        Bounds local = (Bounds)Ext("BoundsExtensions", "WorldToLocal", new Bounds(new Vector3(2f, 0f, 0f), new Vector3(2f, 4f, 6f)), at);
        Assert.True(local.center == new Vector3(0f, -1f, 0f) && local.extents == new Vector3(1f, 0.5f, 1.5f));
        // ToRect drops Z. A centre of (1,1) and size of (2,4) give a corner at (0,-1).
        Assert.Equal(new Rect(0f, -1f, 2f, 4f), Ext("BoundsExtensions", "ToRect", new Bounds(new Vector3(1f, 1f, 0f), new Vector3(2f, 4f, 6f))));
    }
}
