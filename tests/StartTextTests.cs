/*
 * Tests the StartText start screen, menus, pause, easy setting, exit and score display. They also
 * supply the Run helper that the run tests use to reach a controllable cat. Prefs pass between
 * launches through Play.Saved or Play.Prefs. This lets tests check values that must survive a
 * relaunch, such as the best score and the easy setting.
 */
using UnityEngine;
using Xunit;

/// <summary>The StartText game's start screen, menus and scores.</summary>
public class StartTextTests
{
    static StartText Start => Play.Get<StartText>("START");

    /// <summary>
    /// Loads the scene with the given saved prefs, or none, and waits 2.5 s. It then taps START and
    /// waits until the cat takes control. A start takes about 2 s after the tap.
    /// </summary>
    internal static void Run(string prefs = null)
    {
        Play.Load("StartText", Play.Saved(prefs));
        Host.Run(2.5f);
        Host.Tap("START");
        Play.Until(() => ControllerNew.isControllable);
    }

    [Fact]
    public void StartScreenThenTapStartsTheRun()
    {
        Play.Load("StartText");
        Host.Run(1.05f);
        // About a second in, START shows in the HD font and the dog plays its chain animation. The
        // idle sound loop begins only by about 2.15 s.
        Assert.Equal("START", Start.textStart.text);
        Assert.Equal("HD", Start.textStart.font.name);
        Assert.True(Start.dog.animation.IsPlaying("chain") && !Play.Saw("dogIdle"));
        Host.Run(1.1f);
        Assert.True(Play.Saw("sound dogIdle (loop) on START") && Start.dog.animation.IsPlaying("idle"));
        Assert.False(Play.Find("Pause"));
        Input.acceleration = new Vector3(0.3f, 0, -0.9f);
        Host.Tap("START");
        float tapped = Time.time;
        Assert.Equal("", Start.textStart.text);
        Assert.Equal(50, Start.transform.position.y);
        // Tapping records the sideways tilt at that moment in giroInicio, here 0.3.
        Assert.Equal(0.3f, StartText.giroInicio);
        Assert.True(Play.Find("Chain(Clone)") && Play.Find("CatModel").animation.IsPlaying("start"));
        Assert.True(Play.Saw("sound dogStart on START") && !Play.Saw("sound cat on START"));
        // The cat sound plays 1.35 s after the tap. The Chain clone is gone 0.2 s after that.
        Host.Run(1.35f);
        Assert.True(Play.Saw("sound cat on START") && Play.Find("Chain(Clone)"));
        Host.Run(0.2f);
        Assert.False(Play.Find("Chain(Clone)"));
        Play.Until(() => ControllerNew.isControllable);
        Assert.Equal(2, Time.time - tapped, 1);
        Host.Run(0.1f);
        Assert.True(Play.Find("RunningDog(Clone)") && Play.Find("Pause"));

        // A 320 pixel high screen switches START to the small font. A mouse click on START's
        // screen point starts the run too. With a 0.9 sideways tilt, giroInicio reads -0.7, not
        // the raw 0.9. This launch never shows a RunningDog.
        Play.Load("StartText", null, () => Screen.height = 320);
        Input.acceleration = new Vector3(0.9f, 0, -0.4f);
        Host.Run(1.05f);
        Assert.Equal("small", Start.textStart.font.name);
        Input.mousePosition = Camera.main.WorldToScreenPoint(Start.transform.position);
        Input.mouseButtonsDown.Add(0);
        Host.Run(Host.Step);
        Assert.Equal(-0.7f, StartText.giroInicio);
        Host.Run(2.1f);
        Assert.True(ControllerNew.isControllable && !Play.Saw("RunningDog"));
    }

