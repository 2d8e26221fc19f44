/*
 * Xunit tests drive the game's screens through the Game base class by clicking named objects and
 * then checking saved prefs, labels and popups. StoreTests opens the Arsenal screen in its
 * constructor, after Later(). PaidTests sets Store.storePays before each test, so product
 * purchases are expected to add their amounts there. Without that flag, a cash-pack purchase is
 * logged as not paid.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests : Game
{
    public StoreTests()
    {
        Later();
        Click("Arsenal");
    }

    static string Label(string weapon) => GameObject.Find("Select_" + weapon).GetComponentInChildren<Text>().text;

    [Fact]
    public void Store_items_are_bought_or_offered_another_way()
    {
        Click("ItemsTab", "Buy_grenade", "Buy_grenade", "Buy_grenade");
        // Three grenade buys use up all the dollars, so the fourth buy below opens a popup instead
        // of buying.
        Assert.Equal((0, 3), (Pref("dollars"), Pref("grenade")));
        Click("Buy_grenade");
        Assert.Equal(new[] { "Buy", "WatchVideo", "Cancel" }, One<UIPopup>().buttons.Select(b => b.GetComponentInChildren<Text>().text));
        Click("Cancel", "Buy_medkit", "Buy_medkit", "Buy_medkit", "Buy_cash");
        Assert.False(Shown("Popup"));
        Assert.Equal((1, 2, 3), (Pref("goldBar"), Pref("medkit"), Pref("grenade")));
        // Store.storePays is not set in these tests, so the cp_1 cash pack logs as unpaid and
        // dollars stay at 0.
        Assert.Contains("Store: cp_1 not paid", log);
        Assert.Equal(0, Pref("dollars"));
    }

    [Fact]
    public void WatchVideo_without_a_video_shows_not_available()
    {
        PlayerPrefs.SetInt("dollars", 0);
        Click("ItemsTab", "Buy_grenade", "WatchVideo");
        Assert.Equal("Not Availvable", Text("Title"));
        Click("OK");
        Assert.False(Shown("Popup"));
    }

    [Fact]
    public void Completed_videos_give_the_item_at_its_total()
    {
        PlayerPrefs.SetInt("dollars", 0);
        Store.readyVideo = RewardVideoResults.Completed;
        Click("ItemsTab", "Buy_grenade", "WatchVideo");
        // One completed video moves grenade_pack to 1 but gives no grenade. The second video below
        // brings it to the item's total, so the counter goes back to 0 and the grenade is given.
        Assert.Equal((1, 0), (Pref("grenade_pack"), Pref("grenade")));
        Click("WatchVideo");
        Assert.Equal((0, 1), (Pref("grenade_pack"), Pref("grenade")));
    }

    [Fact]
    public void Weapon_store_shows_buys_selects_and_equips()
    {
        Assert.Equal(new[] { "Equipped", "Buy", "Buy", "Buy" }, new[] { "revolver", "shotgun", "sniper", "HMG" }.Select(Label));
        Assert.Equal(new[] { "cash", "gold" }, new[] { "shotgun", "sniper" }.Select(w => GameObject.Find("Select_" + w).GetComponentInChildren<Image>().sprite.name));
        Click("sniper");
        Assert.Equal(("sniper", "90/100", "5/100", "300/300"), (Text("WeaponName"), Text("Damage"), Text("ClipSize"), Text("Range")));
        Click("Select_shotgun");
        // The first click buys the shotgun with cash, leaving 50 dollars. The second click equips
        // it.
        Assert.Equal((50, "Select"), (Pref("dollars"), Label("shotgun")));
        Click("Select_shotgun");
        Assert.Equal((1, "Equipped", "Select"), (Pref("selectedWeapon"), Label("shotgun"), Label("revolver")));
        Click("Select_HMG");
        // Clicking the gold-priced-row HMG leaves it unbought.
        Assert.Equal("Buy", Label("HMG"));
    }
}

public class PaidTests : Game
{
    public PaidTests()
    {
        Later();
        Store.storePays = true;
    }

    [Fact]
    public void Remove_ads_is_stored_as_true()
    {
        Click("NoAds", "Yes");
        Assert.Equal("true", PlayerPrefs.GetString("RemoveAds"));
    }

    [Fact]
    public void Packs_unlock_their_weapons_and_add_their_amounts_once()
    {
        // Keys set to 1, less the two first-run keys that are 1 already.
        var menu = One<UIMain>();
        menu.ShowKillerPack();
        Click("BuyKillerPack");
        Assert.Equal(4, PlayerPrefs.values.Values.Count(v => v.Equals(1)) - 2);
        Assert.False(Shown("KillerPack"));
        menu.Packs.SetActive(true);
        Click("UnlockAll", "BankLoot");
        Assert.Equal(13, PlayerPrefs.values.Values.Count(v => v.Equals(1)) - 2);
        Store.PurchaseProduct("bank_loot");
        // From 300 dollars and 5 gold (the skipped starter-pack case), the result is 5300 and 30.
        // The bank loot is counted once across the click and this direct purchase.
        Assert.Equal((5300, 30), (Pref("dollars"), Pref("goldBar")));
    }

    [Fact]
    public void Cash_and_gold_packs_add_their_amounts_once()
    {
        Click("Arsenal", "ItemsTab", "Buy_cash");
        One<GameStoreManager>().PurchaseProduct(new SubCategoryAttributes { purchaseType = PurchaseType.IAP, iAP = new IAPAttributes { itemSKU = "gp_2" } });
        Store.PurchaseProduct("cp_1");
        // Starting from 300 and 5, these purchases add 1000 dollars and 50 gold.
        Assert.Equal((1300, 55), (Pref("dollars"), Pref("goldBar")));
    }

    [Theory]
    [InlineData(RewardVideoResults.Completed, 5300, 30, true)]
    [InlineData(RewardVideoResults.Skipped, 300, 5, false)]
    public void Starter_pack_video_rewards_only_when_completed(RewardVideoResults result, int cash, int gold, bool killerPack)
    {
        Store.readyVideo = result;
        Click("ClaimStarterPack");
        Store.ShowRewardedVideo("StarterPack");
        // A skipped video leaves the starting 300 and 5 and no KillerPack.
        Assert.Equal((cash, gold, killerPack), (Pref("dollars"), Pref("goldBar"), Shown("KillerPack")));
    }
}
