/*
 * Plays runs of the MainMenu game and checks the running logic: intro timing, tilt-driven speed
 * with its dead zone and clamps, score-driven speed-up, jumps, hard-mode lanes, crashes and the
 * reset after them, obstacle warnings, the dog, house building, power-ups and the camera. Run
 * loads the scene, taps start and waits for control, and Ahead drops prefab copies in front of the
 * cat. Tests then set Input.acceleration or game statics, advance time, and compare positions,
 * speeds, texts and printed lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The MainMenu game's run jobs.</summary>
public class RunTests
{
    /// <summary>
    /// These lookups run on each use, so tests that call Run twice read the objects of the latest
    /// load.
    /// </summary>
    static MainMenu Menu => Play.Get<MainMenu>("MainMenu");
    static Transform Cat => Play.Find("player").transform;
    static Transform Target => Play.Find("CamTarget").transform;

    /// <summary>Loads the scene (with saved settings, if given) and starts a run up to control.</summary>
    static void Run(string prefs = null)
    {
        // Play.Saved(null) writes an empty file, which gives PlayerPrefs no keys, just as on a
        // first launch.
        Play.Load("MainMenu", Play.Saved(prefs));
        Host.Run(0.5f);
        Host.Tap("start");
        Play.Until(() => avance.isControllable);
    }

    /// <summary>A copy of a scene prefab put in the cat's path, the given distance ahead.</summary>
    static GameObject Ahead(GameObject prefab, float distance, float z = 0.59f)
    {
        // Put distance units ahead of the cat in x, at height 0.15, unrotated. A z of 0.59 matches
        // the cat after a reset, and 1.2 is the z the hard-mode test reaches.
        return (GameObject)Object.Instantiate(prefab, new Vector3(Cat.position.x + distance, 0.15f, z), Quaternion.identity);
    }

    static GameObject Obstacle(bool wall)
    {
        // Play.Built is used because it also finds prefabs and inactive objects.
        return Play.Built(wall ? "Wall" : "Obstacle");
    }

    [Fact]
    public void StartRunsTheIntroThenGivesControlAndScores()
    {
        Play.Load("MainMenu");
        Host.Run(0.5f);
        Host.Tap("start");
        // Timing is measured from the tap: the camera flag comes at about 1.6 s and control at
        // about 2.0 s, each checked to one decimal.
        float start = Time.time;
        Assert.True(Play.Saw("ad hidden") && Play.Saw("sound start on MainMenu") && Play.Saw("sound run (loop) on MainMenu"));
        Assert.True(Play.Find("CatAnim").animation.IsPlaying("start") && Menu.dogStart.animation.IsPlaying("start"));
        Assert.True(Play.Find("ChainCrack").renderer.enabled);
        Play.Until(() => avance.cameraStart);
        Assert.Equal(1.6f, Time.time - start, 1);
        Assert.False(Play.Find("ChainCrack").renderer.enabled);
        Play.Until(() => avance.isControllable);
        Assert.Equal(2.0f, Time.time - start, 1);
        // The start dog is still shown 2.45 s after control and gone by 2.55 s; 10 s after control
        // in all, the label reads Score: 9.
        Host.Run(2.45f);
        Assert.True(Menu.dogStart.activeSelf);
        Host.Run(0.1f);
        Assert.False(Menu.dogStart.activeSelf);
        Host.Run(7.45f);
        Assert.Equal("Score: 9", Menu.scoreText.text);
    }

    [Fact]
    public void TiltSetsTheSpeedWithinItsDeadZoneAndClamps()
    {
        Run();
        Host.Run(0.5f);
        // With no tilt the speed is the medium base of 1.25, and the cat is level with the target
        // in x once rounded to whole units.
        Assert.Equal(1.25f, balancePoint.catSpeed);
        Assert.Equal(Target.position.x, Cat.position.x, 0);
        Input.acceleration = new Vector3(0.01f, -1, 0);
        Host.Run(0.5f);
        Assert.Equal(1.25f, balancePoint.catSpeed);
        // An x tilt of 0.01 lies inside the dead zone, but 0.2 does not. Above it the speed is
        // 1.25 plus 8.1 times the refer-to-point distance, and the run clip speed is 1 plus 0.35
        // per unit over 1.25. For example, a distance of 0.05 gives a speed of 1.655 and a clip
        // speed of about 1.142.
        Input.acceleration = new Vector3(0.2f, -0.98f, 0);
        Host.Run(0.5f);
        Assert.True(balancePoint.signUp);
        float distance = Vector3.Distance(Play.Find("refer").transform.position, Play.Find("point").transform.position);
        Assert.Equal(1.25f + distance * 8.1f, balancePoint.catSpeed, 3);
        Assert.Equal(1 + (balancePoint.catSpeed - 1.25f) * 0.35f, Play.Find("CatAnim").animation["run"].speed, 3);
        float x = Cat.position.x;
        Host.Run(1);
        Assert.Equal(balancePoint.catSpeed, Cat.position.x - x, 1);
        // A 45-degree forward tilt hits the upper clamp of 2.3, and the same tilt backward hits
        // the lower clamp of 0.3. A small back tilt drops the speed below the base and switches to
        // the walk clip.
        Input.acceleration = new Vector3(0.7f, -0.7f, 0);
        Host.Run(0.5f);
        Assert.Equal(2.3f, balancePoint.catSpeed);
        Input.acceleration = new Vector3(-0.2f, -0.98f, 0);
        Host.Run(0.5f);
        Assert.False(balancePoint.signUp);
        Assert.True(balancePoint.catSpeed < 1.25f);
        Assert.True(Play.Find("CatAnim").animation.IsPlaying("walk"));
        Input.acceleration = new Vector3(-0.7f, -0.7f, 0);
        Host.Run(0.5f);
        Assert.Equal(0.3f, balancePoint.catSpeed);
    }

    [Fact]
    public void ScoreRaisesTheBaseSpeedUpToItsLimit()
    {
        Run();
        // A score of 1.2 gives an incSpeed of 0.02 and a base of 1.27. A score of 100 drives
        // incSpeed to a cap that holds for a further second; it stays under 1.221, and the upper
        // clamp rises by it.
        MainMenu.score = 1.2f;
        Host.Run(0.1f);
        Assert.Equal(0.02f, balancePoint.incSpeed, 4);
        Assert.Equal(1.27f, balancePoint.inicialSpeed, 4);
        MainMenu.score = 100;
        Host.Run(2);
        float limit = balancePoint.incSpeed;
        Host.Run(1);
        Assert.True(limit < 1.2f + 0.021f && limit == balancePoint.incSpeed);
        Input.acceleration = new Vector3(0.7f, -0.7f, 0);
        Host.Run(0.5f);
        Assert.Equal(2.3f + balancePoint.incSpeed, balancePoint.catSpeed, 3);
    }

    [Fact]
    public void TapJumpsOnceUntilTheClipEnds()
    {
        Run();
        // A second tap 0.5 s in is ignored while the jump clip plays, and one at 1.1 s jumps
        // again; Play.Count counts the jump sound lines.
        Host.Tap("CatAnim");
        Assert.True(Play.Find("CatAnim").animation.IsPlaying("jump"));
        Host.Run(0.5f);
        Host.Tap("CatAnim");
        Assert.Equal(1, Play.Count("sound jump on player"));
        Host.Run(0.6f);
        Host.Tap("CatAnim");
        Assert.Equal(2, Play.Count("sound jump on player"));
    }

    [Fact]
    public void HardModeChangesLanesByForwardAndBackTilt()
    {
        Run("dificulty=3\nfx=1\nmusic=1\nlanguage=1");
        Transform lane = Play.Find("catRotation").transform;
        // In hard mode, a -0.9 z tilt turns catRotation at once and moves it to z 1.2, and -0.7
        // keeps it there. A level device brings it back through 0.55 to 0.15, and -0.7 with a
        // Vertical axis of 1 returns it to 1.2.
        Input.acceleration = new Vector3(0, -0.7f, -0.9f);
        Host.Run(0.1f);
        Assert.NotEqual(0, lane.localRotation.y);
        Host.Run(0.5f);
        Assert.Equal(1.2f, lane.position.z, 1);
        Input.acceleration = new Vector3(0, -0.7f, -0.7f);
        Host.Run(0.5f);
        Assert.Equal(1.2f, lane.position.z, 1);
        Input.acceleration = new Vector3(0, -1, 0);
        Host.Run(0.1f);
        Assert.True(lane.position.z > 0.55f);
        Host.Run(1);
        Assert.Equal(0.15f, lane.position.z, 1);
        Input.acceleration = new Vector3(0, -0.7f, -0.7f);
        Input.axes["Vertical"] = 1;
        Host.Run(1.2f);
        Assert.Equal(1.2f, lane.position.z, 1);
    }

    [Fact]
    public void EscapeCrashesAndBringsEverythingBack()
    {
        Run();
        Vector3 camera = Camera.main.transform.position;
        Host.Run(5);
        CrashObj.powerUpEffect = 3;
        // Kept so that !house below can show that the crash destroyed it.
        GameObject house = GameObject.FindGameObjectsWithTag("destroyOnCrash").First();
        Host.Key("Escape");
        float score = MainMenu.score;
        Assert.True(Play.Saw("sound crash on MainMenu") && Play.Saw("ad shown"));
        Assert.NotEqual("", Menu.crashText.text);
        // Escape crashes at once and saves the best score as (int)(score * 10 + 1), so a score of
        // 2.34 gives 24. Clearing power-up 3 and returning the speed to 1.25 also happen at once.
        Assert.Equal((int)(score * 10 + 1), PlayerPrefs.GetInt("bestScore"));
        Assert.Equal(0, CrashObj.powerUpEffect);
        Assert.Equal(1.25f, balancePoint.catSpeed);
        // After 1.55 s everything is back in place. The label shows the last score as score * 10
        // rounded, so 2.34 gives 23, and the best as the saved 24.
        Host.Run(1.55f);
        Assert.Equal(new Vector3(0, 0, 0.59f), Cat.position);
        Assert.Equal(new Vector3(0.23f, 0, 0.59f), Play.Find("catRotation").transform.position);
        Assert.Equal(camera, Camera.main.transform.position);
        Assert.Equal(0, Target.position.x);
        Assert.True(Play.Find("DecoCreatorStart").collider.enabled && Menu.dogStart.activeSelf && !house);
        Assert.Equal($"Last: {score * 10:F0}\nBest: {(int)(score * 10 + 1)}", Menu.lastScore.text);
        Assert.False(avance.crashed);
    }

    [Fact]
    public void FallingBehindOrHittingAnObstacleCrashes()
    {
        Run();
        // A full back tilt lets the target draw away, and the test expects a gap of more than 2.3
        // when the crash is seen.
        Input.acceleration = new Vector3(-0.7f, -0.7f, 0);
        Play.Until(() => avance.crashed, 5);
        Assert.True(Target.position.x - Cat.position.x > 2.3f);

        Run();
        // An obstacle 1 unit ahead at the cat's z must crash it within 2 s, spawning a CrashStar
        // that fades. The menu is back 1.6 s later.
        Ahead(Obstacle(false), 1);
        Play.Until(() => avance.crashed, 2);
        Assert.True(Play.Saw("sound crash on MainMenu"));
        Assert.True(Play.Saw("shown CrashStar(Clone)"));
        float alpha = Play.Find("CrashStar(Clone)").renderer.material.color.a;
        Host.Run(0.5f);
        Assert.True(Play.Find("CrashStar(Clone)").renderer.material.color.a < alpha);
        Host.Run(1.1f);
        Assert.Equal("Menu", Menu.mainMenu.activeSelf ? "Menu" : "Run");
    }

    [Fact]
    public void ObstaclesAheadWarnOrMakeThePoweredCatJump()
    {
        Run();
        TextMesh warning = Play.Get<ObjtDetector>("ObjtDetector").textObst;
        // Placed 1.8 ahead at z 1.2, away from the cat's 0.59. The warning reads !! for an
        // obstacle and !?! for a wall, and clears within 1.25 s.
        Ahead(Obstacle(false), 1.8f, 1.2f);
        Play.Until(() => warning.text == "!!", 2);
        Host.Run(1.25f);
        Assert.Equal("", warning.text);
        Ahead(Obstacle(true), 1.8f, 1.2f);
        Play.Until(() => warning.text == "!?!", 2);
        Host.Run(1.25f);
        // With effect 2, the same obstacle makes the cat jump instead of warning, and the jump
        // clip is playing 0.1 s later.
        CrashObj.powerUpEffect = 2;
        Ahead(Obstacle(false), 1.8f, 1.2f);
        Play.Until(() => avance.jump, 2);
        Assert.Equal("", warning.text);
        Host.Run(0.1f);
        Assert.True(Play.Find("CatAnim").animation.IsPlaying("jump"));
    }

    [Fact]
    public void TheDogSlowsNearTheTargetAndSpeedsUpInsideIt()
    {
        Run();
        Transform dog = Play.Find("Doggy").transform;
        Host.Run(0.1f);
        // Away from the target the dog runs 0.25 below the base speed; one step after dogIn turns
        // true it runs 0.25 above.
        Assert.Equal(balancePoint.inicialSpeed - 0.25f, balancePoint.dogSpeed);
        Play.Until(() => dogFollower.dogIn, 10);
        Assert.True(Play.Saw("sound dogIn on Doggy"));
        Host.Run(Host.Step);
        Assert.Equal(balancePoint.inicialSpeed + 0.25f, balancePoint.dogSpeed);
        Play.Until(() => !dogFollower.dogIn, 2);
        Assert.True(Play.Saw("sound dogOut on Doggy"));
        // Power-up index 0 sets effect 1, after which no dogIn sound is printed for 3 s.
        Ahead(Play.Get<decoCreator>("DecoRunner").powerUp[0], 0.5f);
        Play.Until(() => CrashObj.powerUpEffect == 1, 2);
        int dogIn = Play.Count("sound dogIn on Doggy");
        Host.Run(3);
        Assert.Equal(dogIn, Play.Count("sound dogIn on Doggy"));
        // Four units behind the target, the dog runs at exactly the base speed. After the crash
        // reset it stands at (1.5, 0, 0.59).
        dog.position = Target.position - new Vector3(4, 0, 0);
        Host.Run(0.1f);
        Assert.Equal(balancePoint.inicialSpeed, balancePoint.dogSpeed);
        Host.Key("Escape");
        Host.Run(1.3f);
        Assert.Equal(new Vector3(1.5f, 0, 0.59f), dog.position);
    }

    [Fact]
    public void TheDecoRunnerBuildsHousesAtEachMarker()
    {
        Run();
        Play.Get<decoCreator>("DecoRunner").angulos = true;
        CrashObj.powerUpEffect = 1;
        Host.Run(60);
        Assert.False(Play.Find("DecoCreatorStart").collider.enabled);
        // Printed lines read as time, word and name; those whose name ends in (Clone) give when
        // each spawned house was shown or hidden.
        var houses = Play.Lines.Select(l => l.Split(' ')).Where(w => w[2].EndsWith("(Clone)")).Select(w => (time: float.Parse(w[0]), shown: w[1] == "shown", name: w[2])).ToList();
        var built = houses.Where(h => h.shown).Select(h => h.name).ToList();
        // There must be at least six houses, never the same one twice in a row, more than one kind
        // by their first four letters, and no power-up among them.
        Assert.True(built.Count >= 6);
        Assert.DoesNotContain(built.Zip(built.Skip(1)), p => p.First == p.Second);
        Assert.True(built.Select(n => n.Substring(0, 4)).Distinct().Count() > 1);
        Assert.DoesNotContain(built, n => n.StartsWith("NoDog") || n.StartsWith("Shield") || n.StartsWith("SuperSpeed"));
        // Each removal must come 12 s after a showing of that name, or 25 s for roofs, within 0.1
        // s; a house shown at 14.30 goes at 26.30.
        foreach (var gone in houses.Where(h => !h.shown))
            Assert.Contains(houses, h => h.shown && h.name == gone.name && System.Math.Abs(gone.time - h.time - (h.name == "roofs(Clone)" ? 25 : 12)) < 0.1f);
        Assert.Contains(GameObject.FindGameObjectsWithTag("destroyOnCrash"), h => h.transform.eulerAngles.z != 0);
        Assert.NotNull(Play.Find("changed"));
    }

    [Fact]
    public void PowerUpsTakeEffectUntilTheCrash()
    {
        Run();
        GameObject[] powerUps = Play.Get<decoCreator>("DecoRunner").powerUp;
        // Index 1 gives effect 2: the pickup is consumed, the shield renders, and an index 0
        // pickup met during it is left in place.
        GameObject shield = Ahead(powerUps[1], 0.5f);
        Play.Until(() => CrashObj.powerUpEffect == 2, 2);
        Host.Run(0.05f);
        Assert.True(!shield && Play.Find("CatShield").renderer.enabled);
        Assert.Equal("Invulnerable", Menu.inGameInfoText.text);
        GameObject noDog = Ahead(powerUps[0], 0.5f);
        Host.Run(1);
        Assert.True(noDog && CrashObj.powerUpEffect == 2);
        // The crash clears the effect and hides the shield at once. After the 1.6 s reset, a new
        // run starts without a reload.
        Host.Key("Escape");
        Assert.True(CrashObj.powerUpEffect == 0 && !Play.Find("CatShield").renderer.enabled);
        Host.Run(1.6f);

        Host.Tap("start");
        Play.Until(() => avance.isControllable);
        // Index 2 gives Super Speed: the look point sits on the target, and one second of full
        // tilt adds 0.17 to the score while catSpeed stays fixed.
        Ahead(powerUps[2], 0.5f);
        Play.Until(() => CrashObj.powerUpEffect == 3, 2);
        Host.Run(0.05f);
        Assert.Equal("Super Speed", Menu.inGameInfoText.text);
        Assert.Equal(Target.position, Play.Find("CamLookAt").transform.position);
        float score = MainMenu.score, speed = balancePoint.catSpeed;
        Input.acceleration = new Vector3(0.7f, -0.7f, 0);
        Host.Run(1);
        Assert.Equal(0.17f, MainMenu.score - score, 2);
        Assert.Equal(speed, balancePoint.catSpeed);
    }

    [Fact]
    public void TheCameraEasesAfterTheTargetAndReturnsAtTheCrash()
    {
        Run();
        Transform look = Play.Find("CamLookAt").transform, camera = Camera.main.transform;
        Vector3 lookStart = look.position, cameraStart = camera.position;
        Host.Run(3);
        Vector3 before = look.position;
        Host.Run(Host.Step);
        // The look point moves 3 percent of the way to the target each step, so a point 0.6 behind
        // moves 0.018. The camera keeps CamPointRay centred and stays between its start and the up
        // object in x.
        Assert.Equal(Vector3.Lerp(before, Target.position, 0.03f).x, look.position.x, 3);
        Vector3 toFocus = (Play.Find("CamPointRay").transform.position - camera.position).normalized;
        Assert.Equal(1, Vector3.Dot(camera.forward, toFocus), 2);
        Assert.True(camera.position.x > cameraStart.x && camera.position.x < Play.Find("up").transform.position.x);
        Host.Key("Escape");
        // After 1.25 s the look point and camera are back at their start positions, and the
        // rotation's w matches identity to three places.
        Host.Run(1.25f);
        Assert.Equal(lookStart, look.position);
        Assert.Equal(cameraStart, camera.position);
        Assert.Equal(Quaternion.identity.w, camera.rotation.w, 3);
    }
}
