// The host's part: builds the game's two scenes out of its own classes, fields set and buttons wired
// as a scene file and the editor would, and registers them as build index 1 (menu) and 2 (gameplay).
// Art is a blank placeholder: sprites and clips with a name only.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.Frame once a load of its index is pending, while waking is held
/// back, so every field and listener set here is in place before any component wakes.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Index 1 is what Program loads at start; UILoading loads 2 unless told otherwise.
        Engine.scenes[1] = Menu;
        Engine.scenes[2] = Gameplay;
    }

    /// <summary>
    /// The parent is attached before the active flag is set. With active false, the object and
    /// everything under it stay unshown and are not woken.
    /// </summary>
    static GameObject Make(string name, Transform parent, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null)
            g.transform.parent = parent;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Each component gets a new object of its own, named so Program's commands can find it.
    /// </summary>
    static T Add<T>(string name, Transform parent, bool active = true) where T : Component => Make(name, parent, active).AddComponent<T>();

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Button Click(string name, Transform parent, Action onClick, string label = null)
    {
        var button = Add<Button>(name, parent);
        // With no action, the button does nothing until other code wires it, as UIPopup.Show does
        // for the popup's three buttons.
        if (onClick != null)
            button.onClick.AddListener(onClick);
        // The child named Label lets Program.Click also find the button by its text. An empty
        // label still adds the child, for code that fills it later.
        if (label != null)
            Label("Label", button.transform, label);
        return button;
    }

    // A private [SerializeField] field, set as the scene sets it.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// A bare asset carrying only its name, which Look prints for sprites.
    /// </summary>
    static T Asset<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    static void Menu()
    {
        var config = Add<GameConfiguration>("GameConfiguration", null);
        Add<AudioSource>("ButtonClick", config.transform).clip = Asset<AudioClip>("button_click");
        Add<AdsManager>("AdsManager", null);
        Add<GameStoreManager>("GameStoreManager", null);

        var ui = Add<UIManager>("UIRoot", null);
        var screens = new Dictionary<UIScreenType, Transform>();
        // One UIScreen per enum value, named after it (e.g. "Arsenal"); only Main starts active.
        foreach (UIScreenType type in Enum.GetValues(typeof(UIScreenType)))
        {
            var screen = Add<UIScreen>(type.ToString(), ui.transform, type == UIScreenType.Main);
            screen.screenID = type;
            screens[type] = screen.transform;
        }
        var popup = Add<UIPopup>("Popup", ui.transform, false);
        popup.txt_Title = Label("Title", popup.transform);
        popup.txt_Description = Label("Description", popup.transform);
        // Three buttons with empty labels are enough for ThreeButtonPopup, and each has the child
        // Text that Show writes its key into.
        popup.buttons = new[] { Click("Button1", popup.transform, null, ""), Click("Button2", popup.transform, null, ""), Click("Button3", popup.transform, null, "") };

        var main = screens[UIScreenType.Main];
        ui.mainMenuParent = main.gameObject;
        // With a CanvasGroup here, an alpha of 0 hides the whole main screen from Program's
        // commands while it stays active.
        main.gameObject.AddComponent<CanvasGroup>();
        ui.rankSlider = Add<Slider>("Rank", main);
        ui.rank_num_txt = Label("RankNumber", main);
        ui.missionNum = Label("Mission", main);
        // One label serves both price fields.
        ui.killerPrice = ui.killerPriceMenu = Label("KillerPackPrice", main);
        ui.unlockall = Label("UnlockAllPrice", main);
        ui.banklootPrice = Label("BankLootPrice", main);
        ui.removeAdsPrice = Label("RemoveAdsPrice", main);
        ui.soundsImg = Click("Sound", main, ui.soundsBtnOnClick).gameObject.AddComponent<Image>();
        ui.soundOn = Asset<Sprite>("sound_on");
        ui.soundOff = Asset<Sprite>("sound_off");
        // The panel is hidden by alpha 0 rather than by deactivation, so it is active and wakes
        // with the scene yet is not shown to Find or Look. blocksRaycasts off keeps it from taking
        // pointer input.
        var settings = Add<CanvasGroup>("SettingsPanel", null);
        settings.alpha = 0;
        settings.blocksRaycasts = false;
        ui.settingsPanel = settings.gameObject;
        ui.sensitivitySlider = Add<Slider>("Sensitivity", settings.transform);
        // The range is 0.5 to 6, starting at 4.3.
        ui.sensitivitySlider.maxValue = 6;
        ui.sensitivitySlider.minValue = 0.5f;
        ui.sensitivitySlider.value = 4.3f;
        // The handler takes no argument, so the new value is dropped here.
        ui.sensitivitySlider.onValueChanged.AddListener(value => ui.OnSensitivityValueChanged());
        Click("BackFromSetting", settings.transform, ui.backFromSetting);
        ui.loadingScrn = Add<UILoading>("LoadingScreen", null, false).gameObject;
        // Set throws a NullReferenceException if the private field name is misspelled, since
        // GetField then returns null.
        Set(ui, "pnl_Top", Make("TopPanel", null, false));
        Set(ui, "pnl_UserProfile", Make("UserProfilePanel", null));
        // GetComponent reads the CanvasGroup that FadeInOut requires; alpha 0 starts it
        // transparent.
        Add<FadeInOut>("Fade", null).GetComponent<CanvasGroup>().alpha = 0;

        var menu = Add<UIMain>("UIMain", null);
        // Nine buttons under the main screen fill UIMain's private btn_ fields, e.g. btn_Play, and
        // get no listener here.
        foreach (var name in new[] { "NoAds", "PrivacyPolicy", "MoreGames", "RateUs", "Setting", "DailyBonus", "Exit", "Arsenal", "Play" })
            Set(menu, "btn_" + name, Click(name, main, null));
        Set(menu, "link_PrivacyPolicy", "https://example.com/privacy-policy");
        Set(menu, "link_MoreGames", "https://example.com/more-games");
        // The pack panels start inactive under UIMain; their buttons call its handlers once a
        // panel is shown.
        menu.starter_pack = Make("StarterPack", menu.transform, false);
        Click("ClaimStarterPack", menu.starter_pack.transform, menu.OnclickStarterPack);
        menu.killerPack = Make("KillerPack", menu.transform, false);
        Click("BuyKillerPack", menu.killerPack.transform, menu.PurchaseKillerPack);
        Click("CloseKillerPack", menu.killerPack.transform, menu.ShowSalePacks);
        menu.Packs = Make("Packs", menu.transform, false);
        Click("BankLoot", menu.Packs.transform, menu.PurchaseBankLoot);
        Click("UnlockAll", menu.Packs.transform, menu.unlockAllGuns);
        menu.loadingPnl = Add<UILoading>("LoadingPanel", menu.transform, false).gameObject;

        Click("Mission1", main, ui.PlayLevel1);
        Click("LockedMission", main, ui.PlayLockedLevel);
        Click("DailyMission", main, ui.PlayDailyLevel);
        // Two buttons share the name Back. Program.Click takes the first one shown, so which it
        // presses follows which screen is visible.
        Click("Back", screens[UIScreenType.DailyBonus], ui.GoBack);
        var arsenal = screens[UIScreenType.Arsenal];
        Click("Back", arsenal, ui.GoBack);

        var store = Add<UIStore>("UIStore", null);
        // Tab indexes follow the categories array set below: 0 is weapons, 1 is items.
        Click("WeaponsTab", arsenal, () => store.GotoCategory(0));
        Click("ItemsTab", arsenal, () => store.GotoCategory(1));
        var weapons = Add<WeaponStoreManager>("Weapons", arsenal);
        var items = Make("Items", arsenal, false);
        store.categories = new[] { weapons.gameObject, items };
        weapons.spr_Cash = Asset<Sprite>("cash");
        weapons.spr_Gold = Asset<Sprite>("gold");
        weapons.txt_WeaponName = Label("WeaponName", weapons.transform);
        weapons.txt_Damage = Label("Damage", weapons.transform);
        weapons.txt_Clip = Label("ClipSize", weapons.transform);
        weapons.txt_Range = Label("Range", weapons.transform);
        // Category maxima are the denominators WeaponStoreManager shows, e.g. revolver damage
        // 20/50.
        weapons.weaponCategories = new[]
        {
            new WeaponCategory { weaponCategory = "Pistols", max_WeaponDamage = 50, max_WeaponClip = 20, max_WeaponRange = 60,
                weapons = new[] { Weapon("revolver", 0, 20, 6, 30, null, 0), Weapon("shotgun", 1, 45, 8, 20, PurchaseType.Cash, 250) } },
            new WeaponCategory { weaponCategory = "Rifles", max_WeaponDamage = 100, max_WeaponClip = 100, max_WeaponRange = 300,
                weapons = new[] { Weapon("sniper", 2, 90, 5, 300, PurchaseType.Gold, 3), Weapon("HMG", 3, 60, 100, 150, PurchaseType.IAP, 0) } },
        };
        // Items must follow the weapons in category order, since InitItems hands the nth weapon to
        // weaponItems[n]. A shorter array throws IndexOutOfRangeException.
        weapons.weaponItems = Array.ConvertAll(new[] { "revolver", "shotgun", "sniper", "HMG" }, name => WeaponItem(name, weapons.transform));
        // Each iteration captures its own item, so each Buy_ button (e.g. Buy_grenade) buys only
        // its own good.
        foreach (var item in new[] { Goods(PurchaseType.Cash, 100, "grenade", "grenade_pack"), Goods(PurchaseType.Gold, 2, "medkit", "medkit_pack"), Goods(PurchaseType.IAP, 0, "cash", "cp_1") })
            Click("Buy_" + item.itemKey, items.transform, () => GameStoreManager.Instance.PurchaseProduct(item));

        var test = Add<AdsTestManager>("AdsTestPanel", null);
        // Adds one button per public instance method that AdsTestManager itself declares, named
        // after the method. A method with parameters is invoked with the single argument
        // "remove_ads".
        foreach (var handler in typeof(AdsTestManager).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            Click(handler.Name, test.transform, () => handler.Invoke(test, handler.GetParameters().Length == 0 ? null : new object[] { "remove_ads" }));
    }

    /// <summary>
    /// A null type marks the weapon not purchasable; its purchase data then holds Cash and the
    /// given price.
    /// </summary>
    static WeaponAttributes Weapon(string name, int index, int damage, int clip, int range, PurchaseType? type, int price) => new WeaponAttributes
    {
        weaponName = name, weaponIndex = index, weaponDamage = damage, weaponClipSize = clip, weaponRange = range,
        weaponIcon = Asset<Sprite>(name), isWeaponPurchaseable = type != null,
        purchasingAttributes = new WeaponPurchaseable { purchaseType = type ?? PurchaseType.Cash, weaponPrice = price,
            iAP = new IAPAttributes { itemSKU = name + "_gun", itemIAPPrice = "$1.99" }, watchVideo = new WatchVideoAttributes { totalVideosCount = 3 } },
    };

    static SubCategoryAttributes Goods(PurchaseType type, int price, string key, string sku) => new SubCategoryAttributes
    {
        purchaseType = type, itemPrice = price, itemKey = key, itemQuantity = 1,
        iAP = new IAPAttributes { itemSKU = sku, itemIAPPrice = "$0.99" }, watchVideo = new WatchVideoAttributes { totalVideosCount = 2 },
    };

    // With the children that WeaponItem.Awake looks up: the select button with its label and price panel.
    static WeaponItem WeaponItem(string name, Transform parent)
    {
        var item = Add<WeaponItem>(name, parent);
        Set(item, "txt_Name", Label("Name", item.transform));
        Set(item, "img_Weapon", Add<Image>("Icon", item.transform));
        // The select button, holding Price with Amount and Currency, sits under SelectPanel, so
        // pnl_SelectWeapon reaches it.
        var panel = Make("SelectPanel", item.transform);
        Set(item, "pnl_SelectWeapon", panel.transform);
        var price = Make("Price", Click("Select_" + name, panel.transform, null, "").transform);
        Label("Amount", price.transform);
        Add<Image>("Currency", price.transform);
        return item;
    }

    static void Gameplay()
    {
        var player = Add<playercontroller>("Player", null);
        // GetChild(0) is Gun, the player's only child so far. So the inactive blood impact sits
        // under the gun until raycastfire.BloodImpact activates it.
        Add<raycastfire>("Gun", player.transform).bloodImpact = Make("BloodImpact", player.transform.GetChild(0), false);
        var ground = Add<BoxCollider>("Ground", null);
        // A 1000 by 1000 box one unit thick, whose top is at y 0.
        ground.center = new Vector3(0, -0.5f, 0);
        ground.size = new Vector3(1000, 1, 1000);

        // Prefab takes the zombie out of the world, so it is never updated or shown. WaveSystem's
        // Instantiate copies it together with everything added below.
        var zombie = Engine.Prefab(new GameObject("Zombie"));
        zombie.AddComponent<Enemy>();
        // The CharacterController is not added here; it is read from the object after Enemy is
        // added.
        var feet = zombie.GetComponent<CharacterController>();
        feet.center = new Vector3(0, 1, 0);
        feet.size = new Vector3(0.6f, 2, 0.6f);
        zombie.AddComponent<NavMeshAgent>();
        zombie.AddComponent<AudioSource>().clip = Asset<AudioClip>("zombie_growl");
        Add<Animator>("Model", zombie.transform);
        var bar = Add<Slider>("HealthBar", zombie.transform);
        Add<Image>("Background", bar.transform);
        Add<Image>("Fill", bar.transform);
        foreach (var (name, mult, height) in new[] { ("Head", 2f, 1.7f), ("Body", 1f, 1f) })
        {
            var zone = Add<Hit_Body>(name, zombie.transform);
            zone.DamageMult = mult;
            zone.Sounds = new[] { Asset<AudioClip>("bullet_hit") };
            zone.transform.localPosition = new Vector3(0, height, 0);
            // Like the CharacterController, the CapsuleCollider is read here, not added.
            zone.GetComponent<CapsuleCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        }

        var waves = Add<WaveSystem>("WaveSystem", null);
        waves.zombie = zombie;
        waves.spawnPoints = new[] { Make("SpawnPoint1", waves.transform).transform, Make("SpawnPoint2", waves.transform).transform };
        // Spawns alternate between these two points: (10,0,0) first, then (0,0,10).
        waves.spawnPoints[0].position = new Vector3(10, 0, 0);
        waves.spawnPoints[1].position = new Vector3(0, 0, 10);

        var zombieUI = Add<ZombieUIManager>("ZombieUI", null);
        zombieUI.enemyHealth = Label("EnemyHealth", zombieUI.transform);
        zombieUI.missionCompletePanel = Make("MissionComplete", zombieUI.transform, false);
        var score = Add<ScoreManager>("Score", null);
        // The score Text sits on the ScoreManager's own object.
        score.txt_Score = score.gameObject.AddComponent<Text>();
        Add<SoundManager>("SoundManager", null).rankSound = Asset<AudioClip>("rank_up");
        Add<AnimationSounds>("Rank", null).gameObject.AddComponent<AudioSource>();
        Add<DamageTexture>("DamageTexture", null);
    }
}
