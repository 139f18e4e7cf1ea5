/*
 * Drives the game's scenes through Host in xUnit tests: each test loads a scene with Begin,
 * advances it with Host.Frame or Host.Run, feeds in clicks, touches, key presses and mouse
 * positions, then asserts on positions, sprites, colours, PlayerPrefs keys, the active scene and
 * text written to the console. The constructor resets the shared state, since xUnit builds a new
 * instance for each test. Click and Touch each advance one frame after their event, so its effects
 * show in the assertions that follow.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of the game through the example's scenes, driven as its commands do; each test
/// starts from a fresh scene load with PlayerPrefs cleared.</summary>
public class JobTests
{
    /// <summary>
    /// Collects what the code under test writes to the console; tests search it for window, sound,
    /// animation and exception messages.
    /// </summary>
    readonly StringWriter screen = new StringWriter();

    public JobTests()
    {
        // Redirected before any scene loads, so start-up messages such as the window size are
        // caught.
        Console.SetOut(screen);
        PlayerPrefs.DeleteAll();
        // Reset here because some tests change it, and the setting would otherwise carry into the
        // next test.
        Host.RefreshRate = 60;
        Scenes.Register();
    }

    /// <summary>
    /// A level above zero is stored under "level" before loading, so the scene can read it; the
    /// default 0 leaves the key as it is, which after the constructor's clear means unset.
    /// </summary>
    static void Begin(string scene, int level = 0)
    {
        if (level > 0)
        {
            PlayerPrefs.SetInt("level", level);
        }
        Host.Load(scene);
    }

    static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    static GameObject[] All(string name)
    {
        // Unlike Find, this returns every active object with the name, so clones that share a name
        // can be counted; inactive ones are left out.
        return Host.Objects.Where(o => o.activeInHierarchy && o.name == name).ToArray();
    }

    static void Click(string name)
    {
        Host.Click(Find(name).GetComponent<Button>());
        // The extra frame lets the click's effects show before the caller asserts.
        Host.Frame();
    }

    /// <summary>
    /// Passing false for begin ends the contact instead of starting it.
    /// </summary>
    static void Touch(GameObject a, GameObject b, bool begin = true)
    {
        Host.Touch(a, b, begin);
        Host.Frame();
    }

    static string ActiveScene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    static string Sprite(string button)
    {
        // Gives null when the button's Image has no sprite, which is how a locked level shows.
        return Find(button).GetComponent<Image>().sprite?.name;
    }

    static Color Skin
    {
        // The Shop object's material colour is the tint that the skin buttons apply.
        get { return Find("Shop").GetComponent<Renderer>().material.color; }
    }

    [Fact]
    public void MenuSetsItsWindowAndKeepsTheCursorShown()
    {
        Begin("Menu copy");
        // The 680x320 window is announced on load; after one frame, the cursor that the test hid
        // is visible again.
        Assert.Contains("window: 680x320", screen.ToString());
        Cursor.visible = false;
        Host.Frame();
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void LevelSelectShowsUnlockedLevelsAndOpensTheChosenOne()
    {
        Begin("Menu copy");
        Host.Frame();
        Assert.Equal("lake", Sprite("Level3"));
        Assert.Equal("credits", Sprite("CreditsButton"));
        Click("Level3");
        Assert.Equal(3, PlayerPrefs.GetInt("level"));
        Assert.Equal("Prototype", ActiveScene);

        Begin("Menu copy");
        Host.Frame();
        Click("CreditsButton");
        // Credits is stored as level 6, the same value the last checkpoint saves.
        Assert.Equal(6, PlayerPrefs.GetInt("level"));
        Assert.Equal("Credits", ActiveScene);
    }

    [Fact]
    public void SkinShopTintsThePreview()
    {
        Begin("Menu copy");
        Host.Frame();
        Assert.Equal("lava skin", Sprite("LavaSkin"));
        Assert.Equal("default skin", Sprite("DefaultSkin"));
        string[] skins = { "ForestSkin", "TownSkin", "LakeSkin", "MountainSkin", "LavaSkin" };
        Color[] tints = { Color.green, Color.grey, Color.blue, Color.black, Color.red };
        // The skin buttons map to tints in order; for example, the third, LakeSkin, gives blue.
        for (int i = 0; i < skins.Length; i++)
        {
            Click(skins[i]);
            Assert.Equal(tints[i], Skin);
        }
        // A skin clicked again after others still gives its own tint, and DefaultSkin restores
        // white.
        Click("LakeSkin");
        Assert.Equal(Color.blue, Skin);
        Click("DefaultSkin");
        Assert.Equal(Color.white, Skin);
    }

    [Fact]
    public void EscapeLeavesTheCredits()
    {
        Begin("Credits");
        Cursor.visible = false;
        Host.Press("escape");
        Assert.Equal("Menu copy", ActiveScene);
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void HazardsAreLaidOutFromTheSongAfterTheFirstDelay()
    {
        Begin("Prototype", 1);
        // At 0.4 s no pillar is out yet; by 1.2 s the first delay has passed and each hazard of
        // the song must be placed.
        Host.Run(0.4f);
        Assert.Empty(All("Pillar(Clone)"));
        Host.Run(0.8f);

        var interpreter = new SongInterpreter();
        Assert.True(interpreter.LoadFile("completesong2"));
        string[] song = interpreter.InterpretSong();
        string[] codes = { "p", "tr", "tr2", "ww", "ww2", "bl", "m", "bt" };
        string[] kinds = { "Pillar", "Tree", "Tree", "Wing", "Wing", "Barrel", "Meteor", "Boat" };
        Vector3 spawn = Find("HazardSpawn").transform.position;
        var turn = codes.ToDictionary(c => c, c => 0f);
        float time = 0;
        // The song is a flat list with six fields per hazard: code, delay, a tag, x, y and an
        // empty end. Delays add up, so with delays 0.5 and 1 the second hazard sits at time 1.5.
        for (int i = 0; i < song.Length; i += 6)
        {
            time += float.Parse(song[i + 1]);
            // Each hazard sits at the spawn point, moved left by x and down by y, and 60 units
            // ahead for each second of song time; with time 1.5 and spawn z 0, that is z 90.
            var at = new Vector3(spawn.x - float.Parse(song[i + 3]), spawn.y - float.Parse(song[i + 4]), spawn.z + 60 * time);
            // Wings fly on once placed, so their z may lie a little behind.
            var placed = All(kinds[Array.IndexOf(codes, song[i])] + "(Clone)").Single(o =>
                Math.Abs(o.transform.position.x - at.x) < 0.01 && Math.Abs(o.transform.position.y - at.y) < 0.01
                && Math.Abs(o.transform.position.z - at.z) < 6);
            // Keeps the last rotation seen for each code, so that paired variants can be compared.
            turn[song[i]] = placed.transform.rotation.y;
        }
        // tr2 and ww2 lean the opposite way to tr and ww.
        Assert.NotEqual(Math.Sign(turn["tr"]), Math.Sign(turn["tr2"]));
        Assert.NotEqual(Math.Sign(turn["ww"]), Math.Sign(turn["ww2"]));
        Assert.Equal(2, All("Wing(Clone)").Length);
    }

    // Vsync halves the display's rate: 30 frames a second at 60 Hz, 60 at 120 Hz, where each frame
    // moves half as far.
    [Theory, InlineData(60), InlineData(120)]
    public void HazardsMoveByTheirType(int hertz)
    {
        // step is how far one frame moves relative to 60 Hz: 1 at 60 Hz and 0.5 at 120 Hz.
        Host.RefreshRate = hertz;
        float step = 60f / hertz;
        Begin("Prototype", 1);
        Host.Run(1.2f);
        var trig = Find("HazardTrig");

        var pillar = Find("Pillar(Clone)");
        // While in the trigger, a pillar rises 2 steps a frame; once it has left and a short time
        // has passed, it sinks 10 steps a frame and is then deactivated.
        Touch(pillar, trig);
        float y = pillar.transform.position.y;
        Host.Frame();
        Assert.Equal(y + 2 * step, pillar.transform.position.y, 3);
        Touch(pillar, trig, false);
        Host.Run(0.12f);
        y = pillar.transform.position.y;
        Host.Frame();
        Assert.Equal(y - 10 * step, pillar.transform.position.y, 3);
        Host.Run(0.1f);
        Assert.False(pillar.activeInHierarchy);

        var trees = All("Tree(Clone)").Take(2).ToArray();
        float[] x = trees.Select(t => t.transform.position.x).ToArray();
        // The first tree uses Host.Touch directly, so both trees enter in the same single frame.
        Host.Touch(trees[0], trig, true);
        Touch(trees[1], trig);
        // In that frame a tree tips by 13 degrees times step, shifting it 10 times the sine
        // sideways: about 2.25 at 60 Hz and 1.13 at 120 Hz. The second tree tips the other way.
        float tip = 10 * (float)Math.Sin(13 * step * Math.PI / 180);
        Assert.Equal(tip, Math.Abs(trees[0].transform.position.x - x[0]), 3);
        Assert.Equal(-(trees[0].transform.position.x - x[0]), trees[1].transform.position.x - x[1], 3);

        var wing = Find("Wing(Clone)");
        float z = wing.transform.position.z;
        Host.Frame();
        // Wings move back 6 units per second of frame time, not by step.
        Assert.Equal(z - 6 * Time.deltaTime, wing.transform.position.z, 3);

        var barrel = Find("Barrel(Clone)");
        Touch(barrel, trig);
        y = barrel.transform.position.y;
        Host.Frame();
        // A barrel in the trigger drops one step a frame.
        Assert.Equal(y - step, barrel.transform.position.y, 3);
    }

    [Fact]
    public void EachHitOnThePlayerCountsAndTheCountStartsAtZero()
    {
        Begin("Prototype", 1);
        Host.Run(1.2f);
        // A hit counts whichever of the two objects is given first.
        Touch(Find("Sala"), Find("Pillar(Clone)"));
        Touch(Find("Barrel(Clone)"), Find("Sala"));
        Assert.Equal("Hit: 2", Find("HitText").GetComponent<Text>().text);
        // Reloading the scene sets the count back to zero.
        Begin("Prototype");
        Host.Frame();
        Assert.Equal("Hit: 0", Find("HitText").GetComponent<Text>().text);
    }

    [Fact]
    public void PlayerFollowsTheClampedMouseAndTheCameraRunsOnceActive()
    {
        Begin("Prototype", 3);
        var cam = Find("Main Camera").GetComponent<Camera>();
        Host.Frame();
        // Level 3 starts the camera 230 units behind Spawn3, with the player's model hidden.
        Assert.Equal(Find("Spawn3").transform.position.z - 230, cam.transform.position.z);
        Assert.False(Find("SalaModel").GetComponent<SkinnedMeshRenderer>().enabled);

        var sala = Find("Sala").transform;
        // At 340,160, the middle of the 680x320 window, the player sits on the camera's axis, 10
        // units ahead.
        Host.Mouse(340, 160);
        Host.Frame();
        Assert.Equal(cam.transform.position + new Vector3(0, 0, 10), sala.position);
        // Mouse positions past the edges are clamped on screen to x 85..612 and y 64..288.
        Host.Mouse(0, 0);
        Host.Frame();
        Assert.Equal(new Vector3(85, 64, 10), cam.WorldToScreenPoint(sala.position));
        Host.Mouse(1000, 1000);
        Host.Frame();
        Assert.Equal(new Vector3(612, 288, 10), cam.WorldToScreenPoint(sala.position));

        // After 10 s the model shows and the camera moves 2 units a frame, which at 30 frames a
        // second is 60 units a second.
        Host.Run(10);
        Assert.True(Find("SalaModel").GetComponent<SkinnedMeshRenderer>().enabled);
        float z = cam.transform.position.z;
        Host.Frame();
        Assert.Equal(z + 2, cam.transform.position.z);
        // At 120 Hz vsync gives 60 frames a second; the camera keeps the song's 60 units a second.
        Host.RefreshRate = 120;
        z = cam.transform.position.z;
        Host.Run(1);
        Assert.Equal(z + 60, cam.transform.position.z, 0.01);
    }

    [Fact]
    public void TheRunLoadsPlaysTheStageAndSavesCheckpoints()
    {
        Begin("Prototype", 2);
        var loading = Find("LoadingText").GetComponent<Text>();
        Host.Frame();
        // The loading text changes once a second through one, two and three dots, then back to
        // plain Loading.
        foreach (string dots in new[] { "Loading .", "Loading . .", "Loading . . .", "Loading" })
        {
            Host.Run(1);
            Assert.Equal(dots, loading.text);
        }
        Host.Run(6.1f);
        var song = Find("Song - Complete").GetComponent<AudioSource>();
        // Level 2 starts the song at 88.0255 s; by this point it plays, the loading text is hidden
        // and the overlay alpha is below 0.99.
        Assert.Equal(88.0255f, song.time);
        Assert.True(song.isPlaying);
        Assert.False(loading.enabled);
        Assert.InRange(Find("Overlay").GetComponent<Image>().color.a, 0, 0.99f);

        var sala = Find("Sala");
        // Each checkpoint raises unlocked to its stage: Town to 2 and Credits to 6; Credits also
        // stores level 6 and opens the Credits scene.
        Touch(sala, Find("TownCheckpoint"));
        Assert.Equal(2, PlayerPrefs.GetInt("unlocked"));
        Touch(sala, Find("CreditsAudioTrigger"));
        Assert.True(Find("Song - Credits").GetComponent<AudioSource>().isPlaying);
        Touch(sala, Find("CreditsCheckpoint"));
        Assert.Equal(6, PlayerPrefs.GetInt("unlocked"));
        Assert.Equal(6, PlayerPrefs.GetInt("level"));
        Assert.Equal("Credits", ActiveScene);

        Begin("Prototype", 1);
        Host.Run(10.1f);
        // Level 1 plays the song from 0 s after a 5.5 s delay.
        Assert.Contains("sound: Song - Complete plays from 0 s after 5.5 s", screen.ToString());
        Host.Press("escape");
        Assert.Equal("Menu copy", ActiveScene);
    }

    [Fact]
    public void LockedLevelsAndSkinsDoNothing()
    {
        Begin("Menu copy");
        // The menu unlocks everything on load; a lower value read by Start locks the rest.
        PlayerPrefs.SetInt("unlocked", 2);
        Host.Frame();
        // A level above unlocked has no sprite and ignores clicks, so level stays 0.
        Assert.Null(Sprite("Level3"));
        Assert.Equal("town", Sprite("Level2"));
        Click("Level3");
        Assert.Equal("Menu copy", ActiveScene);
        Assert.Equal(0, PlayerPrefs.GetInt("level"));
        // LakeSkin is past the limit and does nothing, while ForestSkin is within it and still
        // tints.
        Click("LakeSkin");
        Assert.Equal(Color.white, Skin);
        Click("ForestSkin");
        Assert.Equal(Color.green, Skin);
    }

    [Fact]
    public void AnEmptyPoolSkipsItsHazards()
    {
        Begin("Prototype", 1);
        // Set before the first hazards are placed at 1.2 s: pillars are then skipped without any
        // exception, while both wings still appear.
        ObjectPooler.SharedInstance.amountToPool = 0;
        Host.Run(1.2f);
        Assert.Empty(All("Pillar(Clone)"));
        Assert.Equal(2, All("Wing(Clone)").Length);
        Assert.DoesNotContain("Exception", screen.ToString());
    }

    [Fact]
    public void ACheckpointNeverLowersTheUnlockedStages()
    {
        Begin("Prototype", 1);
        PlayerPrefs.SetInt("unlocked", 5);
        Touch(Find("Sala"), Find("TownCheckpoint"));
        // TownCheckpoint would set 2, but the stored 5 is kept; level still becomes 2.
        Assert.Equal(5, PlayerPrefs.GetInt("unlocked"));
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void ADeathFadesOutAndReloadsAtTheSavedLevel()
    {
        Begin("Prototype", 1);
        Host.Run(10.5f);
        var sala = Find("Sala");
        // LakeCheckpoint stores level 3; the pillar hit that follows plays the squirm animation.
        Touch(sala, Find("LakeCheckpoint"));
        Touch(sala, Find("Pillar(Clone)"));
        Assert.Contains("animation: Sala plays sala_Squirm", screen.ToString());
        Host.Run(1.8f);
        // At 1.8 s the scene is unchanged, with the song quieter and the overlay alpha above 1; a
        // further 0.2 s and a frame reload it, putting the player at level 3 and the camera back
        // at Spawn3's start.
        Assert.Same(sala, Find("Sala"));
        Assert.InRange(Find("Song - Complete").GetComponent<AudioSource>().volume, 0, 0.99f);
        Assert.True(Find("Overlay").GetComponent<Image>().color.a > 1);
        Host.Run(0.2f);
        Host.Frame();
        Assert.NotSame(sala, Find("Sala"));
        Assert.Equal(3, Find("Sala").GetComponent<PlayerInfo>().level);
        Assert.Equal(Find("Spawn3").transform.position.z - 230, Find("Main Camera").transform.position.z);
    }
}
