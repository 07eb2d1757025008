/*
 * Drives the MainMenu scene through the test host. Each test loads it, taps named objects or
 * presses keys, and advances time in seconds. It then checks label texts, saved PlayerPrefs
 * values, static fields of the game scripts and lines the engine printed. Play.Load restores every
 * script static first, so no test sees values left by another.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The MainMenu game's menu jobs.</summary>
public class MainMenuTests
{
    /// <summary>
    /// Looked up on each use, so after the second Play.Load in a test it reads the MainMenu object
    /// of that load.
    /// </summary>
    static MainMenu Menu => Play.Get<MainMenu>("MainMenu");

    [Fact]
    public void FirstLaunchWritesDefaultsAndShowsEnglishMenu()
    {
        Play.Load("MainMenu");
        Host.Run(0.1f);
        // With no prefs path, Play.Load deletes its temp file, so this is a first launch; the
        // expected defaults are difficulty 2 and fx, music and language 1, in that key order.
        Assert.Equal(new[] { 2, 1, 1, 1 }, new[] { "dificulty", "fx", "music", "language" }.Select(PlayerPrefs.GetInt));
        Assert.Equal("Touch to\nPlay", Menu.menuText.text);
        Assert.Equal("Medium", Menu.dificultadText.text);
        Assert.Equal("Sounds On", Menu.fxText.text);
        Assert.Equal("Music On", Menu.musicaText.text);
        Assert.Equal("Last: 0\nBest: 0", Menu.lastScore.text);
        Assert.True(Play.Saw("sound music (loop) on MainMenu"));
        // Sampled right after load, so that 1.6 s later the curtain can be shown to fade from
        // above 0.9 to at most 0.01 alpha, and the blinking text to have changed alpha at all.
        float curtain = Menu.cortina.renderer.material.color.a, blink = Menu.menuText.color.a;
        Host.Run(1.6f);
        Assert.True(curtain > 0.9f && Menu.cortina.renderer.material.color.a <= 0.01f);
        Assert.NotEqual(blink, Menu.menuText.color.a);
    }

    [Fact]
    public void OptionsToggleAndAreKeptForTheNextLaunch()
    {
        Play.Load("MainMenu");
        Host.Run(0.5f);
        Host.Tap("options");
        Host.Tap("FxOn");
        Host.Run(0.2f);
        Host.Tap("musica");
        Host.Run(0.2f);
        Assert.Equal("Sounds Off", Menu.fxText.text);
        Assert.Equal(0, PlayerPrefs.GetInt("fx"));
        Assert.Equal("Music Off", Menu.musicaText.text);
        Assert.True(Play.Saw("sound stopped on MainMenu"));
        // From Medium, one tap gives Hard and a second gives Easy. Easy also removes Doggy,
        // disables the CamTarget collider and sets the base speed to 1.1.
        Host.Tap("dificulty");
        Host.Run(0.2f);
        Assert.Equal("Hard", Menu.dificultadText.text);
        Assert.True(Menu.hardIcon.activeSelf);
        Host.Tap("dificulty");
        Host.Run(0.2f);
        Assert.Equal("Easy", Menu.dificultadText.text);
        Assert.True(Menu.facilIcon.activeSelf && !Menu.hardIcon.activeSelf && Play.Find("Doggy") == null);
        Assert.False(Play.Find("CamTarget").collider.enabled);
        Assert.Equal(1.1f, balancePoint.inicialSpeed);
        // speedUp adds 0.05, so 1.1 becomes 1.15; the check uses four decimals because the float
        // sum is not exact.
        Host.Tap("speedUp");
        Host.Run(0.2f);
        Assert.Equal(1.15f, balancePoint.inicialSpeed, 4);
        Host.Tap("idioma");
        Host.Run(0.2f);
        Assert.Equal("Facil", Menu.dificultadText.text);
        Assert.Equal("Efectos Off", Menu.fxText.text);
        Host.Tap("back");
        Assert.True(Menu.mainMenu.activeSelf && !Menu.options.activeSelf);
        Assert.Equal("Tocar para\nJugar", Menu.menuText.text);

        // Reuses the same prefs path, so this second launch starts from what the first one saved.
        // Because the statics were reset, Easy and the fx and music flags being off can only come
        // from the file.
        Play.Load("MainMenu", Play.Prefs);
        Host.Run(0.1f);
        Assert.Equal("Facil", Menu.dificultadText.text);
        Assert.True(Menu.facilIcon.activeSelf && Play.Find("Doggy") == null && !MainMenu.fx && !MainMenu.music);
    }

    [Fact]
    public void HardAndMediumReachThePlayer()
    {
        Play.Load("MainMenu");
        Host.Run(0.5f);
        Host.Tap("options");
        Host.Tap("dificulty");
        Host.Run(0.2f);
        Assert.Equal(3, PlayerPrefs.GetInt("dificulty"));
        // Reads the private instance field dificulty of the player's avance component by
        // reflection, which shows that the saved 3 reached the running script.
        Assert.Equal(3, typeof(avance).GetField("dificulty", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Play.Get<avance>("player")));
        Host.Tap("dificulty");
        Host.Run(0.2f);
        Host.Tap("dificulty");
        Host.Run(0.2f);
        Assert.Equal("Medium", Menu.dificultadText.text);
        Assert.True(Play.Find("Doggy") && Play.Find("CamTarget").collider.enabled);
        Assert.Equal(1.25f, balancePoint.inicialSpeed);
    }

    [Fact]
    public void AboutShowsCreditsAndBackReturns()
    {
        Play.Load("MainMenu");
        Host.Run(0.5f);
        Host.Tap("about");
        Assert.True(Menu.aboutObj.activeSelf && !Menu.mainMenu.activeSelf);
        Assert.StartsWith("Concept-Modeling", Menu.creditosText.text);
        Host.Tap("back");
        Assert.True(Menu.mainMenu.activeSelf && !Menu.aboutObj.activeSelf);
    }

    [Fact]
    public void EscapeAndReallyExitOpenThePromptAndExitQuits()
    {
        Play.Load("MainMenu");
        Host.Run(0.5f);
        Host.Key("Escape");
        Assert.True(Menu.exitingObj.activeSelf);
        Host.Tap("back");
        Host.Tap("reallyExit");
        Assert.True(Menu.exitingObj.activeSelf);
        // The quit is delayed: it is not requested 0.25 s after the tap but is requested by 0.35
        // s.
        Host.Tap("exit");
        Host.Run(0.25f);
        Assert.False(Application.quitRequested);
        Host.Run(0.1f);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void TutorialStepsThroughItsTextsAndClosesItself()
    {
        Play.Load("MainMenu");
        Host.Run(0.5f);
        Host.Tap("tutorial");
        tutorial t = Play.Get<tutorial>("TutorialObj(Clone)");
        Host.Run(0.1f);
        Assert.StartsWith("keep the floor", t.textTut.text);
        // At 2.6 s the idle0 clip plays, and at 5.1 s idle01 plays with the second text. By 8.6 s
        // the clone has removed itself and the main menu is back.
        Host.Run(2.5f);
        Assert.True(t.animObject.animation.IsPlaying("idle0"));
        Host.Run(2.5f);
        Assert.True(t.animObject.animation.IsPlaying("idle01"));
        Assert.StartsWith("Touch the screen", t.textTut.text);
        Host.Run(3.5f);
        Assert.Null(Play.Find("TutorialObj(Clone)"));
        Assert.True(Menu.mainMenu.activeSelf);

        // Set directly without a reload, so the Spanish text proves the tutorial reads language
        // when it is spawned.
        MainMenu.language = 0;
        Host.Tap("tutorial");
        Host.Run(0.1f);
        Assert.StartsWith("Manten el suelo", Play.Get<tutorial>("TutorialObj(Clone)").textTut.text);
        Host.Tap("back");
        Host.Run(0.1f);
        Assert.Null(Play.Find("TutorialObj(Clone)"));
        Assert.True(Menu.mainMenu.activeSelf);
    }

    [Fact]
    public void MoreGamesOpensStorePagesAndBackRemovesIt()
    {
        Play.Load("MainMenu");
        Host.Run(0.5f);
        Host.Tap("masJuegos");
        Host.Run(0.1f);
        Assert.Equal("Back\nPlay", Play.Get<otherGames>("MoreGamesObj(Clone)").playText.text);
        foreach (string game in new[] { "coche", "ninia", "ahorcado", "dragons" })
            Host.Tap(game);
        Assert.Equal(4, Play.Lines.Count(l => l.Contains("open https://play.google.com/store/apps/details?id=com.example.")));
        Host.Tap("back");
        Host.Run(0.1f);
        Assert.Null(Play.Find("MoreGamesObj(Clone)"));
        Assert.True(Menu.mainMenu.activeSelf);
    }

    [Fact]
    public void PauseSlowsTimeAndPauseOrEscapeResumes()
    {
        Play.Load("MainMenu");
        Host.Run(0.5f);
        Host.Tap("start");
        Play.Until(() => avance.isControllable);
        Host.Tap("pause");
        Assert.Equal("Paused", Menu.crashText.text);
        // Pause slows time to 0.0002 rather than stopping it and takes control away; a second tap
        // restores a scale of 1.
        Assert.Equal(0.0002f, Time.timeScale);
        Assert.False(avance.isControllable);
        Host.Tap("pause");
        Assert.Equal(1, Time.timeScale);
        Assert.True(avance.isControllable);
        Host.Tap("pause");
        // Escape while paused resumes the run instead of crashing it, and it clears the Paused
        // label.
        Host.Key("Escape");
        Assert.Equal(1, Time.timeScale);
        Assert.True(avance.isControllable && !avance.crashed);
        Assert.Equal("", Menu.crashText.text);
    }
}
