// The host's part that Unity's scene files play: builds the three scenes that the code names, with
// the objects that the scripts look up and the public fields that they read. Art is blank
// placeholders that carry a name.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Host.AddScene("Menu copy", Menu);
        Host.AddScene("Prototype", Prototype);
        // The credits scene holds a single object, named Credits, carrying CreditExit.
        Host.AddScene("Credits", () => Add<CreditExit>("Credits"));
    }

    static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    static Button NewButton(string name)
    {
        // The Image goes on first, so the button's image property, which looks it up on the same
        // object, finds it.
        return Add<Image>(name).gameObject.AddComponent<Button>();
    }

    static Sprite NewSprite(string name)
    {
        // Only the name is used: images print it and the tests compare it.
        return new Sprite { name = name };
    }

    static void Menu()
    {
        Add<MenuControl>("Menu");

        var levels = Add<LevelManager>("LevelSelect");
        levels.lvl1Button = NewButton("Level1");
        levels.lvl2Button = NewButton("Level2");
        levels.lvl3Button = NewButton("Level3");
        levels.lvl4Button = NewButton("Level4");
        levels.lvl5Button = NewButton("Level5");
        levels.creditsButton = NewButton("CreditsButton");
        levels.lvl1Sprite = NewSprite("forest");
        levels.lvl2Sprite = NewSprite("town");
        levels.lvl3Sprite = NewSprite("lake");
        levels.lvl4Sprite = NewSprite("mountain");
        levels.lvl5Sprite = NewSprite("volcano");
        levels.creditsSprite = NewSprite("credits");

        // The shop object's own Renderer is the skin preview that the shop tints.
        var shop = Add<Renderer>("Shop").gameObject.AddComponent<ShopManager>();
        shop.defaultSkinButton = NewButton("DefaultSkin");
        shop.forestSkinButton = NewButton("ForestSkin");
        shop.townSkinButton = NewButton("TownSkin");
        shop.lakeSkinButton = NewButton("LakeSkin");
        shop.mountainSkinButton = NewButton("MountainSkin");
        shop.lavaSkinButton = NewButton("LavaSkin");
        shop.defaultSprite = NewSprite("default skin");
        shop.forestSprite = NewSprite("forest skin");
        shop.townSprite = NewSprite("town skin");
        shop.waterSprite = NewSprite("lake skin");
        shop.mountainSprite = NewSprite("mountain skin");
        shop.lavaSprite = NewSprite("lava skin");
    }

    static void Prototype()
    {
        var cam = Add<Camera>("Main Camera");
        var canvas = Add<Canvas>("Canvas");
        var overlay = Add<Image>("Overlay");
        overlay.color = Color.black;
        overlay.transform.parent = canvas.transform;
        Add<Text>("LoadingText").text = "Loading";
        Add<AudioSource>("Song - Complete");
        Add<AudioSource>("Song - Credits");
        var hits = Add<HitCounter>("HitText");
        // The counter writes to a Text on its own object, which is where the tests read it.
        hits.text = hits.gameObject.AddComponent<Text>();

        // The hazards of a stage lie 60 units a second of song ahead of the hazard spawn point;
        // each stage's spawn point puts the camera where its part of the song begins.
        var hazardSpawn = Place("HazardSpawn", new Vector3(0, 0, 340));
        float[] stageStarts = { 88.0255f, 168, 253, 350, 400 };

        // Tagged Player so a lookup by tag finds it.
        var sala = new GameObject("Sala") { tag = "Player" };
        sala.AddComponent<Collider>();
        sala.AddComponent<Animation>();
        var info = sala.AddComponent<PlayerInfo>();
        info.canvas = canvas;
        var control = sala.AddComponent<PlayerControl>();
        control.mainCam = cam;
        control.player = info;
        // Spawn2 to Spawn6, one for each level from 2; Spawn3 lies at z = 560 + 60 × 168 = 10640.
        control.spawnPoints = stageStarts.Select((t, i) => Place("Spawn" + (i + 2), new Vector3(0, 0, 560 + 60 * t))).ToArray();
        Add<SkinnedMeshRenderer>("SalaModel").transform.parent = sala.transform;

        string[] kinds = { "Pillar", "Tree", "Wing", "Barrel", "Meteor", "Boat" };
        var enemy = new GameObject[kinds.Length];
        for (int k = 0; k < kinds.Length; k++)
        {
            // The index becomes the hazard's type, and the pool below takes prefabs by the same
            // index, so the order of kinds must not change.
            enemy[k] = Host.Prefab(kinds[k]);
            enemy[k].AddComponent<HazardMovement>().type = k;
            enemy[k].AddComponent<HazardHit>();
            enemy[k].AddComponent<Collider>();
        }
        var hazards = Add<HazardManager>("HazardManager");
        hazards.playerInfo = info;
        hazards.enemy = enemy;
        hazards.spawnPoints = new[] { hazardSpawn };
        // Wing, index 2, gets no pool field.
        var pool = Add<ObjectPooler>("ObjectPooler");
        pool.pillar = enemy[0];
        pool.trees = enemy[1];
        pool.barrel = enemy[3];
        pool.meteor = enemy[4];
        pool.boat = enemy[5];
        pool.amountToPool = 10;

        Add<Collider>("HazardTrig");
        // Bare colliders that the tests touch by name, such as TownCheckpoint.
        foreach (string stage in new[] { "Town", "Lake", "Mountain", "Volcano", "Credits" })
        {
            Add<Collider>(stage + "AudioTrigger");
            Add<Collider>(stage + "Checkpoint");
        }
    }

    static Transform Place(string name, Vector3 position)
    {
        var point = new GameObject(name).transform;
        point.position = position;
        return point;
    }
}
