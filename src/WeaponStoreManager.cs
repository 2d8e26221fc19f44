/*
 * Runs the weapon store. On Start it hands each weapon, category by category, to its WeaponItem,
 * and InitWeapon shows an item's stats as value over category maximum. SelectWeapon saves the
 * current weapon's index as the selected weapon. BuyWeapon repackages the weapon's purchase data
 * as a store good for GameStoreManager. Both then re-initialise every item.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponStoreManager : MonoBehaviour {

	public Sprite spr_Cash;
	public Sprite spr_Gold;
	public WeaponCategory[] weaponCategories;
	// One item a weapon, in category order.
	public WeaponItem[] weaponItems;
	public Text txt_WeaponName;
	public Text txt_Damage;
	public Text txt_Clip;
	public Text txt_Range;

	/// <summary>
	/// Set only by InitWeapon; SelectWeapon and BuyWeapon act on it, so InitWeapon must have run
	/// first.
	/// </summary>
	WeaponItem currentItem;

	void Start () 
	{
		InitItems();
	}

	void InitItems()
	{
		int index = 0;
		foreach(WeaponCategory category in weaponCategories)
		{
			foreach(WeaponAttributes weapon in category.weapons)
			{
				weaponItems[index++].Init(category.weaponCategory, weapon, this);
			}
		}
	}

	public void InitWeapon(string category, WeaponItem item)
	{
		currentItem = item;
		WeaponCategory weaponCategory = System.Array.Find(weaponCategories, c => c.weaponCategory == category);
		txt_WeaponName.text = item.weaponAttributes.weaponName;
		// For the revolver in Pistols this reads "20/50".
		txt_Damage.text = item.weaponAttributes.weaponDamage + "/" + weaponCategory.max_WeaponDamage;
		txt_Clip.text = item.weaponAttributes.weaponClipSize + "/" + weaponCategory.max_WeaponClip;
		txt_Range.text = item.weaponAttributes.weaponRange + "/" + weaponCategory.max_WeaponRange;
	}

	public void SelectWeapon()
	{
		GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameSelectedWeapon, currentItem.weaponAttributes.weaponIndex);
		InitItems();
	}

	// The store's one purchase path, with its not-enough-cash popup.
	public void BuyWeapon()
	{
		WeaponPurchaseable purchase = currentItem.weaponAttributes.purchasingAttributes;
		SubCategoryAttributes item = new SubCategoryAttributes();
		item.purchaseType = purchase.purchaseType;
		item.itemPrice = purchase.weaponPrice;
		item.itemKey = currentItem.weaponAttributes.weaponName;
		item.itemQuantity = 1;
		item.iAP = purchase.iAP;
		item.watchVideo = purchase.watchVideo;
		GameStoreManager.Instance.PurchaseProduct(item);
		InitItems();
	}
}
