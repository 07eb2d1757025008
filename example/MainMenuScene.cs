// The MainMenu game's scene. The cat runs along +x from the origin in the middle lane (z 0.59);
// the menu camera looks along +z at the panels standing at z -1 in front of the start.
using UnityEngine;

public static partial class Scenes
{
    public static void MainMenu()
    {
        // Host.Load has just zeroed the tilt through Engine.Reset, so it is set here before any
        // script wakes; the tilt command can change it later.
        Input.acceleration = new Vector3(0, -1, 0);
        // The floor's centre is at z 0.6 and it is 6 wide, so it spans z -2.4 to 3.6. It is 1100
        // long around x 500, so it spans x -50 to 1050.
        Floor(0.6f);

        GameObject player = Make("player", 0, 0, 0.59f);
        avance run = player.AddComponent<avance>();
        player.AddComponent<AudioSource>();
        run.rayPosition = Make("RayPosition", 0, 0.185f, 0, player).transform;
        run.collisionOn = true;
        run.jumpAudio = Sound("jump", 0.5f);
        // The rotation node sits 0.23 ahead of the player, so its children (the animated cat and
        // the detector) are offset by that much along the run.
        GameObject rotation = Make("catRotation", 0.23f, 0, 0, player);
        GameObject catAnim = Make("CatAnim", 0, 0, 0, rotation);
        catAnim.Clips("idle", 1f, "start", 2f, "walk", 0.8f, "run", 0.6f, "jump", 0.7f, "crash", 1f);
        Make("Bip01 Spine3", 0, 0.15f, 0, catAnim);
        // The renderer is what powerUpItem switches on for effect 2; it finds CatShield by name,
        // so the object must stay active and keep this name.
        Make("CatShield", 0, 0.15f, 0, catAnim).Shown();
        // World centre is x 0 + 0.23 + 1 = 1.23. The box is 0.8 long, so it covers x 0.83 to 1.63,
        // and 1.5 wide, so it covers z -0.16 to 1.34 around the middle lane. It is solid, with a
        // kinematic body.
        GameObject detector = Make("ObjtDetector", 1, 0.2f, 0, rotation).Size(0.8f, 0.3f, 1.5f);
        detector.Box<BoxCollider>();
        detector.AddComponent<Rigidbody>().isKinematic = true;
        detector.AddComponent<ObjtDetector>().textObst = Make("ObstWarning", 0, 0.5f, 0, detector).Text();
        Make("Blob Shadow Projector", 0, 0.75f, 0).Shown();
        Make("CatShadowLow", 0, 0.01f, 0).Shown();
        Make("ChainCrack", -0.5f, 0.2f, 0.6f).Shown();

        // Both flags are false, so CamTarget's box is solid, unlike the Doggy and DecoRunner
        // boxes, which are triggers.
        GameObject target = Runner("CamTarget", 0, false, false).Tagged("Player");
        Make("CamFocalPoint", 1, 0, 0, target);
        GameObject doggy = Runner("Doggy", 1.5f, false, true);
        dogFollower dog = doggy.AddComponent<dogFollower>();
        doggy.AddComponent<AudioSource>();
        dog.dogInAudio = Sound("dogIn", 1);
        dog.dogOutAudio = Sound("dogOut", 1);
        doggy.AddComponent<Rigidbody>().isKinematic = true;
        // The deco runner waits just before DecoCreatorStart, so each run's first house is made as
        // the run begins; angulos stays off (a test turns it on).
        Make("DecoCreatorStart", 1.6f, 0.2f, 0.6f).Size(0.2f, 3, 4).Tagged("DecoCreator").Box<BoxCollider>(true);
        GameObject deco = Runner("DecoRunner", 1, true, false);
        deco.AddComponent<Rigidbody>().isKinematic = true;
        decoCreator creator = deco.AddComponent<decoCreator>();
        // One CrashStar prefab is shared as the crash info by the obstacle of every house.
        GameObject info = Make("CrashStar", 0, 0, 0).Shown().Prefab();
        info.AddComponent<fadeStar>();
        // Each colour has two houses. The obstacle's lane alternates between +0.6 and -0.45, and
        // only orange2 and both kitchens carry a wall.
        creator.grey = new[] { House("grey1", 0.6f, false, info), House("grey2", -0.45f, false, info) };
        creator.purple = new[] { House("purple1", -0.45f, false, info), House("purple2", 0.6f, false, info) };
        creator.orange = new[] { House("orange1", 0.6f, false, info), House("orange2", -0.45f, true, info) };
        creator.cream = new[] { House("cream1", -0.45f, false, info), House("roofs", 0.6f, false, info) };
        creator.kitchen = new[] { House("kitchen1", 0.6f, true, info), House("kitchen2", -0.45f, true, info) };
        // The effect numbers are the codes powerUpItem stores in CrashObj.powerUpEffect; 2 is the
        // one that also shows CatShield.
        creator.powerUp = new[] { PowerUp("NoDog", 1), PowerUp("Shield", 2), PowerUp("SuperSpeed", 3) };

        // The balance rig sits 50 below and 50 across from the track, out of the run's way. refer
        // ends up at world y -49.5, the same height as FloorPoint.
        GameObject floorLevel = Make("FloorLevel", 0, -50, 50);
        GameObject refer = Make("refer", 0, 0.5f, 0, floorLevel).Size(0.05f, 0.05f, 0.05f);
        refer.Box<BoxCollider>(true);
        refer.AddComponent<Rigidbody>().isKinematic = true;
        refer.AddComponent<signDetection>();
        // At rest the two triggers do not touch. refer spans x -0.025 to 0.025, while FloorPoint
        // spans x -0.55 to -0.05, a gap of 0.025.
        Make("FloorPoint", -0.3f, -49.5f, 50).Size(0.5f, 0.6f, 0.1f).Box<BoxCollider>(true);
        GameObject playerLevel = Make("PlayerLevel", 0, -50, 50);
        balancePoint balance = Make("BalancePoint", 0, -50, 50).AddComponent<balancePoint>();
        balance.refer = refer.transform;
        balance.point = Make("point", 0, 0.5f, 0, playerLevel).transform;
        balance.diffText = Make("DiffText", 0, -49, 50).Text();

        // Main Camera is the one tagged MainCamera, so Engine.Frame casts mouse-down rays through
        // it; Host.Tap tries it after CameraMenu.
        GameObject main = Make("Main Camera", 0, 0.9f, -2.5f).Tagged("MainCamera");
        Cam(main);
        // The four aim points sit at world z 0.59 - 3.09 = -2.5, in the cameras' plane. up is at
        // the main camera's height 0.9, down is at 0.4, and left and right are 0.8 to either side.
        GameObject look = Make("CamLookAt", 0, 0, 0.59f);
        camLookAt looker = look.AddComponent<camLookAt>();
        looker.up = Make("up", 0, 0.9f, -3.09f, look).transform;
        looker.down = Make("down", 0, 0.4f, -3.09f, look).transform;
        looker.left = Make("left", -0.8f, 0.9f, -3.09f, look).transform;
        looker.right = Make("right", 0.8f, 0.9f, -3.09f, look).transform;
        GameObject focus = Make("CamFocus", 1, 0, 0.59f);
        focus.AddComponent<camLookAt>().follow = true;
        Make("CamPointRay", 0, 0.3f, 0, focus);

        // CameraMenu is 0.3 below the main camera in the same plane. It is untagged, so Host.Tap
        // aims through it first.
        GameObject menuCamera = Make("CameraMenu", 0, 0.6f, -2.5f);
        MainMenu menu = Make("MainMenu", 0, 0, 0).AddComponent<MainMenu>();
        menu.cameraMenu = Cam(menuCamera);
        // The menu object gets two AudioSources: the first is the looping effects source without a
        // clip, the second plays the 60-second music.
        AudioSource effects = menu.gameObject.AddComponent<AudioSource>();
        effects.loop = true;
        AudioSource music = menu.gameObject.AddComponent<AudioSource>();
        music.clip = Sound("music", 60);
        music.loop = true;
        menu.runAudio = Sound("run", 1);
        menu.startAudio = Sound("start", 1.5f);
        menu.crashAudio = Sound("crash", 1);

        // Every panel stands at z -1, between the cameras at -2.5 and the cat's lane at 0.59, and
        // faces the menu camera.
        menu.mainMenu = Make("MainMenuPanel", 0, 0, -1);
        // The main menu buttons are stacked at y 1.1, 0.9, 0.75, 0.6, 0.45 and 0.3. Each is 0.05
        // tall, so none overlap.
        menu.menuText = Button("start", 0, 1.1f, menu.mainMenu).Text();
        Button("options", 0, 0.9f, menu.mainMenu);
        menu.aboutText = Button("about", 0, 0.75f, menu.mainMenu).Text();
        menu.moreGamesText = Button("masJuegos", 0, 0.6f, menu.mainMenu).Text();
        Button("tutorial", 0, 0.45f, menu.mainMenu);
        menu.salirText = Button("reallyExit", 0, 0.3f, menu.mainMenu).Text();
        menu.lastScore = Make("LastScore", 0.8f, 1.2f, 0, menu.mainMenu).Text();

        menu.options = Make("OptionsPanel", 0, 0, -1);
        menu.fxText = Button("FxOn", 0, 1.2f, menu.options).Text();
        menu.musicaText = Button("musica", 0, 1.05f, menu.options).Text();
        menu.dificultadText = Button("dificulty", 0, 0.9f, menu.options).Text();
        menu.idiomaText = Button("idioma", 0, 0.75f, menu.options).Text();
        Button("speedUp", -0.3f, 0.6f, menu.options);
        Button("speedDown", 0.3f, 0.6f, menu.options);
        menu.atrasText = Button("back", 0, 0.3f, menu.options).Text();

        menu.aboutObj = Make("AboutPanel", 0, 0, -1);
        menu.creditosText = Make("Credits", 0, 1, 0, menu.aboutObj).Text();
        // back is made in the options, about and exit panels, and again in the tutorial and
        // more-games prefabs. Host.Tap finds buttons by name, so a tap on back reaches the
        // intended one only when it is the sole active object of that name.
        Button("back", 0, 0.3f, menu.aboutObj);

        menu.exitingObj = Make("ExitPanel", 0, 0, -1);
        menu.reallyExitText = Make("ExitText", 0, 1, 0, menu.exitingObj).Text();
        Button("exit", -0.3f, 0.5f, menu.exitingObj);
        Button("back", 0.3f, 0.5f, menu.exitingObj);

        menu.inGameObj = Make("InGamePanel", 0, 0, -1);
        Button("pause", 1, 1.3f, menu.inGameObj);
        menu.scoreText = Make("Score", -1, 1.3f, 0, menu.inGameObj).Text();
        menu.inGameInfoText = Make("InGameInfo", 0, 1.3f, 0, menu.inGameObj).Text();

        menu.crashText = Make("CrashText", 0, 1, -1).Text();
        // Cortina is 2 by 2 and stands 0.2 in front of both cameras at z -2.5, so when rendered it
        // covers their view.
        menu.cortina = Make("Cortina", 0, 0.6f, -2.3f).Size(2, 2, 0.01f).Shown();
        menu.facilIcon = Make("FacilIcon", -1, 1.3f, -1).Shown();
        // The difficulty icons start inactive, so the menu reaches them only through these fields;
        // Host.Show still finds them through Built.
        menu.facilIcon.SetActive(false);
        menu.hardIcon = Make("HardIcon", -0.9f, 1.3f, -1).Shown();
        menu.hardIcon.SetActive(false);
        menu.dogStart = Make("DogStart", -0.8f, 0, 0.9f);
        menu.dogStart.Clips("idle", 1f, "start", 2f);
        // The ads object sits 10 below the origin, out of view; only its AdService component
        // matters.
        menu.adsManager = Make("AdsManager", 0, -10, 0);
        menu.adsManager.AddComponent<AdService>();
        menu.tutorialObj = Tutorial();
        menu.moreGamesObj = MoreGames();
    }

