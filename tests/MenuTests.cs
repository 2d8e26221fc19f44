/*
 * Menu tests: each starts in the freshly loaded menu scene and clicks through it by object name,
 * then checks the texts shown, the stored preferences, the store and link log lines, and the
 * screen changes. Many begin with Later, so that a popup opened by a click is the only "Popup"
 * object that Shown and Text find. Scene changes are checked after 1.1 s of simulated time, and
 * the store and ads services are judged only by the lines they log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void Opening_shows_an_offer_the_prices_and_the_first_run_values()
    {
        // Exactly one of the two opening offers is shown, never both and never neither.
        Assert.True(Shown("Popup") ^ Shown("StarterPack"));
        Assert.Equal(new[] { "1", "1", "$5.99", "$9.99", "$7.99", "$3.99" },
            new[] { "RankNumber", "Mission", "KillerPackPrice", "UnlockAllPrice", "BankLootPrice", "RemoveAdsPrice" }.Select(Text));
        Assert.Equal(4.3f, One<UIManager>().sensitivitySlider.value);
        // First-run values: 300 dollars, 5 gold bars, player level 1 and a sensitivity of 4.3.
        Assert.Equal((300, 5, 1), (Pref("dollars"), Pref("goldBar"), Pref("playerLevel")));
    }

    [Fact]
    public void NoAds_asks_the_store_and_stores_nothing_unpaid()
    {
        Later();
        Click("NoAds");
        Assert.Equal("Confirmation", Text("Title"));
        // Yes logs that the purchase was not paid, closes the popup and writes no RemoveAds key;
        // No only closes it.
        Click("Yes");
        Assert.Contains("Store: remove_ads not paid", log);
        Assert.False(Shown("Popup") || PlayerPrefs.HasKey("RemoveAds"));
        Click("NoAds", "No");
        Assert.False(Shown("Popup"));
    }

    [Theory]
    [InlineData("PrivacyPolicy", "https://example.com/privacy-policy")]
    [InlineData("MoreGames", "https://example.com/more-games")]
    [InlineData("RateUs", "https://play.google.com/store/apps/details?id=com.studio.zombieshooter")]
    public void Link_popups_open_their_link_on_Yes(string button, string link)
    {
        Later();
        // The link opens on Yes; opening the popup again and declining (Later for rate-us, No
        // otherwise) must close it without a second open-link line, which Assert.Single checks
        // across the whole log.
        Click(button, "Yes");
        Assert.Contains("Open link: " + link, log);
        Click(button, button == "RateUs" ? "Later" : "No");
        Assert.False(Shown("Popup"));
        Assert.Single(log, "Open link: " + link);
    }

    [Fact]
    public void Setting_shows_the_panel_over_the_menu_and_back()
    {
        Click("Setting");
        // Settings fades the main menu to alpha 0 and the panel to 1; Back hides the panel again,
        // and a second click on BackFromSetting is expected to throw ArgumentException from
        // Program.Click.
        Assert.Equal((0f, 1f), (One<UIManager>().mainMenuParent.GetComponent<CanvasGroup>().alpha, One<UIManager>().settingsPanel.GetComponent<CanvasGroup>().alpha));
        Click("BackFromSetting");
        Assert.Equal(0f, One<UIManager>().settingsPanel.GetComponent<CanvasGroup>().alpha);
        Assert.Throws<System.ArgumentException>(() => Click("BackFromSetting"));
    }

    [Fact]
    public void Sound_turns_all_sound_off_and_on()
    {
        Later();
        Click("Sound");
        // Muting sets the sound_off sprite, volume 0 and the sound pref to 1.
        Assert.Equal(("sound_off", 0f, 1), (One<UIManager>().soundsImg.sprite.name, AudioListener.volume, Pref(GameConfiguration.gameSoundKey)));
        log.Clear();
        // With volume at 0, none of these three clicks logs a sound, so the click sound of Sound
        // must play before the volume comes back; the next Sound click logs it before muting, so
        // it plays before the mute too.
        Click("NoAds", "No", "Sound");
        Assert.DoesNotContain("Sound: button_click", log);
        Assert.Equal(("sound_on", 1f), (One<UIManager>().soundsImg.sprite.name, AudioListener.volume));
        Click("Sound");
        Assert.Contains("Sound: button_click", log);
    }

    [Fact]
    public void Sensitivity_is_stored_and_clamped()
    {
        Click("Setting");
        Program.Slide("Sensitivity", 2);
        Assert.Equal(2f, PlayerPrefs.GetFloat("Sensitivity"));
        // A slide to 9 is stored as 6, the slider's maximum, since the slider clamps its value
        // before storing.
        Program.Slide("Sensitivity", 9);
        Assert.Equal(6f, PlayerPrefs.GetFloat("Sensitivity"));
    }

    [Fact]
    public void DailyBonus_and_back_to_Main()
    {
        Later();
        Click("DailyBonus");
        // Back from the daily bonus screen shows Mission1 again and hides the Back button.
        Assert.Equal(UIScreenType.DailyBonus, One<UIManager>().GetActiveScreenType());
        Click("Back");
        Assert.True(Shown("Mission1") && !Shown("Back"));
    }

    [Fact]
    public void Exit_quits_on_Yes_and_stays_on_No()
    {
        Later();
        Click("Exit", "No");
        Assert.DoesNotContain("The game quits", log);
        Click("Exit", "Yes");
        Assert.Contains("The game quits", log);
    }

    [Fact]
    public void Arsenal_shows_weapons_then_the_top_panel_and_back()
    {
        Later();
        Click("Arsenal");
        Assert.True(Shown("Weapons") && !Shown("Items") && !Shown("TopPanel"));
        // TopPanel appears only after 0.25 s of simulated time, not on the click itself.
        Engine.Run(0.25f);
        Assert.True(Shown("TopPanel"));
        Click("Back");
        Assert.True(Shown("Main") && !Shown("TopPanel"));
    }

    [Fact]
    public void Play_loads_the_gameplay_scene_with_one_configuration_and_one_ads_manager()
    {
        Later();
        Click("Play");
        Assert.True(Shown("LoadingPanel"));
        Engine.Run(1.1f);
        // After the load the gameplay scene is up and the menu's UIRoot is gone, yet exactly one
        // configuration and one ads manager exist, neither lost nor doubled.
        Assert.True(Shown("WaveSystem") && !Shown("UIRoot"));
        Assert.Single(Engine.All<GameConfiguration>());
        Assert.Single(Engine.All<AdsManager>());
    }

    [Fact]
    public void ClaimStarterPack_without_a_video_shows_not_available()
    {
        Later();
        Click("ClaimStarterPack");
        Assert.Equal("Not Availvable", Text("Title"));
        Click("OK");
        // OK closes the popup and does not open the killer pack.
        Assert.False(Shown("Popup") || Shown("KillerPack"));
    }

    [Fact]
    public void Packs_unpaid_unlock_nothing()
    {
        var menu = One<UIMain>();
        menu.ShowKillerPack();
        // Packs is activated by hand so that GameObject.Find can reach the buy buttons inside it.
        menu.Packs.SetActive(true);
        int before = PlayerPrefs.values.Count;
        Click("BuyKillerPack", "BankLoot", "UnlockAll");
        Assert.Equal(new[] { "mega_pack", "bank_loot", "unlock_all" }.Select(id => "Store: " + id + " not paid"), log.Where(l => l.StartsWith("Store")));
        // The store logs "not paid" once per pack in click order, no preference is added and
        // dollars stay at 300.
        Assert.Equal((before, 300), (PlayerPrefs.values.Count, Pref("dollars")));
    }

    [Fact]
    public void CloseKillerPack_shows_the_sale_packs_half_the_time()
    {
        var menu = One<UIMain>();
        menu.ShowKillerPack();
        Click("CloseKillerPack");
        Assert.False(Shown("KillerPack"));
        // Packs is hidden before each of 40 calls; if each call showed it with chance one half,
        // all 40 results would agree with chance 2 in 2^40.
        var seen = Enumerable.Range(0, 40).Select(i => { menu.Packs.SetActive(false); menu.ShowSalePacks(); return menu.Packs.activeSelf; }).ToList();
        Assert.Contains(true, seen);
        Assert.Contains(false, seen);
    }

    [Fact]
    public void Missions_store_their_type_and_load_or_stay_locked()
    {
        Later();
        Click("LockedMission");
        Assert.Equal("Mission Locked", Text("Title"));
        // Ok closes the locked popup; Mission1 then stores LevelType 1 at once, and the gameplay
        // scene is there after 1.1 s; after reloading the menu, DailyMission stores 3.
        Click("Ok", "Mission1");
        Assert.Equal(1, Pref("LevelType"));
        Engine.Run(1.1f);
        Assert.True(Shown("WaveSystem"));
        Engine.Load(1);
        Later();
        Click("DailyMission");
        Engine.Run(1.1f);
        Assert.Equal(3, Pref("LevelType"));
        Assert.True(Shown("WaveSystem"));
    }

    [Fact]
    public void Locked_mission_opens_at_level_15()
    {
        Later();
        PlayerPrefs.SetInt("playerLevel", 14);
        // At level 14 the mission stays locked; at 15 the loading screen opens and LevelType 2 is
        // stored.
        Click("LockedMission", "Ok");
        Assert.False(Shown("LoadingScreen"));
        PlayerPrefs.SetInt("playerLevel", 15);
        Click("LockedMission");
        Assert.Equal((true, 2), (Shown("LoadingScreen"), Pref("LevelType")));
    }

    [Fact]
    public void AdsTestPanel_buttons_reach_AdsManager()
    {
        Click("ShowBanner", "ShowChartBoost_RewardedVideo", "PurchaseProduct", "GetLocalizedPrice");
        // The whole log is compared, so these four clicks must log exactly these five lines and no
        // click sound; the price query logs "0".
        Assert.Equal(new[] { "Ad: ShowBanner", "Ad: ShowChartBoost_RewardedVideo", "Store: remove_ads not paid", "Purchaed remove_ads", "0" }, log);
    }

    [Fact]
    public void Going_back_returns_through_screens_once_each()
    {
        var ui = One<UIManager>();
        // Arsenal visited twice is expected to return to DailyBonus after one GoBack; two more
        // reach Main, and the last GoBack, already at Main, stays there.
        ui.GoToScreen(UIScreenType.DailyBonus);
        ui.GoToScreen(UIScreenType.Arsenal);
        ui.GoToScreen(UIScreenType.Arsenal);
        ui.GoBack();
        Assert.Equal(UIScreenType.DailyBonus, ui.GetActiveScreenType());
        ui.GoBack();
        ui.GoBack();
        Assert.Equal(UIScreenType.Main, ui.GetActiveScreenType());
    }

    [Fact]
    public void A_UI_root_missing_a_screen_still_starts_on_the_visible_one()
    {
        var root = One<UIManager>().gameObject;
        One<UIManager>().GoToScreen(UIScreenType.Arsenal);
        // The child index is taken from the enum value; since Destroy in the stub acts at once,
        // the clone has no Settings screen and must still start on the visible Arsenal.
        Object.Destroy(root.transform.GetChild((int)UIScreenType.Settings).gameObject);
        var ui = Object.Instantiate(root).GetComponent<UIManager>();
        Assert.Equal(UIScreenType.Arsenal, ui.GetActiveScreenType());
    }

    [Fact]
    public void Configuration_defaults_are_written_once_and_a_second_one_is_destroyed()
    {
        // Dollars are set to 7 before reloading the menu, and the reload must not reset them to
        // the default 300.
        GameConfiguration.SetIntegerGameKeyValue("dollars", 7);
        var first = GameConfiguration.instance;
        Engine.Load(1);
        Assert.Equal(7, Pref("dollars"));
        Assert.Same(first, Assert.Single(Engine.All<GameConfiguration>()));
        // Adding -10 to 7 would give -3, but the stored value stops at 0.
        GameConfiguration.SetVariableIntegerGameKeyValue("dollars", -10);
        Assert.Equal(0, Pref("dollars"));
    }
}
