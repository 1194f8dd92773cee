/*
 * One entry in the level list. MenuManager sets its number and calls SetStars with the saved star
 * count. A click runs LoadLevel, which stores the level and increments a selection counter in
 * PlayerPrefs, sends an event string, and loads the Game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
    public int levelNumber;
    public Text textLevelNumber;
    public BraroLia.Localization.LANRIDORTextLocalizator title;

    public Sprite spriteButtonOpened;
    public Sprite spriteButtonLocked;
    public Image locker;

    public GameObject needInfo;
    public GameObject buyLevel;

    public GameObject starsBack;
    public GameObject[] starsOpened;
    public GameObject[] starsLocked;

    /// <summary>
    /// Indexed by levelNumber - 1, so each array needs an entry for every level.
    /// </summary>
    public bool[] needInfoFlags;
    public bool[] buyLevelFlags;

    public void LoadLevel()
    {
        Time.timeScale = 1;

        PlayerPrefs.SetInt("levelCurrent", levelNumber);
        Debug.Log("<color=yellow><b><i>Уровень " + levelNumber + " загружен</i></b></color>");

        PlayerPrefs.SetInt("countSelectLevel", PlayerPrefs.GetInt("countSelectLevel") + 1);

        LANRIDORFlurry.Instance.pSetEventStr("Start Level " + levelNumber);


        SceneManager.LoadScene("Game");
    }

    /// <summary>
    /// A value of -1 draws the level locked; a value from 0 to 3 draws it open with that many
    /// stars. For n = 2, stars 0 and 1 are lit and star 2 is hidden, so starsOpened and starsLocked
    /// each need three entries.
    /// </summary>
    public void SetStars(int n)
    {
        if (n == -1)
        {
            starsBack.SetActive(false);
            needInfo.SetActive(false);
            buyLevel.SetActive(false);

            // The info and buy markers appear only on locked buttons, as chosen by the per-level
            // flags.
            if (needInfoFlags[levelNumber - 1])
            {
                needInfo.SetActive(true);
            }
            if (buyLevelFlags[levelNumber - 1])
            {
                buyLevel.SetActive(true);
            }

            GetComponent<Image>().sprite = spriteButtonLocked;

            for (int i = 0; i < 3; i++)
            {
                starsOpened[i].SetActive(false);
                starsLocked[i].SetActive(false);
            }

            // Only the Button component is disabled, so clicks on a locked level do nothing while
            // the image stays visible.
            GetComponent<Button>().enabled = false;
            textLevelNumber.text = string.Empty;
        }
        else
        {
            locker.enabled = false;

            needInfo.SetActive(false);
            buyLevel.SetActive(false);

            GetComponent<Image>().sprite = spriteButtonOpened;

            for (int i = 0; i <= n - 1; i++)
            {
                starsLocked[i].SetActive(false);
            }

            for (int i = 0; i < n; i++)
            {
                starsOpened[i].SetActive(true);
            }

            for (int i = n; i < 3; i++)
            {
                starsOpened[i].SetActive(false);
            }

            textLevelNumber.text = levelNumber.ToString();
        }
    }
}
