// The StartText game's scene. The cat runs along +x from the origin; the camera starts looking
// along +z at the START button, and the buttons stand between them. Ground rays see the floor's
// layer, 12, only; floor steps are on layer 11, the info buttons on 8, the pause button on 10.
using UnityEngine;

public static partial class Scenes
{
    public static void StartText()
    {
        // The tilt here lies along -z, not along -y as in the MainMenu scene, and is set after
        // Engine.Reset zeroed it.
        Input.acceleration = new Vector3(0, 0, -1);
        Floor(0, 12);
        // There are 100 steps every 2, from x 2 to 200. Each spans y -0.05 to 0.15, so it pokes
        // 0.15 above the floor. They are solid, 3 wide and on layer 11, so the cat's ground rays
        // ignore them.
        for (int i = 1; i <= 100; i++)
            Make("Step", i * 2f, 0.05f, 0).Size(0.1f, 0.2f, 3).Tagged("Untagged", 11).Box<BoxCollider>();
        GameObject crashInfo = Label("CrashInfo").Prefab();
        for (int i = 1; i <= 20; i++)
            Obstacle(i * 15f, (i % 3 - 1) * 0.6f, i % 3 == 2, crashInfo);

        GameObject cat = Make("Cat", 0, 0.26f, 0);
        cat.AddComponent<Rigidbody>().isKinematic = true;
        ControllerNew controller = cat.AddComponent<ControllerNew>();
        // 1 << 12 is 4096, the bit of the floor's layer.
        controller.mask = 1 << 12;
        // The ray origin sits 0.3 ahead of the cat and at world y 0.26 + 0.23 = 0.49.
        controller.rayPosition = Make("CatRay", 0.3f, 0.23f, 0, cat).transform;
        controller.shadow = Make("Shadow", -1, 0.75f, -0.05f, cat).Shown();
        GameObject rotation = Make("CatRot", 0, 0, 0, cat);
        rotation.AddComponent<catRotation>();
        controller.cat = Make("CatModel", 0, 0, 0, rotation);
        controller.cat.Clips("idle", 1f, "start", 2f, "walk", 0.8f, "run", 0.6f, "jump", 0.6f, "crash", 1.4f);
        controller.cat.AddComponent<CatAniSpeed>();
        // The CatCollision tag is what powerUpItem checks before taking effect.
        Make("CatCollision", 0, 0.05f, 0, rotation).Tagged("CatCollision").Box<SphereCollider>(true).radius = 0.12f;
        // The feet box sits at world y 0.16 and is 0.1 tall, so it spans 0.11 to 0.21. It reaches
        // below the step tops at 0.15, so the feet overlap each step the cat passes.
        GameObject feet = Make("CatFeet", 0, -0.1f, 0, rotation).Size(0.3f, 0.1f, 0.3f);
        feet.Box<BoxCollider>();
        Steps(feet, false);
        Steps(Make("AmbientSteps", 0, 0, 0), true);
        // The detector is 1 long and starts 1 ahead of the cat. It is 3 wide, covering z -1.5 to
        // 1.5 and all three lanes. It spans y 0.11 to 0.51, which overlaps the obstacles' 0.15 to
        // 0.45.
        GameObject detector = Make("ObstDetector", 1.5f, 0.05f, 0, cat).Size(1, 0.4f, 3);
        detector.Box<BoxCollider>();
        ObstDetector warn = detector.AddComponent<ObstDetector>();
        warn.info = Label("ObstInfo").Prefab();
        warn.infoWall = Label("WallInfo").Prefab();

        // The camera shares START's x and y, so START is straight ahead, 6 - 3.533 = 2.467 in
        // front. The button rows at z -4 lie between them.
        GameObject camera = Make("Main Camera", -0.38f, 1.674f, -6).Tagged("MainCamera");
        Cam(camera);
        camera.AddComponent<CameraMov>().fadingObj = Make("Fader", 0, 0, 0.5f, camera).Shown();

        GameObject target = Make("CamTarget", 0, 0.59f, 0).Size(0.5f, 0.5f, 0.5f).Tagged("CamTarget");
        target.Box<BoxCollider>(true);
        target.AddComponent<Rigidbody>().isKinematic = true;
        target.AddComponent<AudioSource>();
        cameraTarget follow = target.AddComponent<cameraTarget>();
        // The ray child is offset -0.2 in local space times the 0.5 scale, so it sits 0.1 below
        // the target, at y 0.49.
        follow.rayPosition = Make("CamTargetRay", 0, -0.2f, 0, target).transform;
        follow.mask = 1 << 12;
        follow.music = Sound("music", 60);
        DecoCre2 deco = target.AddComponent<DecoCre2>();
        deco.piece01 = Piece("piece01");
        deco.piece02 = Piece("piece02");
        deco.piece03 = Piece("piece03");
        deco.piece04 = Piece("piece04");
        deco.piece05 = Piece("piece05");
        deco.piece06 = Piece("piece06");
        deco.piece07 = Piece("piece07");
        deco.piece08 = Piece("piece08");
        // The target's box spans x -0.25 to 0.25, and this marker spans 7.9 to 8.1. The first
        // marker is met only after the target has moved forward.
        Make("DecoCreator", 8, 0.59f, 0).Size(0.2f, 20, 6).Tagged("DecoCreator").Box<BoxCollider>(true);
        randomizer table = Make("Randomizer", 0, -10, 0).AddComponent<randomizer>();
        table.numis = new[] { 2, 1, 0, 1, 2, 0 };
        table.numisA = new[] { 1, 2, 0, 2, 1, 0 };

        GameObject pause = Make("PauseControl", 0, 0, 0);
        GameObject pauseButton = Make("Pause", 0.9f, 2.4f, -4, pause).Size(0.3f, 0.3f, 0.05f).Tagged("Untagged", 10);
        pauseButton.Box<BoxCollider>();
        GameObject buttons = Make("InfoControl", 0, 0, 0);
        foreach (string name in new[] { "info", "exit", "easy" })
            Make(name, name == "info" ? -1.2f : name == "exit" ? -0.38f : 0.5f, 1, -4, buttons).Size(0.4f, 0.2f, 0.05f).Tagged("Untagged", 8).Shown().Box<BoxCollider>();
        GameObject overlay = Make("PauseOverlay", 0, 0, 0).Prefab();
        overlay.AddComponent<GUITexture>();
        GameObject infoMenu = InfoMenu();
        foreach (GameObject o in new[] { pause, buttons })
        {
            PauseHere p = o.AddComponent<PauseHere>();
            p.info = o == buttons;
            // 1 << 8 is 256 for the info buttons and 1 << 10 is 1024 for the pause button. Both
            // PauseHere share one overlay prefab and one InfoMenu.
            p.mask = o == buttons ? 1 << 8 : 1 << 10;
            p.pause1 = overlay;
            p.infoMenu = infoMenu;
            // Find works during loading because easy was already made, is active and is not a
            // prefab, so this must follow the buttons loop above.
            p.Easy = GameObject.Find("easy");
        }

        GameObject start = Make("START", -0.38f, 1.674f, -3.533f).Size(1, 0.3f, 0.1f);
        start.Box<BoxCollider>();
        start.AddComponent<AudioSource>();
        StartText text = start.AddComponent<StartText>();
        // For GUIText and GUITexture, Unity reads x and y as viewport coordinates, so 0.5, 0.5 is
        // the screen centre.
        text.textStart = Make("StartLabel", 0.5f, 0.5f, 5).AddComponent<GUIText>();
        text.chainIm = Make("Chain", 0.5f, 0.5f, 0).Prefab();
        text.chainIm.AddComponent<GUITexture>();
        text.chainIm.AddComponent<chainTexture>();
        // StartText and the controller drive the same cat model.
        text.cat = controller.cat;
        text.dog = Make("ChainedDog", -1.5f, 0, 1);
        text.dog.Clips("idle", 1f, "chain", 1f);
        text.pauseBtn = pauseButton;
        text.dogRun = Make("RunningDog", -2, 0, 0.5f).Shown().Prefab();
        text.font1 = new Font { name = "small" };
        text.fontHD = new Font { name = "HD" };
        text.DogStartSound = Sound("dogStart", 1.3f);
        text.DogIdleSound = Sound("dogIdle", 2);
        text.CatSound = Sound("cat", 0.7f);

        Counter("Meter").meterCounter = true;
        // The Meter is found by the name Counter just gave it; its counter follows the cat's
        // transform.
        GameObject.Find("Meter").GetComponent<pointsCounter>().carrier = cat.transform;
        Counter("LastScore").scoreNew = true;
        Counter("BestScore").bestScore = true;
        GameObject frames = Make("FPS", 0.9f, 0.9f, 0);
        frames.AddComponent<GUIText>();
        frames.AddComponent<fps>();
        GameObject banner = Make("Banner", 0, 0, 0);
        banner.AddComponent<GUITexture>();
        banner.AddComponent<bannerpos>();
    }

