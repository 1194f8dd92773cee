/*
 * Drives the main menu scene. Awake fills in missing PlayerPrefs defaults, unlocks levels from
 * saved star counts, builds one LevelButton per level, and sets the sound, music, sensitivity and
 * control-type widgets from stored values. Button handlers then load the Game scene, either
 * directly or through the level list, and keep PlayerPrefs in step with each toggle and slider.
 * Update watches the sound and music sliders and flips their on/off state when a slider crosses
 * 0.05. Start subscribes to the no-money and cloud-loaded events, and OnDisable removes both
 * subscriptions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using BraroLia.Localization;

namespace BraroLia
{
    public class MenuManager : MonoBehaviour
    {                                        
        [Header("GUI")]
        public GameObject popupMainMenu;
        public GameObject popupLevels;
        public GameObject popupOptions;
        public GameObject textLoading;
        public GameObject textLoadingLevel;
        public GameObject canvasLoading;

        /// <summary>
        /// Shown by ShowPopupNoMoney when the NO_MONEY event fires.
        /// </summary>
        public GameObject popupNoMoney;

        public GridLayoutGroup panelLevel;
        public SwipePanelLevel panelLevelSwipe;
        /// <summary>
        /// One image per control type, so the index of an image equals the control type number
        /// stored under "controlType".
        /// </summary>
        public Image[] controlTypeImage;

        [Header("Button Sound On/Off")]
        public Image imageSoundButton;
        public Sprite soundEnabled;
        public Sprite soundDisabled;
        public Slider soundSlider;
        public float soundValue;

        [Header("Button Music On/Off")]
        public Image imageMusicButton;
        public Sprite musicEnabled;
        public Sprite musicDisabled;
        public Slider musicSlider;
        public float musicValue;

        [Header("Sensitivity")]
        public Slider senseSlider;
        /// <summary>
        /// Lower end of the stored sensitivity range. Together with senseMax it maps the 0 to 1
        /// slider onto stored values, so senseMax must be greater than senseMin.
        /// </summary>
        public float senseMin;

        [Header("Buttons Select Level")]
        public GameObject panelLevels;
        public GameObject levelButton;
        /// <summary>
        /// Filled by PlayerPrefsLoad. Element 0 is the levelButton template itself, and the other
        /// elements are copies of it.
        /// </summary>
        public LevelButton[] levelButtons;

        [Header("Main")]
        public Camera cameraMain;
        public AudioListener cameraAudioListener;
        public AudioSource soundEffects;
        public AudioSource music;

        [Header("IAP")]
        public GameObject iapMessage;
        public GameObject iapMessageGold;

        public int controlType;

        [Header("Game Parameters")]
        public int levelMax = 6;
        public float senseMax = 1;
        public float senseValue = 0.5f;

        public bool soundOn = true;
        public bool musicOn = true;

        float ftimer;


        public void OpenGameUrl(string sUrl)
        {
            Application.OpenURL(sUrl);
        }

        public void OnBtnQuit()
        {
            Application.Quit();
        }

        public void OnBtnStart()
        {
            // timeScale carries over across scene loads, so it is reset here to stop the Game
            // scene from starting paused.
            Time.timeScale = 1;

            // With a single level the level list is skipped and level 1 loads directly.
            if (PlayerPrefs.GetInt("levelMax") == 1)
            {
                PlayerPrefs.SetInt("levelCurrent", 1);
                textLoading.SetActive(true);
                SceneManager.LoadScene("Game");
            }
            else
            {
                popupMainMenu.SetActive(false);
                popupLevels.SetActive(true);
            }

        }

        public void OnBtnLevel(int n)
        {
            Debug.Log("<color=yellow><b>Уровень " + n + " загружен</b></color>");
            Time.timeScale = 1;

            PlayerPrefs.SetInt("levelCurrent", n);
            textLoadingLevel.SetActive(true);
            SceneManager.LoadScene("Game");
        }

        /// <summary>
        /// Called from Awake, so it runs before any handler reads PlayerPrefs. Each missing key
        /// gets a default and existing values stay unchanged, except "levelMax", which is always
        /// overwritten.
        /// </summary>
        public void PlayerPrefsLoad()
        {
            if (!PlayerPrefs.HasKey("countSelectLevel"))
            {
                PlayerPrefs.SetInt("countSelectLevel", 0);
            }

            PlayerPrefs.SetInt("levelMax", levelMax);

            if (!PlayerPrefs.HasKey("sound"))
            {
                PlayerPrefs.SetFloat("sound", 1.0f);
            }

            if (!PlayerPrefs.HasKey("soundOnOff"))
            {
                PlayerPrefs.SetInt("soundOnOff", 1);
            }

            if (!PlayerPrefs.HasKey("music"))
            {
                PlayerPrefs.SetFloat("music", 1.0f);
            }

            if (!PlayerPrefs.HasKey("musicOnOff"))
            {
                PlayerPrefs.SetInt("musicOnOff", 1);
            }

            if (!PlayerPrefs.HasKey("sense"))
            {
                PlayerPrefs.SetFloat("sense", senseValue);
            }

            if (!PlayerPrefs.HasKey("scores"))
            {
                PlayerPrefs.SetInt("scores", 0);
            }

            if (!PlayerPrefs.HasKey("levelCurrent"))
            {
                PlayerPrefs.SetInt("levelCurrent", 0);
            }

            // A star value of 0 means the level is open with no stars, and -1 means it is locked,
            // so on a fresh install level 1 is playable.
            if (!PlayerPrefs.HasKey("levelStars1"))
            {
                PlayerPrefs.SetInt("levelStars1", 0);
            }

            // A level with at least one star opens the next level by raising it from -1 to 0. For
            // example, stars 2, 1, -1 become 2, 1, 0. The last level has no next level, so it is
            // excluded.
            for (int i = 1; i <= levelMax; i++)
            {
                if (!PlayerPrefs.HasKey("levelStars" + i))
                {
                    PlayerPrefs.SetInt("levelStars" + i, -1);
                }
                else
                {
                    if (PlayerPrefs.GetInt("levelStars" + i) > 0 && i != PlayerPrefs.GetInt("levelMax"))
                    {
                        if (PlayerPrefs.GetInt("levelStars" + (i + 1)) == -1)
                        {
                            PlayerPrefs.SetInt("levelStars" + (i + 1), 0);
                        }
                    }
                }
            }
            
            // With one level no list is built; OnBtnStart loads that level directly instead.
            if (levelMax != 1)
            {
                levelButtons = new LevelButton[levelMax];
                // The template button in the scene serves as level 1. Levels 2 to levelMax are
                // copies placed under panelLevels, each stored at index level minus 1.
                levelButtons[0] = levelButton.GetComponent<LevelButton>();
                levelButtons[0].title.textKey = "LEVEL1";

                for (int i = 2; i <= levelMax; i++)
                {                    
                    GameObject newLevel = Instantiate(levelButton);
                    newLevel.transform.SetParent(panelLevels.transform);
                    newLevel.name = "btnLevel" + i;
                    newLevel.GetComponent<LevelButton>().levelNumber = i;
                    newLevel.GetComponent<LevelButton>().textLevelNumber.text = i.ToString();
                    newLevel.GetComponent<LevelButton>().title.textKey = "LEVEL" + i;
                    // SetParent keeps the world transform by default, which can change the copy's
                    // scale, so the local scale is reset to one.
                    newLevel.transform.localScale = Vector3.one;
                    levelButtons[i - 1] = newLevel.GetComponent<LevelButton>();
                    
                }
                LoadLevelButtons();
            }

            // When sound is off the slider shows 0, while the "sound" pref keeps the last volume
            // for when sound is switched back on.
            soundOn = PlayerPrefs.GetInt("soundOnOff") == 1;
            if (soundOn)
            {
                imageSoundButton.sprite = soundEnabled;
                soundSlider.value = PlayerPrefs.GetFloat("sound");
            }
            else
            {
                imageSoundButton.sprite = soundDisabled;
                soundSlider.value = 0.0f;
            }

            musicOn = PlayerPrefs.GetInt("musicOnOff") == 1;
            if (musicOn)
            {
                imageMusicButton.sprite = musicEnabled;
                musicSlider.value = PlayerPrefs.GetFloat("music");
            }
            else
            {
                imageMusicButton.sprite = musicDisabled;
                musicSlider.value = 0.0f;
            }

            // Example with senseMin 0.1 and senseMax 1: a stored 0.55 puts the slider at (0.55 -
            // 0.1) / 0.9 = 0.5.
            senseValue = Mathf.Clamp(PlayerPrefs.GetFloat("sense"), senseMin, senseMax);
            senseSlider.value = (senseValue - senseMin) / (senseMax - senseMin);

            // Up to 4 levels uses one constraint line raised by a tenth of the screen width, up to
            // 8 uses two, and more than 8 uses two with swiping enabled.
            if (levelMax <= 4)
            {
                panelLevel.transform.position += new Vector3(0, Screen.width / 10, 0);
                panelLevel.constraintCount = 1;
                panelLevel.childAlignment = TextAnchor.MiddleCenter;
                panelLevelSwipe.enabled = false;
            }
            else if(levelMax <= 8)
            {
                panelLevel.constraintCount = 2;
                panelLevel.childAlignment = TextAnchor.MiddleCenter;
                panelLevelSwipe.enabled = false;
            }
            else if (levelMax > 8)
            {
                panelLevel.constraintCount = 2;
                panelLevelSwipe.enabled = true;
                // levelMax / 2 is integer division. With 10 levels and a 1080 screen height: 1080
                // * 1.33 = 1436.4, minus 5 * 1080 / 4.5 = 1200, gives 236.4. Eleven levels give
                // the same result.
                panelLevelSwipe.leftBorderX = Screen.height * 1.33f - levelMax/2 * Screen.height / 4.5f;
            }


            //Control Type (Resume)
            SetControlType(PlayerPrefs.GetInt("controlType", 0));

        }

        /// <summary>
        /// Needs levelButtons filled for every level. Button i shows the stars of level i + 1, and
        /// a value of -1 draws it locked.
        /// </summary>
        public void LoadLevelButtons()
        {
            for (int i = 0; i < levelMax; i++)
            {
                levelButtons[i].SetStars(PlayerPrefs.GetInt("levelStars" + (i + 1)));
            }
        }

        /// <summary>
        /// Takes the current state from PlayerPrefs, not from soundOn.
        /// </summary>
        public void OnBtnSoundOnOff()
        {
            if (PlayerPrefs.GetInt("soundOnOff") == 0)
            {
                PlayerPrefs.SetInt("soundOnOff", 1);
                soundOn = true;
                imageSoundButton.sprite = soundEnabled;
                soundSlider.value = PlayerPrefs.GetFloat("sound");

            }
            else
            {
                PlayerPrefs.SetInt("soundOnOff", 0);
                // The volume is saved before the slider is zeroed. Otherwise a switch-off by
                // button at, say, 0.7 would lose 0.7, because SaveSoundValue ignores values below
                // 0.05.
                SaveSoundValue();
                soundOn = false;
                imageSoundButton.sprite = soundDisabled;
                soundSlider.value = 0.0f;
            }
        }

        /// <summary>
        /// Works the same way as OnBtnSoundOnOff, using the music keys and widgets.
        /// </summary>
        public void OnBtnMusicOnOff()
        {
            if (PlayerPrefs.GetInt("musicOnOff") == 0)
            {
                PlayerPrefs.SetInt("musicOnOff", 1);
                musicOn = true;
                imageMusicButton.sprite = musicEnabled;
                musicSlider.value = PlayerPrefs.GetFloat("music");
            }
            else
            {
                PlayerPrefs.SetInt("musicOnOff", 0);
                SaveMusicValue();
                musicOn = false;
                imageMusicButton.sprite = musicDisabled;
                musicSlider.value = 0.0f;
            }
        }
        
        /// <summary>
        /// Reloads money, gems and XP, then hides the loading canvas that Start may have shown.
        /// </summary>
        void OnCloudLoaded()
        {
            Debug.Log("OnCloudLoaded");
            LANRIDORVariables.Instance.LoadVariable("%MONEY%");
            LANRIDORVariables.Instance.LoadVariable("%GEMS%");
            LANRIDORVariables.Instance.LoadVariable("%XP%");
            canvasLoading.SetActive(false);
        }

        private void ShowPopupNoMoney()
        {
            popupNoMoney.SetActive(true);
        }


        void OnDisable()
        {
            Debug.Log("REMOVE LISTENERS");
            LanridorEventManager.RemoveEventListener(LanridorEvent.NO_MONEY, ShowPopupNoMoney);
            LanridorEventManager.RemoveEventListener(LanridorEvent.CLOUD_LOADED, OnCloudLoaded);       
        }

        /// <summary>
        /// Runs before Start, so the widgets and level buttons are set up before the event
        /// listeners are added.
        /// </summary>
        void Awake()
        {
            PlayerPrefsLoad();
        }

        void Start()
        {
            Debug.Log("ADD LISTENERS");
            LanridorEventManager.AddEventListener(LanridorEvent.NO_MONEY, ShowPopupNoMoney);
            LanridorEventManager.AddEventListener(LanridorEvent.CLOUD_LOADED, OnCloudLoaded);            

            // The loading canvas stays up until OnCloudLoaded hides it.
            if (!GBNHZinit.isLoaded)
            {
                canvasLoading.SetActive(true);
            }

        }

        public void SaveSoundValue()
        {
            // A value below 0.05 is not kept as the volume, as Update would switch it off again.
            if (soundSlider.value >= 0.05f)
                PlayerPrefs.SetFloat("sound", soundSlider.value);
        }

        public void SaveMusicValue()
        {
            if (musicSlider.value >= 0.05f)
                PlayerPrefs.SetFloat("music", musicSlider.value);
        }

        public void SaveSensitivityValue()
        {
            // Inverse of the mapping in PlayerPrefsLoad: a slider at 0.5 with range 0.1 to 1 gives
            // 0.1 + 0.5 * 0.9 = 0.55.
            senseValue = senseMin + (senseSlider.value * (senseMax - senseMin));
            PlayerPrefs.SetFloat("sense", senseValue);
        }

        /// <summary>
        /// n must be a valid index into controlTypeImage. All images are dimmed to 25% alpha, then
        /// the chosen one is shown fully opaque and the choice is saved.
        /// </summary>
        public void SetControlType(int n)
        {
            controlType = n;

            foreach(Image image in controlTypeImage)
            {
                image.color = new Color (1, 1, 1, 0.25f);
            }

            controlTypeImage[controlType].color = new Color(1, 1, 1, 1);
            PlayerPrefs.SetInt("controlType", controlType);
        }

        /// <summary>
        /// A slider dragged below 0.05 while its channel is on switches it off and keeps the stored
        /// volume. Dragged above 0.05 while off, it switches on, and the slider jumps to the stored
        /// volume. A value of exactly 0.05 triggers neither.
        /// </summary>
        void Update()
        {
            if (soundOn == true && soundSlider.value < 0.05f)
            {
                OnBtnSoundOnOff();
            }
            if (soundOn == false && soundSlider.value > 0.05f)
            {
                OnBtnSoundOnOff();
            }

            if (musicOn == true && musicSlider.value < 0.05f)
            {
                OnBtnMusicOnOff();
            }
            if (musicOn == false && musicSlider.value > 0.05f)
            {
                OnBtnMusicOnOff();
            }

            // Uses unscaled time, so the count continues while timeScale is 0.
            ftimer += Time.unscaledDeltaTime;

        }

        public void CHEAT_MONEY()
        {
            // Adds 3000 to the stored money value.
            LANRIDORVariables.Instance.SaveVariable("%MONEY%", LANRIDORVariables.Instance.GetInt("%MONEY%") + 3000);
        }
    }
}
