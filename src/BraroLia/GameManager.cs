/*
 * Runs one level's flow in the Game scene: pause, restart, next level, main menu, win and lose.
 * Win and Lose freeze play by setting Time.timeScale to 0, and each button that loads a scene sets
 * it back to 1 first. Progress is kept in PlayerPrefs under levelCurrent, levelMax, scores and
 * levelStars<n>, while money sits in LANRIDORVariables under %MONEY%, the balance the shop slots
 * spend.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using BraroLia.Localization;
using GBNHZ;

namespace BraroLia {
    public class GameManager : MonoBehaviour {
        [Header("Game Parameters")]
        public int scoresOnCurrentLevel;
        public int scores;
        public int crystals;
        public int xp;
        [Header("GUI")]
        public GameObject popupPause;
        public GameObject popupWin;
        public GameObject popupLose;
        public GameObject popupShop;
        public GameObject[] starsEnabled;
        public GameObject[] starsDisabled;
        public Text textScores;
        [Header("Main Camera")]
        public Camera cameraMain;
        public AudioListener cameraAudioListener;
        [Header("Sounds")]
        public AudioSource soundEffects;
        public AudioSource music;
        /// <summary>
        /// Latches so DelayedWin schedules Win, and Lose reports its event, at most once per scene
        /// load.
        /// </summary>
        bool alreadywin;
        bool alreadylose;

        public void OpenGameUrl(string sUrl) {
            Application.OpenURL(sUrl);
        }

        public void ButtonRestart() {
            // Time.timeScale is global and outlives a scene load, so without this reset the
            // reloaded scene would start frozen after a win, loss or pause.
            Time.timeScale = 1;
            LANRIDORFlurry.Instance.pSetEventStr("Replay Level " + PlayerPrefs.GetInt("levelCurrent"));

			SceneManager.LoadScene("Game");
        }

        public void ButtonNextLevel() {
            Debug.Log("<color=yellow><b>Уровень " + (PlayerPrefs.GetInt("levelCurrent") + 1) + " загружен</b></color>");
			Time.timeScale = 1;
            // At levelMax the index stays put and the same level reloads.
            if (PlayerPrefs.GetInt("levelCurrent") < PlayerPrefs.GetInt("levelMax")) {
                PlayerPrefs.SetInt("levelCurrent", PlayerPrefs.GetInt("levelCurrent") + 1);
            }
			SceneManager.LoadScene("Game");
        }

        public void SoundPlay(string s) {
            // GameObject.Find only sees active objects, so s must name an active scene object that
            // has an AudioSource.
            GameObject.Find(s).GetComponent<AudioSource>().Play();
        }

        public void ButtonMainMenu() {
            Time.timeScale = 1;
			SceneManager.LoadScene("Menu");
        }
        public void ButtonPause(bool pauseOn) {
            if (pauseOn) {
                Time.timeScale = 0;
                popupPause.SetActive(true);
                GBNHZshow.Instance.Show("pause");
            } else {
                Time.timeScale = 1;
                popupPause.SetActive(false);
            }
        }
        public void Win() {
            Time.timeScale = 0;
            // The running total gets the raw level points, before the reward bonus below changes
            // them.
            PlayerPrefs.SetInt("scores", PlayerPrefs.GetInt("scores") + scoresOnCurrentLevel);
            popupWin.SetActive(true);

            int stars;// mastery rate
            if (scoresOnCurrentLevel >= 300) {
                stars = 3;
            } else if (scoresOnCurrentLevel >= 200) {
                stars = 2;
            } else {
                stars = 1;
            }

            int levelCurrent = PlayerPrefs.GetInt("levelCurrent");
            // Level 1 pays a flat 100, and later levels pay points plus 20 per level: 250 points
            // on level 3 pays 250 + 60 = 310, while the stars stay at 2 from the raw 250.
            if (levelCurrent == 1) {
                scoresOnCurrentLevel = 100;
            } else {
                scoresOnCurrentLevel += PlayerPrefs.GetInt("levelCurrent") * 20;
            }

            int MONEY = LANRIDORVariables.Instance.GetInt("%MONEY%");
            LANRIDORVariables.Instance.SaveVariable("%MONEY%", MONEY + scoresOnCurrentLevel);

            // starsEnabled and starsDisabled need at least three entries; the first stars slots
            // light up and the rest show empty stars.
            for (int i = 0; i < stars; i++) {
                starsEnabled[i].SetActive (true);
                starsDisabled[i].SetActive (false);
            }
            for (int i = stars; i < 3; i++) {
                starsEnabled[i].SetActive(false);
                starsDisabled[i].SetActive(true);
            }
            // The stored best is only ever raised, so replaying for fewer stars keeps the earlier
            // record.
            if (PlayerPrefs.GetInt("levelStars" + PlayerPrefs.GetInt("levelCurrent").ToString()) < stars) {
                PlayerPrefs.SetInt("levelStars" + PlayerPrefs.GetInt("levelCurrent").ToString(), stars);
            }
        }

        public void DelayedWin(float delay) {
            if (!alreadywin) {
                Invoke("Win", delay);
                alreadywin = true;
                LANRIDORFlurry.Instance.pSetEventKeyVal("Win Level", PlayerPrefs.GetInt("levelCurrent").ToString());
            }
        }

        public void Lose() {
            Time.timeScale = 0;
            // Every call freezes time and shows the popup, but GBNHZshow and the loss event fire
            // only on the first call.
            if (!alreadylose) {
                GBNHZshow.Instance.Show("lose");
                LANRIDORFlurry.Instance.pSetEventKeyVal("Lose Level", PlayerPrefs.GetInt("levelCurrent").ToString());
                alreadylose = true;
            }
            popupLose.SetActive(true);
        }

        void Awake() {
            scoresOnCurrentLevel = 0;
        }
    }
}