    static GameObject Label(string name)
    {
        GameObject o = Make(name, 0.5f, 0.5f, 0);
        o.AddComponent<GUIText>();
        return o;
    }

    static pointsCounter Counter(string name)
    {
        pointsCounter p = Label(name).AddComponent<pointsCounter>();
        // The chained assignment makes font1 and fontInfo one shared Font, and likewise the two HD
        // fonts below.
        p.font1 = p.fontInfo = new Font { name = "small" };
        p.fontHD = p.fontInfoHD = new Font { name = "HD" };
        return p;
    }

    static void Steps(GameObject o, bool onlyAudio)
    {
        o.AddComponent<AudioSource>();
        stepsCollision s = o.AddComponent<stepsCollision>();
        s.steps = Sound(onlyAudio ? "ambience" : "steps", 0.3f);
        s.onlyAudio = onlyAudio;
    }

    static void Obstacle(float x, float z, bool wall, GameObject info)
    {
        GameObject o = Make(wall ? "Wall" : "Obstacle", x, 0.3f, z).Size(0.3f, 0.3f, 0.3f).Shown();
        o.Box<MeshCollider>();
        CrashObj crash = o.AddComponent<CrashObj>();
        crash.info = info;
        crash.wallObj = wall;
    }

    /// <summary>A scenery piece, 10 long, with its DecoCreator marker, tall so that a tilted piece
    /// still meets the runner on the floor.</summary>
    static GameObject Piece(string name)
    {
        GameObject piece = Make(name, 0, 0, 0).Shown();
        piece.AddComponent<DestroyInside>();
        // The marker sits at the piece's far end, x 10. It is 20 tall and 6 wide, matching the
        // scene's first marker.
        Make("DecoCreator", 10, 0, 0, piece).Size(0.2f, 20, 6).Tagged("DecoCreator").Box<BoxCollider>(true);
        // Prefab comes after the marker is attached, so MakePrefab marks the marker as well.
        return piece.Prefab();
    }

    static GameObject InfoMenu()
    {
        // The menu shares the camera's x of -0.38.
        GameObject menu = Make("InfoMenu", -0.38f, 0, 0);
        MenuObj obj = menu.AddComponent<MenuObj>();
        obj.howToObj = Make("HowTo", 0, 0.3f, -2).Prefab();
        obj.howToObj.Clips("idle", 1f, "idle0", 1f, "idle01", 1f);
        GameObject text = Make("MenuText", 0, 0, 0, menu);
        text.AddComponent<GUIText>();
        MenuInfo info = text.AddComponent<MenuInfo>();
        info.font1 = info.font1A = new Font { name = "small" };
        info.fontHD = info.fontHDA = info.fontHDAnd = new Font { name = "HD" };
        string[] names = { "HowToPlay", "About", "MusicOn", "SoundsOn", "Out" };
        for (int i = 0; i < names.Length; i++)
            Make(names[i], 0, 2.3f - i * 0.25f, -4.5f, menu).Size(0.6f, 0.2f, 0.05f).Box<BoxCollider>();
        return menu.Prefab();
    }
}
