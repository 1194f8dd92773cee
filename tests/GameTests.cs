/*
 * Tests the game manager's pause, win, lose and navigation buttons in the Game scene, which Play
 * starts at a chosen level. Results are read from PlayerPrefs, Time.timeScale, popup activity and
 * the lines that ad, analytics, sound and URL calls write to the console log that SceneTest
 * counts.
 */
using System.Linq;
using BraroLia;
using BraroLia.Localization;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
    static GameManager Game => Find<GameManager>();

    /// <summary>
    /// Both prefs are saved before the scene opens so that it starts at this level with six levels
    /// in all.
    /// </summary>
    static void Play(int level)
    {
        PlayerPrefs.SetInt("levelCurrent", level);
        PlayerPrefs.SetInt("levelMax", 6);
        Host.Open("Game");
    }

    [Fact]
    public void PauseStopsTimeAndShowsAnAd()
    {
        Play(1);
        Game.ButtonPause(true);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Game.popupPause.activeSelf);
        // Pausing is expected to request exactly one ad, seen as one log line.
        Assert.Equal(1, Logged("ad: pause"));

        Game.ButtonPause(false);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Game.popupPause.activeSelf);
    }

    [Fact]
    public void WinningLevelOnePaysAHundredOnceAndLightsTheStars()
    {
        Play(1);
        LANRIDORVariables.Instance.SaveVariable("%MONEY%", 0);
        // The stars are switched off first so that only the win can light them.
        foreach (GameObject star in Game.starsEnabled) star.SetActive(false);
        Game.scoresOnCurrentLevel = 250;
        // Called twice to show the reward is paid once: money goes from 0 to 100, not 200.
        Game.DelayedWin(1);
        Game.DelayedWin(1);

        Assert.True(Game.popupWin.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(100, PlayerPrefs.GetInt("%MONEY%"));
        Assert.Equal(250, PlayerPrefs.GetInt("scores"));
        // A score of 250 is expected to earn two stars, lighting the first two enabled stars and
        // leaving the third disabled star shown.
        Assert.Equal(2, PlayerPrefs.GetInt("levelStars1"));
        Assert.Equal(new[] { true, true, false }, Game.starsEnabled.Select(star => star.activeSelf));
        Assert.Equal(new[] { false, false, true }, Game.starsDisabled.Select(star => star.activeSelf));
        Assert.Equal(1, Logged("analytics: Win Level (value=1)"));
    }

    [Fact]
    public void LaterLevelsPayTheScorePlusTwentyALevel()
    {
        Play(3);
        LANRIDORVariables.Instance.SaveVariable("%MONEY%", 10);
        PlayerPrefs.SetInt("levelStars3", 2);
        Game.scoresOnCurrentLevel = 40;
        Game.Win();

        // Worked: 10 held + 40 scored + 3 × 20 for level 3 = 110.
        Assert.Equal(10 + 40 + 3 * 20, PlayerPrefs.GetInt("%MONEY%"));
        Assert.Equal(40, PlayerPrefs.GetInt("scores"));
        // Forty points earn one star, yet the saved best of 2 for level 3 is kept.
        Assert.Equal(1, Game.starsEnabled.Count(star => star.activeSelf));
        Assert.Equal(2, PlayerPrefs.GetInt("levelStars3"));
    }

    [Fact]
    public void LosingShowsThePopupEachTimeButTheAdAndEventOnce()
    {
        Play(2);
        Game.Lose();
        // Hiding the popup between calls proves the second Lose shows it again, while the ad and
        // the analytics line must still appear only once.
        Game.popupLose.SetActive(false);
        Game.Lose();

        Assert.True(Game.popupLose.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Logged("ad: lose"));
        Assert.Equal(1, Logged("analytics: Lose Level (value=2)"));
    }

    [Fact]
    public void RestartNextLevelAndMainMenuLoadTheirScenes()
    {
        Play(5);
        Time.timeScale = 0;
        Game.ButtonRestart();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, Logged("analytics: Replay Level 5"));
        Host.Frames(1);

        // From level 5 the first press goes to 6; the second stays at 6 because levelMax is 6.
        Game.ButtonNextLevel();
        Assert.Equal(6, PlayerPrefs.GetInt("levelCurrent"));
        Game.ButtonNextLevel();
        Assert.Equal(6, PlayerPrefs.GetInt("levelCurrent"));

        Game.ButtonMainMenu();
        // One frame lets the menu scene load, after which no GameManager is left.
        Host.Frames(1);
        Assert.NotNull(Find<MenuManager>());
        Assert.Null(Find<GameManager>());
    }

    [Fact]
    public void SoundPlayPlaysTheNamedSourceAndUrlsOpen()
    {
        Play(1);
        Game.SoundPlay("click");
        Game.OpenGameUrl("https://example.com");
        Assert.Equal(1, Logged("play click"));
        Assert.Equal(1, Logged("open url: https://example.com"));
    }
}