    [Fact]
    public void MeterCountsAndTheBestScoreOnlyRises()
    {
        Run();
        pointsCounter meter = Play.Get<pointsCounter>("Meter");
        Host.Run(2);
        // The meter shows the cat's x halved and truncated, followed by " m".
        Assert.Equal($"{(int)(Play.Find("Cat").transform.position.x / 2)} m", Play.Get<GUIText>("Meter").text);
        Play.Until(() => ControllerNew.crashed);
        int score = PlayerPrefs.GetInt("score");
        Assert.True(score > 5);
        Play.Until(() => Start.textStart.text == "START");
        Host.Run(0.1f);
        Assert.Equal($"your last score was {score} m", Play.Get<GUIText>("LastScore").text);
        Assert.Equal($"   and your best is {score} m", Play.Get<GUIText>("BestScore").text);

        // The second launch reuses the first launch's prefs, so the earlier best is shown again.
        Play.Load("StartText", Play.Prefs);
        Host.Run(2.5f);
        Assert.Equal($"   and your best is {score} m", Play.Get<GUIText>("BestScore").text);
        // An Obstacle at x 4 ends the next run with a score of 1, meaning the crash came at an x
        // from 2 up to 4. The best score stays at the higher earlier value.
        Object.Instantiate(Play.Find("Obstacle"), new Vector3(4, 0.3f, 0), Quaternion.identity);
        Host.Tap("START");
        Play.Until(() => ControllerNew.crashed);
        Play.Until(() => Start.textStart.text == "START");
        Host.Run(0.1f);
        Assert.Equal("your last score was 1 m", Play.Get<GUIText>("LastScore").text);
        Assert.Equal($"   and your best is {score} m", Play.Get<GUIText>("BestScore").text);
    }

    [Fact]
    public void InfoMenuShowsHelpCreditsAndSoundToggles()
    {
        Play.Load("StartText");
        Host.Run(1.5f);
        Host.Tap("info");
        Host.Run(0.8f);
        GUIText text = Play.Get<GUIText>("MenuText");
        Assert.Equal("How to play \nAbout\nMusic On\nSounds On", text.text);
        Assert.Equal("", Start.textStart.text);
        // Each HowTo page shows for about 2.5 s, with its own idle animation. The HowTo clone is
        // gone after the third page.
        Host.Tap("HowToPlay");
        Host.Run(0.2f);
        Assert.StartsWith("\n\n\n\n\n\n\n\nAlign the device", text.text);
        Assert.True(Play.Find("HowTo(Clone)").animation.IsPlaying("idle"));
        Host.Run(2.5f);
        Assert.StartsWith("\n\n\n\n\n\n\n\nTilt forward", text.text);
        Assert.True(Play.Find("HowTo(Clone)").animation.IsPlaying("idle0"));
        Host.Run(2.5f);
        Assert.StartsWith("\n\n\n\n\n\n\n\nTouch the screen", text.text);
        Assert.True(Play.Find("HowTo(Clone)").animation.IsPlaying("idle01"));
        Host.Run(2.7f);
        Assert.False(Play.Find("HowTo(Clone)"));

        Host.Tap("MusicOn");
        Host.Run(0.5f);
        // The first MusicOn tap turns music off and SoundsOn turns sounds off. With both off, the
        // volumes on CamTarget, START and CatFeet are 0. A second MusicOn tap brings only
        // CamTarget back, to 0.4.
        Assert.False(MenuObj.music);
        Host.Tap("SoundsOn");
        Host.Run(0.5f);
        Assert.Equal("How to play \nAbout\nMusic Off\nSounds Off", text.text);
        Assert.Equal(0, Play.Find("CamTarget").audio.volume);
        Assert.Equal(0, Start.audio.volume);
        Assert.Equal(0, Play.Find("CatFeet").audio.volume);
        Host.Tap("MusicOn");
        Host.Run(0.5f);
        Assert.Equal(0.4f, Play.Find("CamTarget").audio.volume);

        Host.Tap("About");
        Host.Run(0.5f);
        Assert.StartsWith("Concept-Modeling-Programing", text.text);
        // Tapping START while the menu is open closes the menu without starting a run. The START
        // text comes back about 0.4 s later.
        Host.Tap("START");
        Host.Run(0.3f);
        Assert.False(Play.Find("InfoMenu(Clone)"));
        Assert.False(ControllerNew.isControllable);
        Host.Run(0.1f);
        Assert.Equal("START", Start.textStart.text);

        Host.Tap("info");
        Host.Run(0.8f);
        // Out closes the menu but leaves the START text blank until the Floor is tapped.
        Host.Tap("Out");
        Host.Run(0.3f);
        Assert.False(Play.Find("InfoMenu(Clone)"));
        Assert.Equal("", Start.textStart.text);
        Host.Tap("Floor");
        Host.Run(0.3f);
        Assert.Equal("START", Start.textStart.text);
    }

