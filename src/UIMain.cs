/*
 * Drives the main menu: Awake wires each button to a handler, and Start shows one random opening
 * popup, either a rate prompt or the starter pack offer. The offers form a chain: a completed
 * rewarded video for the starter pack grants currency and swaps the starter panel for the killer
 * pack panel. Purchases go through AdsManager's OnItemPurchased event. Each purchase method
 * subscribes just before calling PurchaseProduct, and the handler unsubscribes once a result
 * arrives; that one handler grants the rewards for every product ID. Confirmation popups come from
 * UIManager and are closed through OnNo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIMain : MonoBehaviour
{
    /// <summary>
    /// Offer panels are toggled directly with SetActive. starter_pack and killerPack are shown in
    /// sequence, while Packs appears only on the coin toss in ShowSalePacks.
    /// </summary>
    public GameObject starter_pack;
    public GameObject Packs;
    public GameObject killerPack;
    public GameObject loadingPnl;
    [SerializeField] private Button btn_NoAds;
    [SerializeField] private Button btn_PrivacyPolicy;
    [SerializeField] private Button btn_MoreGames;
    [SerializeField] private Button btn_RateUs;
    [SerializeField] private Button btn_Setting;
    [SerializeField] private Button btn_DailyBonus;
    [SerializeField] private Button btn_Exit;
    [SerializeField] private Button btn_Arsenal;
    [SerializeField] private Button btn_Play;
    /// <summary>
    /// Both links are opened as-is by the Yes button of their popup, and they default to null, so
    /// they are expected to be filled in the Inspector.
    /// </summary>
    [SerializeField] private string link_PrivacyPolicy = null;
    [SerializeField] private string link_MoreGames = null;

    /// <summary>
    /// Listeners are added here rather than in Start, so every button responds before Start raises
    /// its popup.
    /// </summary>
    private void Awake()
    {
        Cursor.lockState = CursorLockMode.None;
        btn_NoAds.onClick.AddListener(OnNoAds);
        btn_PrivacyPolicy.onClick.AddListener(OnPrivacyPolicy);
        btn_MoreGames.onClick.AddListener(OnMoreGame);
        btn_RateUs.onClick.AddListener(OnRateUs);
        // Settings bypasses OnSetting and goes straight to UIManager's own handler, so no
        // AdsManager hook or click sound from this class runs for it.
        btn_Setting.onClick.AddListener(UIManager.Instance.settingsOnClick);
        btn_DailyBonus.onClick.AddListener(OnDailyBonus);
        btn_Exit.onClick.AddListener(OnExit);
        btn_Arsenal.onClick.AddListener(OnArsenal);
        btn_Play.onClick.AddListener(OnPlay);
    }

    private void Start()
    {
        PopUps();
    }

    public void PopUps()
    {
        // Random.Range with int arguments excludes the upper bound, so rnd is 0 or 1 with even
        // odds: 1 shows the rate prompt and 0 shows the starter pack.
        int rnd = UnityEngine.Random.Range(0, 2);
        if(rnd == 1)
        {
            StartRateUs();
        }
        else
        {
            ShowStarterPack();
        }
    }

    /// <summary>
    /// Same prompt as OnRateUs, except that Later also opens the starter pack, so a player who
    /// declines still sees the offer. Yes opens the store page built from this app's identifier and
    /// skips the offer.
    /// </summary>
    public void StartRateUs()
    {
        UIManager.Instance.ShowPopup(PopupInEffects.Right, UIPopupType.TwoButtonPopup, "Feed Back", "Your feedback is valuable to us. Would you like to rate this game?", new KeyValuePair<string, System.Action>("Yes", delegate
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
            OnNo();
        }), new KeyValuePair<string, Action>("Later", delegate { ShowStarterPack(); OnNo(); }));
    }

    /// <summary>
    /// Next step after the starter reward: the starter panel is replaced by the killer pack offer.
    /// </summary>
    public void ShowKillerPack()
    {
        starter_pack.SetActive(false);
        killerPack.SetActive(true);
    }

    public void ShowStarterPack()
    {
        starter_pack.SetActive(true);
    }

    /// <summary>
    /// Hides the killer pack and shows the Packs panel only when the 0-or-1 roll gives 1; on 0 no
    /// new panel appears.
    /// </summary>
    public void ShowSalePacks()
    {
        killerPack.SetActive(false);
        int rnd = UnityEngine.Random.Range(0, 2);
        if (rnd == 1)
        {
            Packs.SetActive(true);
        }
    }

    /// <summary>
    /// Does nothing when no AdsManager instance exists. Otherwise it plays a rewarded video tagged
    /// StarterPack, or shows a popup saying no ad is available.
    /// </summary>
    public void OnclickStarterPack()
    {
        if (AdsManager.Instance)
        {
            if (AdsManager.Instance.HasRewardedVideo())
            {
                // Removed first, so a second tap before the callback still leaves one subscription.
                AdsManager.Instance.OnRewardedVideoCallBack -= Instance_OnRewardedVideoCallBack;
                AdsManager.Instance.OnRewardedVideoCallBack += Instance_OnRewardedVideoCallBack;
                AdsManager.Instance.ShowRewardedVideo("StarterPack");
            }
            else
            {
                UIManager.Instance.ShowPopup(PopupInEffects.Right, UIPopupType.OneButtonPopup, "Not Availvable", "Sorry, AD is not available at the moment, please try later.", new KeyValuePair<string, Action>("OK", delegate
                {
                    OnNo();
                }));
            }
        }
    }

    /// <summary>
    /// Rewards only a completed video tagged StarterPack; for example, 1200 cash and 3 gold become
    /// 6200 and 28. The handler unsubscribes itself whatever the result, so each video grants at
    /// most once.
    /// </summary>
    private void Instance_OnRewardedVideoCallBack(RewardVideoResults _result, string _rewardType, int rewardAmount)
    {
        if (_result.Equals(RewardVideoResults.Completed))
        {
            if (_rewardType.Equals("StarterPack"))
            {
                GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameCashKey, GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameCashKey) + 5000);
                GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameGoldKey, GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameGoldKey) + 25);
                ShowKillerPack();
            }
        }
        AdsManager.Instance.OnRewardedVideoCallBack -= Instance_OnRewardedVideoCallBack;
    }

    public void PurchaseKillerPack()
    {
        if (AdsManager.Instance)
        {
            // The subscription comes before PurchaseProduct so that the result event reaches
            // Instance_OnItemPurchased.
            AdsManager.Instance.OnItemPurchased += Instance_OnItemPurchased;
            AdsManager.Instance.PurchaseProduct("mega_pack");
        }
    }

    /// <summary>
    /// Shared result handler for all four product IDs. A failed purchase grants nothing but still
    /// unsubscribes, so each purchase call must subscribe again, as every caller here does.
    /// </summary>
    private void Instance_OnItemPurchased(bool result, string _productID)
    {
        if (result)
        {
            if (_productID == "mega_pack")
            {
                // mega_pack sets four weapon keys to 1 and closes its own panel; unlock_all below
                // sets the same four plus nine more.
                GameConfiguration.SetIntegerGameKeyValue("sniper", 1);
                GameConfiguration.SetIntegerGameKeyValue("chainsaw", 1);
                GameConfiguration.SetIntegerGameKeyValue("SCrifle", 1);
                GameConfiguration.SetIntegerGameKeyValue("shotgun2", 1);
                killerPack.SetActive(false);
            }
            else if (_productID == "bank_loot")
            {
                // bank_loot grants the same 5000 cash and 25 gold as the starter pack reward.
                GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameCashKey, GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameCashKey) + 5000);
                GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameGoldKey, GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameGoldKey) + 25);
            }
            else if (_productID == "unlock_all")
            {
                GameConfiguration.SetIntegerGameKeyValue("sniper", 1);
                GameConfiguration.SetIntegerGameKeyValue("chainsaw", 1);
                GameConfiguration.SetIntegerGameKeyValue("SCrifle", 1);
                GameConfiguration.SetIntegerGameKeyValue("shotgun2", 1);
                GameConfiguration.SetIntegerGameKeyValue("revolver", 1);
                GameConfiguration.SetIntegerGameKeyValue("HMG", 1);
                GameConfiguration.SetIntegerGameKeyValue("thumper", 1);
                GameConfiguration.SetIntegerGameKeyValue("smg3", 1);
                GameConfiguration.SetIntegerGameKeyValue("slugger", 1);
                GameConfiguration.SetIntegerGameKeyValue("CQ16", 1);
                GameConfiguration.SetIntegerGameKeyValue("carbine", 1);
                GameConfiguration.SetIntegerGameKeyValue("shotgun", 1);
                GameConfiguration.SetIntegerGameKeyValue("AMRifle", 1);
            }
            else if (_productID == "remove_ads")
            {
                // Stored in PlayerPrefs as the string "true" rather than through
                // GameConfiguration, so any check must read that key and value.
                PlayerPrefs.SetString("RemoveAds", "true"); 
            }
        }
        AdsManager.Instance.OnItemPurchased -= Instance_OnItemPurchased;
    }

    public void PurchaseBankLoot()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnItemPurchased += Instance_OnItemPurchased;
            AdsManager.Instance.PurchaseProduct("bank_loot");
        }
    }

    public void unlockAllGuns() 
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnItemPurchased += Instance_OnItemPurchased;
            AdsManager.Instance.PurchaseProduct("unlock_all");
        }
    }

    /// <summary>
    /// Common close action for popup buttons: it plays the click sound, then dismisses the current
    /// popup.
    /// </summary>
    private void OnNo()
    {
        GameConfiguration.PlayButtonSound();
        UIManager.Instance.DismissPopup();
    }

    public void OnNoAds()
    {
        GameConfiguration.PlayButtonSound();

        // The purchase starts from the Yes callback, and the popup is dismissed right after the
        // request, before any purchase result arrives.
        UIManager.Instance.ShowPopup(PopupInEffects.Top, UIPopupType.TwoButtonPopup,
            "Confirmation", "Do you want to remove Ads?",
            new KeyValuePair<string, System.Action>("Yes", delegate 
            {
                if (AdsManager.Instance)
                {
                    AdsManager.Instance.OnItemPurchased += Instance_OnItemPurchased;
                    AdsManager.Instance.PurchaseProduct("remove_ads");
                }
                OnNo();
            }), new KeyValuePair<string, Action>("No", OnNo));
        Debug.Log("rem das");
    }

    /// <summary>
    /// AdsManager.OnLoading is notified before the popup appears, even if the player then answers
    /// No.
    /// </summary>
    private void OnPrivacyPolicy()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnLoading();
        }
        GameConfiguration.PlayButtonSound();

        UIManager.Instance.ShowPopup(PopupInEffects.Top, UIPopupType.TwoButtonPopup,
            "Confirmation", "Do you want to review our privacy policy?",
             new KeyValuePair<string, System.Action>("Yes", delegate
             {
                 Application.OpenURL(link_PrivacyPolicy);
                 OnNo();
             }), new KeyValuePair<string, Action>("No", OnNo));
    }

    private void OnMoreGame()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnMoreGames();
        }
        GameConfiguration.PlayButtonSound();

        UIManager.Instance.ShowPopup(PopupInEffects.Bottom, UIPopupType.TwoButtonPopup,
            "Confirmation", "Do you want to play more games from our store?", new KeyValuePair<string, System.Action>("Yes", delegate
            {
                Application.OpenURL(link_MoreGames);
                OnNo();
            }), new KeyValuePair<string, Action>("No", OnNo));
    }

    public void OnRateUs()
    {
        GameConfiguration.PlayButtonSound();
        UIManager.Instance.ShowPopup(PopupInEffects.Right, UIPopupType.TwoButtonPopup, "Feed Back", "Your feedback is valuable to us. Would you like to rate this game?", new KeyValuePair<string, System.Action>("Yes", delegate
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
            OnNo();
        }), new KeyValuePair<string, Action>("Later", OnNo));
    }

    private void OnSetting()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnSettingsScreen();
        }
        GameConfiguration.PlayButtonSound();
        UIManager.Instance.GoToScreen(UIScreenType.Settings);
    }

    private void OnDailyBonus()
    {
        GameConfiguration.PlayButtonSound();
        UIManager.Instance.GoToScreen(UIScreenType.DailyBonus);
    }

    private void OnExit()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnExitScreen();
        }
        GameConfiguration.PlayButtonSound();

        // Yes quits without dismissing the popup, while No only closes it.
        UIManager.Instance.ShowPopup(PopupInEffects.Left, UIPopupType.TwoButtonPopup,
             "Confirmation", "Do you want to exit from game?", new KeyValuePair<string, System.Action>("Yes", delegate 
             {
                 GameConfiguration.PlayButtonSound();
                 Application.Quit();
             }), new KeyValuePair<string, Action>("No", OnNo));
    }

    private void OnArsenal()
    {
        GameConfiguration.PlayButtonSound();
        // Tapping Arsenal while already on that screen only plays the sound. Otherwise the store
        // is reset to category 0 before the switch, so it opens at its first category.
        if (!UIManager.Instance.GetActiveScreenType().Equals(UIScreenType.Arsenal))
        {
            FindObjectOfType<UIStore>().GotoCategory(0);
            UIManager.Instance.GoToScreen(UIScreenType.Arsenal);
        }
    }

    /// <summary>
    /// Only notifies AdsManager, shows the loading panel and plays the sound; nothing in this
    /// method changes the scene.
    /// </summary>
    private void OnPlay()
    {
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnLoading();
        }
        loadingPnl.SetActive(true);
        GameConfiguration.PlayButtonSound();
    }
}