    /// <summary>A camTarget that rides the floor with its ray 0.365 above it.</summary>
    static GameObject Runner(string name, float x, bool decocre, bool doggy)
    {
        // The 0.8-tall box is centred at y 0, so half of it lies below the floor top. It is a
        // trigger only for the deco runner and the dog.
        GameObject o = Make(name, x, 0, 0.59f).Size(0.5f, 0.8f, 0.5f);
        o.Box<BoxCollider>(decocre || doggy);
        camTarget t = o.AddComponent<camTarget>();
        t.decocre = decocre;
        t.doggy = doggy;
        // The local offset is divided by the parent's y scale: 0.365 / 0.8 = 0.45625 local times
        // 0.8 gives 0.365 in the world.
        t.rayPosition = Make(name + "Ray", 0, 0.365f / 0.8f, 0, o).transform;
        return o;
    }

    /// <summary>A house prefab, 8 long, with one obstacle at the cat's height in a side lane
    /// (z offset from the middle), a rotateWall and the DecoCreator marker at its far end, tall so
    /// that a tilted house still meets the runner on the floor.</summary>
    static GameObject House(string name, float lane, bool wall, GameObject info)
    {
        GameObject house = Make(name, 0, 0, 0).Shown();
        Make("rotateWall", 4, 0.8f, 1.5f, house).Shown();
        // The marker at the house's far end (x 8) is 20 tall, so it spans y -10 to 10.
        Make("DecoCreator", 8, 0, 0, house).Size(0.2f, 20, 4).Tagged("DecoCreator").Box<BoxCollider>(true);
        // The obstacle's box spans y -0.2 to 0.1 around its centre at -0.05, so only 0.1 of it
        // rises above the floor top.
        GameObject obstacle = Make(wall ? "Wall" : "Obstacle", 5, -0.05f, lane, house).Size(0.3f, 0.3f, 0.3f).Shown();
        obstacle.Box<MeshCollider>();
        CrashObj crash = obstacle.AddComponent<CrashObj>();
        crash.info = info;
        crash.wallObj = wall;
        // MakePrefab marks only the children that exist when it is called, so Prefab must come
        // after every child is made.
        return house.Prefab();
    }