    [Fact]
    public void PauseStopsTheRunUntilTheNextTouch()
    {
        Run();
        Host.Run(0.5f);
        Host.Tap("Pause");
        Assert.True(Play.Find("PauseOverlay(Clone)"));
        // Pause sets timeScale to 0.0001 rather than 0, silences audio, dims ambient light and
        // takes away control. The cat's x does not change over a second.
        Assert.True(Time.timeScale == 0.0001f && AudioListener.volume == 0 && RenderSettings.ambientLight.r == 0.35f && !ControllerNew.isControllable);
        float x = Play.Find("Cat").transform.position.x;
        Host.Run(1);
        Assert.Equal(x, Play.Find("Cat").transform.position.x);
        Host.Tap("Floor");
        // A Floor tap restores everything at once. The overlay is gone one step later.
        Assert.True(Time.timeScale == 1 && AudioListener.volume == 1 && RenderSettings.ambientLight.r == 1 && ControllerNew.isControllable);
        Host.Run(Host.Step);
        Assert.False(Play.Find("PauseOverlay(Clone)"));
    }

    [Fact]
    public void EasyButtonFlipsSteeringAndIsRestoredAtStart()
    {
        Play.Load("StartText");
        Host.Run(1.5f);
        // A fresh launch starts with catRotation.easy true.
        Assert.True(catRotation.easy);
        Host.Tap("easy");
        Assert.False(catRotation.easy);
        Assert.Equal(1, PlayerPrefs.GetInt("easy"));
        // The button texture's y offset switches to -0.47 with the setting.
        Assert.Equal(-0.47f, Play.Find("easy").renderer.material.mainTextureOffset.y);
        // A tap straight after the first is ignored. After 0.4 s the next tap flips the setting
        // back and stores 0.
        Host.Tap("easy");
        Assert.False(catRotation.easy);
        Host.Run(0.4f);
        Host.Tap("easy");
        Assert.True(catRotation.easy && PlayerPrefs.GetInt("easy") == 0);
        Host.Run(0.4f);
        Host.Tap("easy");
        // A relaunch with the stored prefs restores easy false and the -0.47 offset.
        Play.Load("StartText", Play.Prefs);
        Host.Run(0.1f);
        Assert.False(catRotation.easy);
        Assert.Equal(-0.47f, Play.Find("easy").renderer.material.mainTextureOffset.y);
    }

    [Fact]
    public void ExitQuitsFromTheStartScreenOnly()
    {
        Play.Load("StartText");
        Host.Run(1.5f);
        Host.Tap("info");
        Host.Run(0.8f);
        // Exit does nothing while the info menu is open. After Out and a Floor tap it requests
        // quit.
        Host.Tap("exit");
        Assert.False(Application.quitRequested);
        Host.Tap("Out");
        Host.Tap("Floor");
        Host.Run(0.3f);
        Host.Tap("exit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void ScreenFurnitureFollowsTheScreen()
    {
        Play.Load("StartText");
        Host.Run(1.05f);
        // The banner's inset is 0.55 of the screen width, 528 at 960.
        Assert.Equal(960 * 0.55f, Play.Get<GUITexture>("Banner").pixelInset.x);
        Assert.Equal("60.00", Play.Get<GUIText>("FPS").text);
        // After the width drops to 480, the banner width and the chain's x both become 264 once
        // START is tapped.
        Screen.width = 480;
        Host.Tap("START");
        Host.Run(0.3f);
        Assert.Equal(480 * 0.55f, Play.Get<GUITexture>("Banner").pixelInset.width);
        Assert.Equal(480 * 0.55f, Play.Get<GUITexture>("Chain(Clone)").pixelInset.x);
    }
}
