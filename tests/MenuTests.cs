/*
 * Tests the menu scene: the level grid built from saved stars, the level buttons, the sound, music
 * and sensitivity settings, the control type, the swiping level panel, the no-money popup, the
 * cloud load overlay and the cheat, URL and quit buttons. Most tests open the scene through Host,
 * act on MenuManager and its child components, then read PlayerPrefs, widget values, sprite names,
 * SceneManager's active scene name or log lines. A callback passed to Host.Open changes the scene
 * before the checks begin, for setups such as a different level count.
 */
using System.Linq;
using BraroLia;
using BraroLia.Localization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    static MenuManager Menu => Find<MenuManager>();

    /// <summary>
    /// Saved stars for levels 1 to 6, with index 0 holding level 1.
    /// </summary>
    static int[] Stars() => Enumerable.Range(1, 6).Select(i => PlayerPrefs.GetInt("levelStars" + i)).ToArray();

    [Fact]
    public void OpeningTheMenuRestoresSettingsAndBuildsTheLevelGrid()
    {
        PlayerPrefs.SetFloat("sound", 0.4f);
        PlayerPrefs.SetInt("musicOnOff", 0);
        Host.Open("Menu");
        // The levels popup is opened and given a frame so its button texts are filled.
        Menu.popupLevels.SetActive(true);
        Host.Frames(1);

        Assert.Equal(6, PlayerPrefs.GetInt("levelMax"));
        // On fresh prefs the menu saves 0 for level 1 and -1, locked, for the other five.
        Assert.Equal(new[] { 0, -1, -1, -1, -1, -1 }, Stars());
        Assert.Equal(new[] { "1", "", "", "", "", "" }, Menu.levelButtons.Select(b => b.textLevelNumber.text));
        Assert.Equal("Level 3", Menu.levelButtons[2].title.GetComponent<Text>().text);
        Assert.Equal(0.4f, Menu.soundSlider.value);
        Assert.Equal("soundOn", Menu.imageSoundButton.sprite.name);
        Assert.Equal(0, Menu.musicSlider.value);
        Assert.Equal("musicOff", Menu.imageMusicButton.sprite.name);
        // 0.4 / 0.9 matches the slider mapping checked below for a sense of 0.5: (0.5 − 0.1) /
        // 0.9.
        Assert.Equal(0.4f / 0.9f, Menu.senseSlider.value, 4);
        // Six levels are expected in two columns with swiping off; swiping turns on above eight
        // levels.
        Assert.Equal(2, Menu.panelLevel.constraintCount);
        Assert.False(Menu.panelLevelSwipe.enabled);
        // The first control type is highlighted with full alpha.
        Assert.Equal(1, Menu.controlTypeImage[0].color.a);
    }

    [Fact]
    public void AStarOpensTheNextLevelAndNoFurther()
    {
        // Worked: level 1's star opens level 2 (-1 to 0); level 3 is already open; its 0 stars
        // keep level 4 locked; level 6's stars open nothing, since there is no level 7.
        int[] saved = { 1, -1, 0, -1, -1, 2 };
        for (int i = 0; i < 6; i++) PlayerPrefs.SetInt("levelStars" + (i + 1), saved[i]);
        Host.Open("Menu");

        Assert.Equal(new[] { 1, 0, 0, -1, -1, 2 }, Stars());
        Assert.False(PlayerPrefs.HasKey("levelStars7"));
        // Only opened levels show a number.
        Assert.Equal(new[] { "1", "2", "3", "", "", "6" }, Menu.levelButtons.Select(b => b.textLevelNumber.text));
    }

    [Fact]
    public void SetStarsLocksTheButtonOrLightsTheStarsEarned()
    {
        Host.Open("Menu");
        LevelButton button = Menu.levelButtons[1];
        // The flag for index 1 makes a locked button show its info marker.
        button.needInfoFlags[1] = true;
        button.SetStars(-1);
        Assert.True(button.needInfo.activeSelf);
        Assert.False(button.starsBack.activeSelf);
        Assert.False(button.GetComponent<Button>().enabled);
        Assert.Equal("levelLocked", button.GetComponent<Image>().sprite.name);

        // Each count of 0 to 3 stars must light exactly that many.
        for (int n = 0; n <= 3; n++)
        {
            button.SetStars(n);
            Assert.Equal(n, button.starsOpened.Count(s => s.activeSelf));
        }
        Assert.Equal("2", button.textLevelNumber.text);
        Assert.Equal("levelOpened", button.GetComponent<Image>().sprite.name);
        Assert.False(button.locker.enabled);
        Assert.False(button.needInfo.activeSelf);
    }

    [Fact]
    public void TheLoadingOverlayShowsUntilTheCloudLoadEnds()
    {
        PlayerPrefs.SetInt("%MONEY%", 250);
        GameObject cloud = null;
        // The callback disables the cloud loader before it can start, so the loading overlay stays
        // up.
        Host.Open("Menu", () => (cloud = Find<GBNHZinit>().gameObject).SetActive(false));
        Assert.True(Menu.canvasLoading.activeSelf);

        // Start is sent by hand because SetActive here runs no lifecycle methods; finishing the
        // load hides the overlay and exposes the money pref of 250 through LANRIDORVariables.
        cloud.SetActive(true);
        cloud.SendMessage("Start");
        Assert.False(Menu.canvasLoading.activeSelf);
        Assert.Equal(250, LANRIDORVariables.Instance.GetInt("%MONEY%"));
    }

    [Fact]
    public void StartOpensTheLevelListOrTheOnlyLevel()
    {
        Host.Open("Menu");
        Menu.OnBtnStart();
        Assert.True(Menu.popupLevels.activeSelf);
        Assert.False(Menu.popupMainMenu.activeSelf);

        // With only one level, Start skips the list and loads level 1 directly; SceneManager keeps
        // the loaded name for the check.
        Host.Open("Menu", () => Menu.levelMax = 1);
        Menu.OnBtnStart();
        Assert.Equal(1, PlayerPrefs.GetInt("levelCurrent"));
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PickingALevelLoadsTheGame()
    {
        Host.Open("Menu");
        // Choosing level 1 saves it as current, counts one selection and logs the start, and after
        // a frame the Game scene is open.
        Menu.levelButtons[0].LoadLevel();
        Host.Frames(1);
        Assert.Equal(1, PlayerPrefs.GetInt("levelCurrent"));
        Assert.Equal(1, PlayerPrefs.GetInt("countSelectLevel"));
        Assert.Equal(1, Logged("analytics: Start Level 1"));
        Assert.NotNull(Find<GameManager>());

        Host.Open("Menu");
        Menu.OnBtnLevel(3);
        Assert.Equal(3, PlayerPrefs.GetInt("levelCurrent"));
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SoundSwitchesByButtonOrSliderAndKeepsTheLastVolume()
    {
        Host.Open("Menu");
        Menu.soundSlider.value = 0.6f;
        // The off button sets the slider to 0 and the on button restores the 0.6 it had.
        Menu.OnBtnSoundOnOff();
        Assert.Equal(0, Menu.soundSlider.value);
        Assert.Equal("soundOff", Menu.imageSoundButton.sprite.name);
        Menu.OnBtnSoundOnOff();
        Assert.Equal(0.6f, Menu.soundSlider.value);

        // A saved volume of 0.01 is expected to count as off, saving soundOnOff as 0.
        Menu.soundSlider.value = 0.01f;
        Menu.SaveSoundValue();
        Host.Frames(1);
        Assert.False(Menu.soundOn);
        Assert.Equal(0, PlayerPrefs.GetInt("soundOnOff"));
        // Turning sound on again restores 0.6, the last volume that counted as on, not 0.01.
        Menu.OnBtnSoundOnOff();
        Host.Frames(1);
        Assert.True(Menu.soundOn);
        Assert.Equal(0.6f, Menu.soundSlider.value);
        // A volume of 0.7 is saved and kept, and sound stays on.
        Menu.soundSlider.value = 0.7f;
        Menu.SaveSoundValue();
        Host.Frames(1);
        Assert.True(Menu.soundOn);
        Assert.Equal(0.7f, Menu.soundSlider.value);
    }

    [Fact]
    public void MusicSwitchesByButtonOrSliderAndKeepsTheLastVolume()
    {
        Host.Open("Menu");
        Menu.musicSlider.value = 0.3f;
        Menu.OnBtnMusicOnOff();
        Assert.Equal("musicOff", Menu.imageMusicButton.sprite.name);
        Menu.OnBtnMusicOnOff();
        Assert.Equal(0.3f, Menu.musicSlider.value);

        // The same cycle as for sound, with 0.3 restored after the switch-off at 0.01.
        Menu.musicSlider.value = 0.01f;
        Menu.SaveMusicValue();
        Host.Frames(1);
        Assert.False(Menu.musicOn);
        Menu.OnBtnMusicOnOff();
        Host.Frames(1);
        Assert.True(Menu.musicOn);
        Assert.Equal(0.3f, Menu.musicSlider.value);
        // Here the slider is changed without calling SaveMusicValue; one frame is enough for 0 to
        // switch music off and 0.5 to switch it back on.
        Menu.musicSlider.value = 0;
        Host.Frames(1);
        Assert.False(Menu.musicOn);
        Menu.musicSlider.value = 0.5f;
        Host.Frames(1);
        Assert.True(Menu.musicOn);
    }

    [Fact]
    public void SensitivityIsSavedInItsRangeAndShownAsASliderPosition()
    {
        Host.Open("Menu");
        Menu.senseSlider.value = 0.5f;
        Menu.SaveSensitivityValue();
        // The numbers fit sense = 0.1 + 0.9 × slider: 0.5 gives 0.55, and reopening gives 0.5
        // back.
        Assert.Equal(0.55f, PlayerPrefs.GetFloat("sense"), 4);
        Host.Open("Menu");
        Assert.Equal(0.5f, Menu.senseSlider.value, 4);

        // A sense of 5 lies above the range and is shown at the slider's top, 1.
        PlayerPrefs.SetFloat("sense", 5);
        Host.Open("Menu");
        Assert.Equal(1, Menu.senseSlider.value, 4);
    }

    [Fact]
    public void TheChosenControlTypeIsHighlightedAndRestored()
    {
        Host.Open("Menu");
        Menu.SetControlType(1);
        Host.Open("Menu");
        Assert.Equal(1, Menu.controlType);
        // After a reopen the chosen type has alpha 1 and the other has 0.25.
        Assert.Equal(new[] { 0.25f, 1f }, Menu.controlTypeImage.Select(i => i.color.a));
    }

    [Fact]
    public void AboveEightLevelsThePanelSwipesBetweenItsBorders()
    {
        Host.Open("Menu", () =>
        {
            Menu.levelMax = 10;
            LevelButton button = Menu.levelButton.GetComponent<LevelButton>();
            // One ten-entry array is given to both flag fields of levelButton so that ten levels
            // have flags.
            button.needInfoFlags = button.buyLevelFlags = new bool[10];
        });
        Menu.OnBtnStart();
        Host.Frames(1);
        SwipePanelLevel swipe = Menu.panelLevelSwipe;
        Assert.True(swipe.enabled);
        // Worked: 1080 × 1.33 − 5 × 1080 / 4.5 = 1436.4 − 1200 = 236.4.
        Assert.Equal(1080 * 1.33f - 5 * 1080 / 4.5f, swipe.leftBorderX, 2);

        float startX = swipe.transform.position.x;
        // A drag moves the panel by its x delta, clamped between the starting x, which a drag of
        // 1000 returns to, and leftBorderX, where a drag of -5000 stops.
        swipe.OnDrag(new PointerEventData { delta = new Vector2(-300, 0) });
        Assert.Equal(startX - 300, swipe.transform.position.x);
        swipe.OnDrag(new PointerEventData { delta = new Vector2(1000, 0) });
        Assert.Equal(startX, swipe.transform.position.x);
        swipe.OnDrag(new PointerEventData { delta = new Vector2(-5000, 0) });
        Assert.Equal(swipe.leftBorderX, swipe.transform.position.x);
    }

    [Fact]
    public void NoMoneyOpensThePopupUntilTheMenuIsDisabled()
    {
        Host.Open("Menu");
        LanridorEventManager.TriggerEvent(LanridorEvent.NO_MONEY);
        Assert.True(Menu.popupNoMoney.activeSelf);

        Menu.popupNoMoney.SetActive(false);
        // OnDisable is sent directly; afterwards the no-money event must no longer open the popup.
        Menu.gameObject.SendMessage("OnDisable");
        LanridorEventManager.TriggerEvent(LanridorEvent.NO_MONEY);
        Assert.False(Menu.popupNoMoney.activeSelf);
    }

    [Fact]
    public void CheatMoneyAddsThreeThousandAndSavesIt()
    {
        Host.Open("Menu");
        LANRIDORVariables.Instance.SaveVariable("%MONEY%", 5);
        // Worked: 5 + 3000 = 3005.
        Menu.CHEAT_MONEY();
        Assert.Equal(3005, PlayerPrefs.GetInt("%MONEY%"));
    }

    [Fact]
    public void UrlAndQuitButtonsReachTheApplication()
    {
        Host.Open("Menu");
        Menu.OpenGameUrl("https://example.com");
        Menu.OnBtnQuit();
        Assert.Equal(1, Logged("open url: https://example.com"));
        Assert.Equal(1, Logged("quit"));
    }
}
