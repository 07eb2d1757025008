/*
 * Drives the StartText scene through whole runs and checks the running cat, steering, jumping,
 * crashing, resetting, spawned pieces, warnings and the chase camera. Each test starts a run with
 * StartTextTests.Run, then alternates Host.Run time steps with changes to Input. It then asserts
 * on scene objects found through Play and on static state in ControllerNew. The
 * ControllerNew.crashed and ControllerNew.isControllable flags are what the tests wait on.
 * Play.Until polls them to mark crash and restart times.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The StartText game's run jobs.</summary>
public class StartTextRunTests
{
    static Transform Cat => Play.Find("Cat").transform;
    static Transform Target => Play.Find("CamTarget").transform;

    [Fact]
    public void TiltSetsTheSpeedAndTheCatKeepsToTheFloor()
    {
        StartTextTests.Run();
        Host.Run(0.5f);
        // With a level device, half a second into the run the speed reads 2.5. Over the next
        // second the cat gains 2.5 in x, to one decimal.
        Assert.Equal(2.5f, ControllerNew.PlayerSpeed);
        Assert.True(Play.Find("CatModel").animation.IsPlaying("run"));
        float x = Cat.position.x;
        Host.Run(1);
        Assert.Equal(2.5f, Cat.position.x - x, 1);
        Assert.Equal(0.26f, Cat.position.y, 2);
        // Each row gives the forward tilt, the expected PlayerSpeed and the run clip speed,
        // checked after 0.1 s. The last tilt, 0.105, leaves the speed at 3.4 from the row before,
        // and the clip at 1.1.
        foreach (var (tilt, speed, clip) in new[] { (0.2f, 2.8f, 1f), (0.3f, 2.6f, 1f), (-0.2f, 3.2f, 1.1f), (-0.3f, 3.4f, 1.1f), (0.105f, 3.4f, 1.1f) })
        {
            Input.acceleration = new Vector3(0, tilt, -0.9f);
            Host.Run(0.1f);
            Assert.Equal(speed, ControllerNew.PlayerSpeed, 4);
            Assert.Equal(clip, Play.Find("CatModel").animation["run"].speed);
        }
        Input.acceleration = new Vector3(0, 0, -1);
        // With PcControls and the horizontal axis at 1, the cat covers 3.5 in a second while
        // PlayerSpeed still reads 2.5. So the axis moves the cat beyond PlayerSpeed.
        Play.Get<ControllerNew>("Cat").PcControls = true;
        Input.axes["Horizontal"] = 1;
        x = Cat.position.x;
        Host.Run(1);
        Assert.Equal(2.5f, ControllerNew.PlayerSpeed);
        Assert.Equal(3.5f, Cat.position.x - x, 1);
    }

    [Fact]
    public void AnIPhone3GGetsALongerStepAStrongerJumpAndNoShadow()
    {
        // The third argument is a setup callback that sets the device generation for this load.
        Play.Load("StartText", null, () => iPhoneSettings.generation = iPhoneGeneration.iPhone3G);
        Assert.Equal(0.1f, Time.fixedDeltaTime);
        Assert.Equal(4.3f, Play.Get<ControllerNew>("Cat").jumpPower);
        Assert.False(Play.Find("Shadow"));
    }

    [Fact]
    public void OneTouchJumpsAndLandsTwoFingersDoNot()
    {
        StartTextTests.Run();
        Host.Run(2.1f);
        // Two simultaneous touches must not trigger a jump. Only the following single tap on Floor
        // does.
        Input.touches = new Touch[2];
        Host.Run(Host.Step);
        Assert.False(Play.Find("CatModel").animation.IsPlaying("jump"));
        Host.Tap("Floor");
        Assert.True(Play.Find("CatModel").animation.IsPlaying("jump"));
        Host.Run(0.38f);
        Assert.True(Cat.position.y > 0.7f);
        // A second tap while airborne adds no jump. After landing, the log still counts one jump
        // animation, and only the Jump button adds a second.
        Host.Tap("Floor");
        Host.Run(0.6f);
        Assert.Equal(0.26f, Cat.position.y, 1);
        Assert.Equal(1, Play.Count("animation jump on CatModel"));
        Input.buttons.Add("Jump");
        Host.Run(Host.Step);
        Assert.Equal(2, Play.Count("animation jump on CatModel"));
    }

    [Fact]
    public void SideTiltSteersWithinLimitsUnlessEasy()
    {
        // The saved easy=1 is the setting under which steering works.
        // EasyButtonFlipsSteeringAndIsRestoredAtStart shows that the pref 1 goes with
        // catRotation.easy false.
        StartTextTests.Run("easy=1");
        Transform steer = Play.Find("CatRot").transform;
        // A 0.05 sideways tilt leaves CatRot at z 0 after half a second.
        Input.acceleration = new Vector3(0.05f, 0, -1);
        Host.Run(0.5f);
        Assert.Equal(0, steer.localPosition.z);
        Input.acceleration = new Vector3(0.3f, 0, -0.95f);
        Host.Run(0.2f);
        Assert.True(steer.localPosition.z > 0.3f && steer.localRotation.y < 0);
        Host.Run(1);
        // The limits are not symmetric: tilting right settles at 0.87, tilting left at -1.47.
        Assert.Equal(0.87f, steer.localPosition.z, 2);
        Input.acceleration = new Vector3(-0.3f, 0, -0.95f);
        Host.Run(2);
        Assert.Equal(-1.47f, steer.localPosition.z, 2);
        Assert.True(steer.localRotation.y > 0);

        // A fresh run without the pref keeps CatRot at z 0 under the same tilt.
        StartTextTests.Run();
        Input.acceleration = new Vector3(0.3f, 0, -0.95f);
        Host.Run(0.5f);
        Assert.Equal(0, Play.Find("CatRot").transform.localPosition.z);
    }

    [Fact]
    public void HittingAnObstacleCrashesAndResetsTheRun()
    {
        StartTextTests.Run();
        Vector3 cat = Cat.position, target = Target.position;
        Play.Until(() => ControllerNew.crashed);
        float crash = Time.time;
        // The stored score is the cat's x halved and truncated. For example, a crash at x 29.9
        // stores 14.
        Assert.Equal((int)(Cat.position.x / 2), PlayerPrefs.GetInt("score"));
        Assert.True(Play.Find("CrashInfo(Clone)") && Play.Find("piece01(Clone)"));
        Host.Run(0.2f);
        Assert.False(ControllerNew.crashed || ControllerNew.isControllable);
        Assert.True(Play.Find("CatModel").animation.IsPlaying("crash"));
        // Timeline after the crash: the cat is back at its start about 1.4 s later and START
        // reappears at about 2.1 s. The fader is nearly opaque during the reset and clear 1.5 s
        // after START returns.
        Play.Until(() => Cat.position.Equals(cat), 2);
        Assert.Equal(1.4f, Time.time - crash, 1);
        Assert.True(Play.Find("Fader").renderer.material.color.a > 0.8f);
        Play.Until(() => Target.position.Equals(target), 2);
        Assert.Equal(new Vector3(-0.38f, 1.674f, -6), Camera.main.transform.position);
        Assert.Equal(0, Play.Find("CatRot").transform.localPosition.z);
        Play.Until(() => Play.Find("START").transform.position.y < 50, 1);
        Assert.Equal(2.1f, Time.time - crash, 1);
        Assert.Equal("START", Play.Get<StartText>("START").textStart.text);
        Assert.False(Play.Find("CrashInfo(Clone)") || Play.Find("piece01(Clone)"));
        // The reset also clears the spawned crash pieces and warnings, and leaves DecoCre2.adding
        // at 0 with randomizer.alternative above 0.
        Assert.True(DecoCre2.adding == 0 && randomizer.alternative > 0);
        Host.Run(1.5f);
        Assert.True(Play.Find("Fader").renderer.material.color.a < 0.1f);
    }

    [Fact]
    public void ASecondRunInTheSameLaunchEndsOnItsObstacleWithItsScore()
    {
        StartTextTests.Run("easy=1");
        // Steering right while tilted forward at -0.2 ends the first run with a score of 14. The
        // second run, steering straight, ends at 7. The log shows a CrashInfo for each.
        Input.acceleration = new Vector3(0.3f, -0.2f, -1);
        Play.Until(() => ControllerNew.crashed);
        Assert.Equal(14, PlayerPrefs.GetInt("score"));
        Input.acceleration = new Vector3(0, -0.2f, -1);
        Host.Run(5);
        Host.Tap("START");
        Play.Until(() => ControllerNew.crashed);
        Assert.Equal(7, PlayerPrefs.GetInt("score"));
        Assert.Equal(2, Play.Count("shown CrashInfo(Clone)"));
    }

    [Fact]
    public void TheCameraTargetEndsTheRunWhenTheCatFallsFarBehind()
    {
        StartTextTests.Run();
        Host.Run(1);
        // Dropping the cat 3.5 behind keeps it controllable. A further 2, 5.5 in all, ends control
        // within 0.3 s and starts the crash animation.
        Cat.position = Cat.position - new Vector3(3.5f, 0, 0);
        Host.Run(0.1f);
        Assert.True(ControllerNew.isControllable);
        Cat.position = Cat.position - new Vector3(2, 0, 0);
        Play.Until(() => !ControllerNew.isControllable, 0.3f);
        Host.Run(0.1f);
        Assert.True(Play.Find("CatModel").animation.IsPlaying("crash"));
    }

    [Fact]
    public void PiecesComeAtEachMarkerTiltedAndGoAfter25Seconds()
    {
        StartTextTests.Run();
        // Removing every Obstacle and Wall lets the cat run the full 32 s without crashing.
        foreach (GameObject o in GameObject.FindGameObjectsWithTag("Obstacle").Concat(GameObject.FindGameObjectsWithTag("Wall")))
            Object.Destroy(o);
        Play.Get<ControllerNew>("Cat").PcControls = true;
        Input.axes["Horizontal"] = 0.5f;
        Host.Run(32);
        Assert.True(ControllerNew.isControllable);
        // Each log line splits on spaces into a time, an event word and an object name. Only lines
        // whose third word starts with "piece" are kept.
        var pieces = Play.Lines.Select(l => l.Split(' ')).Where(w => w[2].StartsWith("piece")).Select(w => (time: float.Parse(w[0]), shown: w[1] == "shown", name: w[2])).ToList();
        Assert.Equal("piece01(Clone)", pieces[0].name);
        Assert.True(pieces.Count(p => p.shown) >= 9);
        // The first removal of a piece comes 25 s after the first piece is shown.
        Assert.Equal(25, pieces.First(p => !p.shown).time - pieces[0].time, 1);
        // Every DecoCreator's z angle is a multiple of 20 degrees, and at least one is not 0.
        Assert.All(GameObject.FindGameObjectsWithTag("DecoCreator").Select(m => m.transform.eulerAngles.z), z => Assert.Equal(0, z % 20, 2));
        Assert.Contains(GameObject.FindGameObjectsWithTag("DecoCreator"), m => m.transform.eulerAngles.z > 1);
    }

    [Fact]
    public void ObstaclesAndWallsAheadShowTheirWarning()
    {
        StartTextTests.Run();
        // The copied Wall is placed 3 ahead of the cat.
        Object.Instantiate(Play.Find("Wall"), new Vector3(Cat.position.x + 3, 0.3f, 1), Quaternion.identity);
        Play.Until(() => Play.Find("WallInfo(Clone)"), 2);
        // The WallInfo warning is still there 1.15 s after it appears and gone by 1.25 s.
        Host.Run(1.15f);
        Assert.True(Play.Find("WallInfo(Clone)"));
        Host.Run(0.1f);
        Assert.False(Play.Find("WallInfo(Clone)"));
        Play.Until(() => Play.Find("ObstInfo(Clone)"), 5);
    }

    [Fact]
    public void TheChaseCameraFadesInAndFollowsTheTarget()
    {
        Play.Load("StartText");
        Host.Run(0.1f);
        // The fader starts nearly opaque and is almost clear by 1.6 s.
        Assert.True(Play.Find("Fader").renderer.material.color.a > 0.9f);
        Assert.True(Play.Saw("sound music (loop) on CamTarget") && Play.Saw("sound ambience on AmbientSteps"));
        Host.Run(1.5f);
        Assert.True(Play.Find("Fader").renderer.material.color.a < 0.05f);
        Host.Run(1);
        Host.Tap("START");
        Play.Until(() => ControllerNew.isControllable);
        Host.Run(2);
        Transform camera = Camera.main.transform;
        // The camera sits on the target's x and 6 behind it in z. Its height lies above 1.674 and
        // below 3 over the target. A dot product of 1 between its forward vector and the direction
        // to the target means it looks straight at the target.
        Assert.Equal(Target.position.x, camera.position.x, 2);
        Assert.Equal(Target.position.z - 6, camera.position.z, 2);
        Assert.True(camera.position.y > 1.674f && camera.position.y < Target.position.y + 3);
        Assert.Equal(1, Vector3.Dot(camera.forward, (Target.position - camera.position).normalized), 3);
        Assert.True(Target.position.x > Cat.position.x);
        Assert.True(Play.Saw("sound steps on CatFeet"));
        Assert.True(Play.Get<AudioSource>("AmbientSteps").loop);
    }
}
