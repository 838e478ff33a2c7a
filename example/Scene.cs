// The game's scene, built as Unity loads one: the objects the scripts find by name, each field set
// as the Inspector would. Art and sound are blank placeholders named for what they stand for.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene inside Engine.Load, where no messages are sent; the static fields carry shared
/// assets from Build to the helper methods.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Collects what Player makes so Build can wire it into the managers. Parts are in the order
    /// Head, Body, Arm, Leg, and Weapons follow the weaponNames order.
    /// </summary>
    class Stickman
    {
        public GameObject Root, Head, Dragger;
        public PlayerManager Manager;
        public readonly List<GameObject> Parts = new List<GameObject>(), Weapons = new List<GameObject>();
    }

    /// <summary>
    /// Hits reads these fields, so Build must create them before Player or Enemy runs.
    /// </summary>
    static AudioClip punch, blade, blunt;
    static KickUiText kick;
    /// <summary>
    /// Fifteen sprites, three per skin in the order Hands, Head, AllParts; index = skin × 3 + part,
    /// so Yoda's head is 3 × 3 + 1 = 10.
    /// </summary>
    static Sprite[] skins;

    public static void Load() => Engine.Load(Build);

    static void Build()
    {
        punch = new AudioClip { name = "Punch" };
        blade = new AudioClip { name = "BladeHit" };
        blunt = new AudioClip { name = "BluntHit" };
        skins = new[] { "C3Po", "Chubakka", "WhiteShturm", "Yoda", "DartWeaider" }
            .SelectMany(skin => new[] { "Hands", "Head", "AllParts" }.Select(part => new Sprite { name = skin + part })).ToArray();

        // Screen texts and controls
        Label("CountWave", "");
        var winText = Label("WinText", "W I N !", false);
        var winTwoPlayers = Label("WinTextTwoPlayers", "", false);
        var health1 = Label("Health1", "");
        var health2 = Label("Health2", "");
        var skinName = Label("SkinName", "C3Po");
        var shopName = Label("ShopName", "Weapons");
        var lockText = Label("LockText", "");
        // Title gets a localization component holding its two texts.
        var title = Label("Title", "").gameObject.AddComponent<localization>();
        title._rus = "БОИ СТИКМЕНОВ";
        title._eng = "STICKMAN FIGHTS";
        // KickText gets a RectTransform through the constructor's types list, and its Text and
        // Animator start disabled.
        var kickText = Make("KickText", types: typeof(RectTransform));
        kickText.AddComponent<Text>().enabled = false;
        kickText.AddComponent<Animator>().enabled = false;
        kick = kickText.AddComponent<KickUiText>();
        // Four images named Stick1 to Stick4, handed to GameManager in that order.
        var sticks = Enumerable.Range(1, 4).Select(i => Make("Stick" + i).AddComponent<Image>()).ToArray();
        var mainMenu = Make("MainMenu");
        // The loss menu starts inactive and holds the "W I N !" text, which starts disabled.
        var lossMenu = Make("LossMenu", active: false);
        lossMenu.AddComponent<CostilLossMenu>()._textWin = winText;
        var animAds = Make("AnimAds", active: false);
        Make("Slider", types: typeof(RectTransform)).AddComponent<ControlPosSliderOne>();
        var playButton = Make("PlayButton").AddComponent<Button>();
        var nextButton = Make("NextButton").AddComponent<Button>();

        // Managers and camera
        var gm = Make("GameManager").AddComponent<GameManager>();
        var sound = Make("SoundManager");
        var sm = sound.AddComponent<SoundManager>();
        // Music and Sounds are children of SoundManager, each with its own AudioSource.
        sm._music = Make("Music", sound.transform).AddComponent<AudioSource>();
        sm._sounds = Make("Sounds", sound.transform).AddComponent<AudioSource>();
        var rig = Make("CameraRig");
        var camCon = rig.AddComponent<CameraControl>();
        // The camera is a child of the rig at local z −10, so the rig's position decides what is
        // seen.
        var cam = Make("Main Camera", rig.transform);
        cam.transform.localPosition = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        // Both movement scripts sit on the camera and are linked to their player's dragger and
        // head body further down.
        var move1 = cam.AddComponent<MovePlayer>();
        var move2 = cam.AddComponent<MovePlayerTwo>();
        var blood = Make("Blood");
        blood.AddComponent<ParticleSystem>();
        blood.AddComponent<BloodControl>();

        // The two stickmen
        var p1 = Player(1, -10, "HeadPlayer", "ArmPlayer", "LegPlayer",
            new[] { "Katana", "Sword", "Hammer", "Truncheon", "Lightsaber", "Untagged", "Untagged", "Sy", "Box" },
            "RevolverShoot", "BlasterShoot");
        var p2 = Player(2, 10, "HeadPlayer2", "ArmPlayer2", "LegPlayer2",
            new[] { "KatanaOtherPlayer", "SwordOtherPlayer", "HammerOtherPlayer", "TruncheonOtherPlayer", "LightsaberOtherPlayer", "Untagged", "Untagged", "SyOP", "BoxOP" },
            "RevolverShootOthPl", "BlasterShootOP");
        foreach (var p in new[] { p1, p2 })
        {
            p.Manager.HealthUI = p == p1 ? health1 : health2;
            p.Manager._gameManager = gm;
        }
        // At first the camera follows only player one's head.
        camCon.m_Targets.Add(p1.Head.transform);
        move1.dragger = p1.Dragger;
        move1.HeadMoveRb = p1.Head.GetComponent<Rigidbody2D>();
        move2.dragger = p2.Dragger;
        move2.HeadMoveRb = p2.Head.GetComponent<Rigidbody2D>();

        // Enemies
        var enemies = Enumerable.Range(0, 5).Select(i => Enemy(i, p1.Head.transform)).ToArray();

        gm.Blood = blood;
        gm._enemiesObjects = enemies;
        // Index 0 of _allParts is the head's reset component, so these are the enemies' head
        // transforms.
        gm._enemiesTransform = enemies.Select(e => e.GetComponent<EnemyManager>()._allParts[0].transform).ToArray();
        gm._enemiesDraggerControl = enemies.Select(e => e.GetComponent<MoveEnemy>()).ToArray();
        gm._playerObj = p1.Root;
        gm._playerObj2 = p2.Root;
        gm._playerTwoTransform = p2.Head.transform;
        gm._pm = p1.Manager;
        gm._lossMenu = lossMenu;
        gm._mainMenu = mainMenu;
        gm._stick1 = sticks[0];
        gm._stick2 = sticks[1];
        gm._stick3 = sticks[2];
        gm._stick4 = sticks[3];
        gm._winTextTwoPlayerMode = winTwoPlayers;
        gm._healthUi = new[] { health1.gameObject, health2.gameObject };
        gm._resetWeapons = p1.Weapons.ToArray();
        gm._resetWeaponsPlayer2 = p2.Weapons.ToArray();
        gm._animAds = animAds;
        gm._moreGames = "https://example.org/more-games";
        gm._privacyPolicy = "https://example.org/privacy-policy";
        // Eight bodies, player one's four parts first, each in Head, Body, Arm, Leg order.
        gm._playerRbMassiv = p1.Parts.Concat(p2.Parts).Select(o => o.GetComponent<Rigidbody2D>()).ToArray();
        gm._camCon = camCon;

        // Shops, locks and skins
        var locks = Make("Locks").AddComponent<LockControl>();
        locks._buttonNext = nextButton;
        // Lock0 and Lock1 are inactive children of Locks, and each one points at PlayButton.
        locks._allBlocksIcon = Enumerable.Range(0, 2).Select(i => Make("Lock" + i, locks.transform, active: false)).ToArray();
        foreach (var icon in locks._allBlocksIcon)
            icon.AddComponent<LockEnabled>()._playButton = playButton;
        foreach (var p in new[] { p1, p2 })
        {
            int n = p == p1 ? 1 : 2;
            var shop = Make("Shop" + n).AddComponent<ControlIndexShop>();
            shop._lc = locks;
            // Shop one uses lock index 0 and shop two uses index 1.
            shop._indexLock = n - 1;
            shop._textName = shopName;
            shop._animAds = animAds;
            shop._objectsInGameScreen = p.Weapons.ToArray();
            // One inactive icon per weapon in the same order, named for example Shop1Katana1Icon.
            shop._allSpriteWeaponsInScene = p.Weapons.Select(w => Icon("Shop" + n + w.name + "Icon", shop.transform)).ToArray();
        }
        var colors = Make("Skins").AddComponent<ColorControl>();
        // The two heads carry different handler types, as chosen in Player.
        colors._headPlayer1 = p1.Head.GetComponent<DopHeadPlayer>();
        colors._headPlayer2 = p2.Head.GetComponent<HeadPlayerAction>();
        // Parts[2] is the arm, which takes the hands sprite; Parts[1] and Parts[3] are the body
        // and leg, which take the AllParts sprite.
        colors._srForGetHands = new[] { p1.Parts[2].GetComponent<SpriteRenderer>() };
        colors._srForGetHead = p1.Head.GetComponent<SpriteRenderer>();
        colors._srForGetAllParts = new[] { p1.Parts[1], p1.Parts[3] }.Select(o => o.GetComponent<SpriteRenderer>()).ToArray();
        colors._uiTextColors = skinName;
        colors._animAds = animAds;
        colors._allSpriteWeaponsInScene = Enumerable.Range(0, 5).Select(i => Icon("SkinIcon" + i, colors.transform)).ToArray();
        // Index = skin × 3 + part, following the order of the skins array.
        colors._handsC3Po = skins[0]; colors._headC3PO = skins[1]; colors._allPartsC3Po = skins[2];
        colors._handsChubakka = skins[3]; colors._headChubakka = skins[4]; colors._allPartsChubakka = skins[5];
        colors._handsWhiteShturm = skins[6]; colors._headWhiteShturm = skins[7]; colors._allPartsWhiteShturm = skins[8];
        colors._handsYoda = skins[9]; colors._headYoda = skins[10]; colors._allPartsYoda = skins[11];
        colors._handsDartWeaider = skins[12]; colors._headDartWeaider = skins[13]; colors._allPartsDartWeaider = skins[14];
        // The field is not public, so it is set by reflection; if it were renamed, GetField would
        // return null and SetValue would throw during loading.
        typeof(ColorControl).GetField("_upBorder", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(colors, 4);
        var panel = Make("LockPanel", active: false);
        var hands = Make("HandsLock", active: false).AddComponent<HandsSpriteControls>();
        hands._setNameGroupIndexes = "Hands";
        hands._index = 2;
        hands._rus = "Посмотри видео, чтобы открыть";
        hands._eng = "Watch a video to unlock";
        hands._lockButtonParentPanel = panel;
        hands._lockButton = Make("HandsLockIcon", panel.transform, active: false);
        hands._yesButtonShowAd = Make("YesButton", panel.transform).AddComponent<Button>();
        hands._forSetText = lockText;
        hands._animAds = animAds;

        // Traps
        Solid(Make("Saw", y: 10, tag: "Circular", active: false)).AddComponent<CircularControl>();
        var picks = Make("Picks", y: -15, active: false).AddComponent<PicksControl>();
        // Three picks at local x = 6 × i − 6, that is −6, 0 and 6, under Picks at y −15.
        picks._picksObjects = Enumerable.Range(0, 3).Select(i => Solid(Make("Pick" + i, picks.transform, x: 6 * i - 6, tag: "Picks"))).ToArray();
        var zipper = Solid(Make("Zipper", tag: "Zipper", active: false));
        zipper.AddComponent<Rigidbody2D>();
        zipper.AddComponent<ZipperControl>();
        // The bobbina holds a reference to the zipper object made just above.
        Make("Bobbina", y: -13.44f, active: false).AddComponent<BobbinaControl>()._zipper = zipper;
        Solid(Make("Stone", x: -20, y: -10, tag: "Stone"));
        Solid(Make("Wall", x: 40, tag: "Wall"));
        var follower = Make("ExperimentalEnemy", active: false);
        follower.AddComponent<SpringJoint2D>();
        // The experimental enemy follows player one's head.
        follower.AddComponent<ExperimentalMoveEnemy>()._headPlayer = p1.Head.transform;
    }

    static Stickman Player(int n, float x, string headTag, string armTag, string legTag, string[] weaponTags,
        string revolverShellTag, string blasterShellTag)
    {
        // The root starts inactive at the origin, so the parts' local positions are also world
        // positions.
        var s = new Stickman { Root = Make(n == 1 ? "StickmanPlayer" : "StickmanPlayer2", active: false) };
        s.Manager = s.Root.AddComponent<PlayerManager>();
        s.Manager._namePlayer = "Player " + n;
        var resets = new List<ResetPlayers>();
        foreach (var (part, tag, dx, dy) in new[] { ("Head", headTag, 0f, 4f), ("Body", "Untagged", 0f, 0f), ("Arm", armTag, 2f, 1f), ("Leg", legTag, 0f, -4f) })
        {
            // Positions are offsets from x; the sprite index is 1 for the head, 0 for the arm and
            // 2 for the body and leg.
            var o = Part(part + n, s.Root.transform, x + dx, dy, tag, part == "Head" ? 1 : part == "Arm" ? 0 : 2);
            o.AddComponent<SpeedControl>();
            var reset = o.AddComponent<ResetPlayers>();
            reset._startPositionPart = new Vector3(x + dx, dy, 0);
            // In the menu each part is placed around x 0, two units higher than in play.
            reset._selectPositionPartInMenu = new Vector3(dx, dy + 2, 0);
            resets.Add(reset);
            // Player one's parts get the Dop handlers and player two's get the Action handlers;
            // Hits fills the same four fields on each.
            if (n == 1 && part == "Head") Hits(o.AddComponent<DopHeadPlayer>());
            else if (n == 1) Hits(o.AddComponent<DopBodyPlayer>());
            else if (part == "Head") Hits(o.AddComponent<HeadPlayerAction>());
            else Hits(o.AddComponent<BodyPlayerAction>());
            s.Parts.Add(o);
        }
        s.Head = s.Parts[0];
        s.Manager._allPartsPlayers = resets.ToArray();
        s.Manager._allSpriteRendererReset = s.Parts.Select(o => o.GetComponent<SpriteRenderer>()).ToArray();

        // Weapons are inactive children of the arm at local x 1, each with a collider.
        var arm = s.Parts[2].transform;
        var weaponNames = new[] { "Katana", "Sword", "Hammer", "Truncheon", "Lightsaber", "Revolver", "Blaster", "Sy", "Box" };
        for (int i = 0; i < weaponNames.Length; i++)
            s.Weapons.Add(Solid(Make(weaponNames[i] + n, arm, x: 1, tag: weaponTags[i], active: false)));
        var revolver = s.Weapons[5].transform;
        var blaster = s.Weapons[6].transform;
        // Both shells are inactive children of the player's root, and a RevolverShoot on the
        // revolver and on the blaster each gets its own shell.
        var bullet = Shell("Shell" + n, revolverShellTag, s.Root).AddComponent<ShellControl>();
        bullet._posSpawn = revolver;
        revolver.gameObject.AddComponent<RevolverShoot>()._shell = bullet.gameObject;
        var blast = Shell("BlasterShell" + n, blasterShellTag, s.Root).AddComponent<ShelBlasterControl>();
        blast._posSpawn = blaster;
        blaster.gameObject.AddComponent<RevolverShoot>()._shell = blast.gameObject;

        // The dragger is a top-level object with a spring joint at the head's starting point.
        s.Dragger = Make("Dragger" + n, x: x, y: 4);
        s.Dragger.AddComponent<SpringJoint2D>();
        return s;
    }

    static GameObject Shell(string name, string tag, GameObject player)
    {
        var o = Solid(Make(name, player.transform, tag: tag, active: false));
        o.AddComponent<Rigidbody2D>();
        return o;
    }

    static GameObject Enemy(int i, Transform playerHead)
    {
        // For example, i = 2 gives x = 36; the arm sits at −2, on the side facing the player.
        float x = 20 + 8 * i;
        var root = Make("Enemy" + i, active: false);
        var manager = root.AddComponent<EnemyManager>();
        var move = root.AddComponent<MoveEnemy>();
        var parts = new List<ResetPositionAndRotation>();
        foreach (var (part, tag, dx, dy) in new[] { ("Head", "HeadEnemy", 0f, 4f), ("Body", "Untagged", 0f, 0f), ("Arm", "ArmEnemy", -2f, 1f), ("Leg", "LegEnemy", 0f, -4f) })
        {
            var o = Part("Enemy" + i + part, root.transform, x + dx, dy, tag, part == "Head" ? 1 : part == "Arm" ? 0 : 2);
            if (part == "Head") Hits(o.AddComponent<HeadEnemyAction>());
            else Hits(o.AddComponent<BodyEnemyAction>());
            var reset = o.AddComponent<ResetPositionAndRotation>();
            reset._startPositionPart = new Vector3(x + dx, dy, 0);
            parts.Add(reset);
        }
        manager.Index = i;
        manager._allParts = parts.ToArray();
        manager._moveEnemyComponent = move;
        // The dragger is made at the enemy's head height, outside the enemy's root.
        move.dragger = Make("Enemy" + i + "Dragger", x: x, y: 4);
        move.dragger.AddComponent<SpringJoint2D>();
        move.HeadMoveRb = parts[0].GetComponent<Rigidbody2D>();
        move._playerPos = playerHead;
        return root;
    }

    // A body part: sprite of the first skin (0 hands, 1 head, 2 the rest), body and collider.
    static GameObject Part(string name, Transform parent, float x, float y, string tag, int sprite)
    {
        // Every part starts in the first skin's sprite and gets a collider and a rigidbody.
        var o = Solid(Make(name, parent, x, y, tag));
        o.AddComponent<SpriteRenderer>().sprite = skins[sprite];
        o.AddComponent<Rigidbody2D>();
        return o;
    }

    // The hit handlers' shared Inspector fields: the kick text and the three hit sounds.
    static void Hits(Component handler)
    {
        // Looks up public fields by name; a handler type without one of them makes GetField return
        // null, and the exception escapes Engine.Load.
        var type = handler.GetType();
        type.GetField("_kickUiText").SetValue(handler, kick);
        type.GetField("_soundKick").SetValue(handler, punch);
        type.GetField("_soundKickWithWeaponsCol").SetValue(handler, blade);
        type.GetField("_soundKickWithWeaponsTup").SetValue(handler, blunt);
    }

    static GameObject Solid(GameObject o)
    {
        o.AddComponent<Collider2D>();
        return o;
    }

    static GameObject Icon(string name, Transform parent)
    {
        var o = Make(name, parent, active: false);
        o.AddComponent<Image>();
        return o;
    }

    static Text Label(string name, string text, bool enabled = true)
    {
        var label = Make(name).AddComponent<Text>();
        label.text = text;
        label.enabled = enabled;
        return label;
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged",
        bool active = true, params System.Type[] types)
    {
        // Extra component types go to the constructor; the tag defaults to Untagged.
        var o = new GameObject(name, types) { tag = tag };
        // With worldPositionStays false, the position below is local, and a null parent leaves the
        // object at the root.
        o.transform.SetParent(parent, false);
        o.transform.localPosition = new Vector3(x, y, 0);
        // The active flag is set last; while loading, no Awake or OnEnable is sent.
        o.SetActive(active);
        return o;
    }
}
