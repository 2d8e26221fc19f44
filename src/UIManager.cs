/*
 * Runs the main menu UI. At wake it maps each UIScreen child to its screenID and keeps the first
 * popup child. GoToScreen, ShowScreen and GoBack share activeScreen and a stack of screen types to
 * move between screens. Start loads saved rank, level and sensitivity into widgets and fills store
 * price labels from AdsManager, using fixed strings when a price comes back as "0". Menu buttons
 * call the remaining public methods to start levels, toggle sound, swap the settings panel in and
 * dim the backdrop behind popups.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using UnityEngine.UI;

public class UIManager : Singleton<UIManager>
{


    /// <summary>
    /// killerPrice and killerPriceMenu both show the mega_pack price.
    /// </summary>
    public Text removeAdsPrice, killerPriceMenu, banklootPrice, unlockall, killerPrice;

    public Slider rankSlider;
    public Text rank_num_txt;
    public Text missionNum;
    public GameObject loadingScrn;
    public Image soundsImg;
    public Sprite soundOn;
    public Sprite soundOff;
    public GameObject settingsPanel;
    public Slider sensitivitySlider;
    public GameObject mainMenuParent;

    /// <summary>
    /// Holds a key for every UIScreenType, with null where no child registered that type, so
    /// indexing by any enum value finds a key.
    /// </summary>
    Dictionary<UIScreenType, UIScreen> screenRefs;
    UIPopup popup;
    UIScreen activeScreen;
    Stack<UIScreenType> historyStack;
    FadeInOut fade;
    [SerializeField] GameObject pnl_Top;
    [SerializeField] GameObject pnl_UserProfile;
    /// <summary>
    /// Value that Delay applies to pnl_Top once its 0.25 second Invoke fires.
    /// </summary>
    bool pnlStatus;
  
    public override void Awake()
    {
        // Invoke in ShowScreen runs on scaled time, so a timeScale of 0 would keep Delay from
        // firing.
        Time.timeScale = 1.0F;
        Init();
       
    }
   
   
    void Start()
    {
        

        // The stored rank number is shown plus one, so a saved 0 displays as "1".
        rank_num_txt.text = (GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameRankNumKey) + 1).ToString();
        rankSlider.value = GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameRankValueKey);
        missionNum.text = (GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gamePlayerLevelKey)).ToString();

       
        // A saved sensitivity of 0 is replaced by the 4.3 default before the slider reads it.
        if (PlayerPrefs.GetFloat("Sensitivity", 4.3f) == 0)
        {
            PlayerPrefs.SetFloat("Sensitivity", 4.3f);
        }
        print("sens0= " + PlayerPrefs.GetFloat("Sensitivity", 4.3f));
        // The range is set before the value; with the slider's default 0 to 1 range, 4.3 would be
        // clamped to 1.
        sensitivitySlider.maxValue = 6;
        sensitivitySlider.minValue = 0.5f;
        float sensitivity = PlayerPrefs.GetFloat("Sensitivity", 4.3f);
        sensitivitySlider.value = sensitivity;
        print("sens= " + PlayerPrefs.GetFloat("Sensitivity", 4.3f));




        if (AdsManager.Instance)
        {
            // When a product price comes back as "0", the label gets a fixed price string instead.
            string megaPackPrice = AdsManager.Instance.GetLocalizedPrice("mega_pack");
            if (megaPackPrice == "0") { killerPrice.text = "$5.99"; killerPriceMenu.text = "$5.99"; }
            else { killerPrice.text = megaPackPrice; killerPriceMenu.text = megaPackPrice;}


            if (AdsManager.Instance.GetLocalizedPrice("unlock_all") == "0")
            {
                unlockall.text = "$9.99";
            }
            else unlockall.text = AdsManager.Instance.GetLocalizedPrice("unlock_all");

            if (AdsManager.Instance.GetLocalizedPrice("bank_loot") == "0")
            {
                banklootPrice.text = "$7.99";
            }
            else banklootPrice.text = AdsManager.Instance.GetLocalizedPrice("bank_loot");

            if (AdsManager.Instance.GetLocalizedPrice("remove_ads") == "0")
            {
                removeAdsPrice.text = "$3.99";
            }
            else removeAdsPrice.text = AdsManager.Instance.GetLocalizedPrice("remove_ads");







        }
    }
    /// <summary>
    /// Initializing screens
    /// </summary>
    void Init()
    {
        // Runs from Awake, so the lookup table and history exist before this object's Start.
        historyStack = new Stack<UIScreenType>();
        screenRefs = new Dictionary<UIScreenType, UIScreen>();
        foreach (UIScreenType type in System.Enum.GetValues(typeof(UIScreenType)))
        {
            screenRefs.Add(type, null);
        }

        // With one child or none, the rest is skipped: no screens are registered, and
        // activeScreen, popup and fade stay null, and the sound icon is not set.
        if(transform.childCount <= 1)
        {
            return;
        }

        foreach (Transform child in this.transform)
        {
            if (child.GetComponent<UIScreen>() != null)
            {
                // If two children share a screenID, the later child overwrites the earlier one.
                screenRefs[child.GetComponent<UIScreen>().screenID] = child.GetComponent<UIScreen>();
            }
            else if(popup == null && child.GetComponent<UIPopup>() != null)
            {
                popup = child.GetComponent<UIPopup>();
            }
        }

        // Unfilled entries (screens missing from the UI root) are still null and are skipped. When
        // no child is visible, activeScreen stays null, and the first GoToScreen shows the target
        // without hiding or recording history.
        activeScreen = screenRefs.Where(n => n.Value != null && n.Value.isVisible).Select(n => n.Value).FirstOrDefault();
        fade = FindObjectOfType<FadeInOut>();
        setUpSound();
    }
    #region Public API methods

    public void GoToScreen(UIScreenType type)
    {
        // With an empty history the current screen is always pushed, even when it is the target.
        // Later pushes skip a target equal to the current screen.
        if(activeScreen != null)
        {
            //Adding screen to history only if its next screen and not a repetitive one
            if (historyStack.Count != 0)
            {
                if (!activeScreen.screenID.Equals(type))
                {
                    historyStack.Push(activeScreen.screenID);
                }
            }
            else
            {
                historyStack.Push(activeScreen.screenID);
            }
            //Hiding the curruent screen and callback with next screen type
            activeScreen.Hide(() =>
            {
                ShowScreen(type);
                
            });
        }
        else
        {
            ShowScreen(type);
        }
    }
    void Delay ()
    {
        pnl_Top.SetActive(pnlStatus);
    }

    /// <summary>
    /// Going back pops one entry per call. ShowScreen never pushes, so going back adds nothing to
    /// the history. With an empty stack only the button sound plays.
    /// </summary>
    public void GoBack()
    {
        GameConfiguration.PlayButtonSound();
       

        if (historyStack.Count != 0)
        {
            //Hiding the curruent screen and callback with next screen type
            activeScreen.Hide(() =>
            {
                ShowScreen(historyStack.Pop());
                
            });
        }
    }

    public void ShowScreen(UIScreenType type)
    {
        
        if (screenRefs[type] != null)
        {
            screenRefs[type].Show(null);
            activeScreen = screenRefs[type];
            
        }
        else
        {
            Debug.Log(type.ToString() + " screen is missing from the UI Root");
        }
        // Store and Arsenal bring pnl_Top back after 0.25 seconds when it is hidden. If it is
        // already visible, no Invoke is scheduled.
        if (type.Equals(UIScreenType.Store)||type.Equals(UIScreenType.Arsenal) )
        {
            if (pnl_Top.activeInHierarchy == false)
            {
                pnlStatus = true;
                Invoke("Delay", 0.25F);
            }
        }
         else
        {
            // Cleared even while the panel is still hidden, so a Delay pending from Store or
            // Arsenal keeps it hidden.
            pnlStatus = false;
            if (pnl_Top.activeInHierarchy)
            {
                pnl_Top.SetActive(pnlStatus);
            }
           
        }

        // If the requested screen was missing, activeScreen still holds the previous screen, so
        // this check uses that screen.
        if(GetActiveScreenType().Equals(UIScreenType.UserProfile))
        {
            pnl_UserProfile.SetActive(false);
        }
        else
        {
            pnl_UserProfile.SetActive(true);
        }
    }

    /// <summary>
    /// Clearing activeScreen means the next GoToScreen shows its target directly and records no
    /// history.
    /// </summary>
    public void HideScreen(UIScreenType type)
    {
        if (screenRefs[type] != null)
        {
            screenRefs[type].Hide(null);
            activeScreen = null;
        }
    }

    /// <summary>
    /// Both overloads fade the backdrop to full alpha over 0.15 seconds before showing the popup.
    /// DismissPopup fades it back to 0.
    /// </summary>
    public void ShowPopup(UIPopupType type, string title, string description, params KeyValuePair<string, Action>[] buttonparams)
    {
        fade.SetAlpha(1, .15f);
        popup.Show(type, title, description, buttonparams);
    }

    public void ShowPopup(PopupInEffects effect,UIPopupType type, string title, string description, params KeyValuePair<string, Action>[] buttonparams)
    {
        fade.SetAlpha(1, .15f);
        popup.Show(effect,type, title, description, buttonparams);
    }

    public void DismissPopup()
    {
        fade.SetAlpha(0, .15f);
        popup.Dismiss();
    }

    public UIScreenType GetActiveScreenType()
    {
        // Needs a non-null activeScreen, which HideScreen or an empty startup can leave unset.
        return activeScreen.screenID;
    }
    public void PlayLevel1()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnLoading();
        }

        if (GameConfiguration.instance)
        {
            GameConfiguration.PlayButtonSound();
        }

        loadingScrn.SetActive(true);
        loadingScrn.GetComponent<UILoading>().Init(2);
        // Level type 1 is stored after the loading screen is started. PlayLockedLevel stores 2 and
        // PlayDailyLevel stores 3.
        GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameLevelTypeKey, 1);
    }
    public void PlayLockedLevel()
    {
        GameConfiguration.PlayButtonSound();
        // Type 2 is only stored when the configuration instance exists.
        if (GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gamePlayerLevelKey) >= 15)
        {
            if (AdsManager.Instance)
            {
                AdsManager.Instance.OnLoading();
            }
            if (GameConfiguration.instance)
                GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameLevelTypeKey, 2);

            loadingScrn.SetActive(true);
            loadingScrn.GetComponent<UILoading>().Init(2);
        }
        else
        {
            ShowPopup(UIPopupType.OneButtonPopup, "Mission Locked", "This mission will be unlocked after completing 15 levels.                                                      Hint: Play other missions on map",
                new KeyValuePair<string, Action>("Ok", DismissPopup)
                );
        }
    }

    public void PlayDailyLevel()
    {
        // Here the button sound and level type 3 both depend on the configuration instance. The
        // loading screen is activated either way, without calling UILoading.Init.
        if (GameConfiguration.instance)
        {
            GameConfiguration.PlayButtonSound();
            GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameLevelTypeKey, 3);
        }
        loadingScrn.SetActive(true);
    }
    public void soundsBtnOnClick()
    {
        // A stored 0 means sound is on. Pressing then plays the click before storing 1, which
        // mutes. Pressing while muted stores 0 with no click.
        if (PlayerPrefs.GetInt(GameConfiguration.gameSoundKey, 0) == 0)
        {
            GameConfiguration.PlayButtonSound();
            PlayerPrefs.SetInt(GameConfiguration.gameSoundKey, 1);

            

        }
        else
        {
            PlayerPrefs.SetInt(GameConfiguration.gameSoundKey, 0);
        }
        Debug.Log("sound Called");
        setUpSound();
    }

    void setUpSound ()
    {
        // Applies the stored flag to the icon and the global AudioListener volume. Both Init and
        // the sound button call it.
        if (PlayerPrefs.GetInt(GameConfiguration.gameSoundKey, 0) == 0)
        {
            soundsImg.sprite = soundOn;
            AudioListener.volume = 1;
        }
        else
        {
            soundsImg.sprite = soundOff;
            AudioListener.volume = 0;
        }
    }

    public void AdCallAinwain()
    {
    }

    /// <summary>
    /// The panels are swapped through CanvasGroup alpha and raycast blocking, so both stay active
    /// and keep their state. backFromSetting reverses the swap.
    /// </summary>
    public void settingsOnClick()
    {
        GameConfiguration.PlayButtonSound();
        mainMenuParent.GetComponent<CanvasGroup>().alpha = 0;
        mainMenuParent.GetComponent<CanvasGroup>().blocksRaycasts = false;
        settingsPanel.GetComponent<CanvasGroup>().alpha = 1;
        settingsPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;

    }



    public void backFromSetting()
    {
        GameConfiguration.PlayButtonSound();
        settingsPanel.GetComponent<CanvasGroup>().alpha = 0;
        settingsPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;



        mainMenuParent.GetComponent<CanvasGroup>().alpha = 1;
        mainMenuParent.GetComponent<CanvasGroup>().blocksRaycasts = true;


    }
    /// <summary>
    /// The slider's 0.5 minimum keeps the value saved here from being 0.
    /// </summary>
    public void OnSensitivityValueChanged()
    {
        PlayerPrefs.SetFloat("Sensitivity", sensitivitySlider.value);
        print (PlayerPrefs.GetFloat("Sensitivity"));
    }
    
    #endregion
}