    static GameObject PowerUp(string name, int effect)
    {
        GameObject p = Make(name, 0, 0, 0).Size(0.3f, 0.3f, 0.3f).Tagged("powerUp").Shown();
        p.Box<BoxCollider>(true);
        p.AddComponent<powerUpItem>().effect = effect;
        return p.Prefab();
    }

    static GameObject Button(string name, float x, float y, GameObject panel, float z = 0)
    {
        // The solid box is what the mouse-down ray from the main camera hits, and that hit sends
        // OnMouseDown.
        GameObject b = Make(name, x, y, z, panel).Size(0.216f, 0.05f, 0.04f);
        b.Box<BoxCollider>();
        return b;
    }

    /// <summary>The tutorial prefab; copies stand at the player's start, so the children sit 1.59
    /// toward the menu camera.</summary>
    static GameObject Tutorial()
    {
        GameObject root = Make("TutorialObj", 0, 0, 0);
        tutorial t = root.AddComponent<tutorial>();
        // A copy placed at the player's start z 0.59 puts these children at 0.59 - 1.59 = -1, the
        // plane of the menu panels.
        t.textTut = Make("TutText", 0, 1.1f, -1.59f, root).Text();
        t.atrasText = Make("TutBack", 0, 0.3f, -1.59f, root).Text();
        t.animObject = Make("TutCat", 0, 0.7f, -1.59f, root);
        t.animObject.Clips("idle", 1f, "idle0", 1f, "idle01", 1f);
        // back and start hang under the TutBack text, 0.6 to either side and 0.05 below it.
        Button("back", -0.6f, -0.05f, t.atrasText.gameObject);
        Button("start", 0.6f, -0.05f, t.atrasText.gameObject);
        return root.Prefab();
    }

    static GameObject MoreGames()
    {
        GameObject root = Make("MoreGamesObj", 0, 0, 0);
        otherGames o = root.AddComponent<otherGames>();
        o.raceTitle = Make("RaceTitle", -0.6f, 1.25f, -1.59f, root).Text();
        // Button takes the -1.59 as its z argument because, unlike Make, its z defaults to 0.
        o.race = Button("coche", -0.6f, 1.1f, root, -1.59f).Text();
        o.alien = Button("ninia", 0.6f, 1.1f, root, -1.59f).Text();
        o.hangman = Button("ahorcado", -0.6f, 0.8f, root, -1.59f).Text();
        o.dragons = Button("dragons", 0.6f, 0.8f, root, -1.59f).Text();
        o.playText = Make("PlayText", 0, 0.3f, -1.59f, root).Text();
        Button("back", -0.6f, -0.05f, o.playText.gameObject);
        Button("start", 0.6f, -0.05f, o.playText.gameObject);
        return root.Prefab();
    }
}
