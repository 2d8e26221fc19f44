/*
 * Drives one weapon's entry in the store list and declares the serializable data that describe
 * weapon categories, stats, prices and upgrades. Init shows the weapon's name and icon and, from
 * PlayerPrefs, labels its action button Buy, Select or Equipped, showing a price only for unowned
 * purchasable weapons. Clicks hand the item to WeaponStoreManager through InitWeapon and then ask
 * it to select or buy. Ownership is stored as 1 under the weapon's name, and the equipped weapon
 * is stored as its weaponIndex under the selected-weapon key.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class WeaponItem : MonoBehaviour {

	[HideInInspector]
	public string weaponCategory;
	[HideInInspector]
	public WeaponAttributes weaponAttributes;

	[SerializeField]Text txt_Name;
	[SerializeField]Image img_Weapon;
	[SerializeField]Transform pnl_SelectWeapon;

	Button btn_Weapon;
	Button btn_SelectWeapon;
	Text txt_SelectWeapon;
	Text txt_WeaponPrice;

	Image img_PriceIcon;
	WeaponStoreManager myManager;

	GameObject pnl_WeaponPrice;

	void Awake () 
	{
		btn_Weapon = GetComponent<Button>();
		// Depends on a fixed child order: the select button is the panel's first child and its
		// label is the button's first child. The price panel is the button's second child and
		// holds the text, then the icon. Reordering any of these breaks the lookups.
		btn_SelectWeapon = pnl_SelectWeapon.GetChild(0).GetComponent<Button>();
		txt_SelectWeapon = btn_SelectWeapon.transform.GetChild(0).GetComponent<Text>();
		pnl_WeaponPrice = btn_SelectWeapon.transform.GetChild(1).gameObject;
		txt_WeaponPrice = pnl_WeaponPrice.transform.GetChild(0).GetComponent<Text>();
		img_PriceIcon = pnl_WeaponPrice.transform.GetChild(1).GetComponent<Image>();
		btn_Weapon.onClick.AddListener(OnWeapon);
		btn_SelectWeapon.onClick.AddListener(OnSelectWeapon);
	}

	void Start () 
	{
		
	}
	
	void Update () 
	{
		// Logs this item's RectTransform size whenever Q is pressed.
		if(Input.GetKeyDown(KeyCode.Q))
		{
			RectTransform rect = GetComponent<RectTransform>();
			Debug.Log(rect.sizeDelta);
		}
	}

	public void Init(string str , WeaponAttributes weapon , WeaponStoreManager manager)
	{
		weaponCategory = str;
		weaponAttributes = weapon;
		myManager = manager;
		txt_Name.text = weapon.weaponName;
		img_Weapon.sprite = weapon.weaponIcon;
		bool interactable = false;
		string selectText = string.Empty;
		if(weaponAttributes.isWeaponPurchaseable)
		{
			// Owned purchasable weapons behave like free ones, and the equipped one gets a
			// disabled Equipped button.
			if(GameConfiguration.GetIntegerGameKeyValue(weaponAttributes.weaponName).Equals(1))
			{
				pnl_WeaponPrice.SetActive(false);
				if(GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameSelectedWeapon).Equals(weaponAttributes.weaponIndex))
				{
					interactable = false;
					selectText = "Equipped";
				}
				else
				{
					interactable = true;
					selectText="Select";
				}
			}
			else
			{
				interactable = true;
				selectText="Buy";
				pnl_WeaponPrice.SetActive(true);
				// Only Cash and Gold set the icon; other types keep whatever sprite the icon
				// already had.
				if(weaponAttributes.purchasingAttributes.purchaseType.Equals(PurchaseType.Cash))
				{
					img_PriceIcon.sprite = manager.spr_Cash;
				}
				else if(weaponAttributes.purchasingAttributes.purchaseType.Equals(PurchaseType.Gold))
				{
					img_PriceIcon.sprite = manager.spr_Gold;
				}
				txt_WeaponPrice.text = weaponAttributes.purchasingAttributes.weaponPrice.ToString();
			}
		}
		else
		{
			pnl_WeaponPrice.SetActive(false);
			if(GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameSelectedWeapon).Equals(weaponAttributes.weaponIndex))
			{
				interactable = false;
				selectText = "Equipped";
			}
			else
			{
				interactable = true;
				selectText="Select";
			}
		}
		btn_SelectWeapon.interactable = interactable;
		txt_SelectWeapon.text = selectText;
	}

	void OnWeapon()
	{
		GameConfiguration.PlayButtonSound();
		myManager.InitWeapon(weaponCategory,this);
	}

	void OnSelectWeapon()
	{
		// Runs first so the manager receives this item via InitWeapon before SelectWeapon or
		// BuyWeapon is called.
		OnWeapon();

		if(weaponAttributes.isWeaponPurchaseable)
		{
			// Unowned purchasable weapons go to BuyWeapon; every other weapon goes to
			// SelectWeapon.
			if(GameConfiguration.GetIntegerGameKeyValue(weaponAttributes.weaponName).Equals(1))
			{
				myManager.SelectWeapon();
			}
			else
			{
				myManager.BuyWeapon();
			}
		}
		else
		{
			myManager.SelectWeapon();
		}
	}
}

[System.Serializable]
public class WeaponCategory
{
	public string weaponCategory;
	public int max_WeaponDamage;
	public int max_WeaponClip;
	public int max_WeaponRange;
	public WeaponAttributes[] weapons;	
}

[System.Serializable]
public class WeaponAttributes
{
	public string weaponName;
	public GameObject weaponObj;
	public Sprite weaponIcon;
	public int weaponDamage;
	public int weaponClipSize;
	public int weaponRange;
	/// <summary>
	/// Compared with the stored selected-weapon value to mark this weapon as equipped.
	/// </summary>
	public int weaponIndex;
	public bool isWeaponPurchaseable;
	public bool isWeaponUpgradeable;
	public WeaponPurchaseable purchasingAttributes ;
	public WeaponUpgrades[] weaponUpgrades;
	[HideInInspector]
	public int weaponLevel;
}

[System.Serializable]
public class WeaponPurchaseable
{
	public PurchaseType purchaseType;
	public int weaponPrice;
	public IAPAttributes iAP;
	public WatchVideoAttributes watchVideo;		
}

[System.Serializable]
public class WeaponUpgrades
{
	public string upgradeCount;	
	public PurchaseType purchaseType;
	public int upgradePrice;
	public int weaponDamage;
	public int weaponClipSize;
	public int weaponRange;
	public WatchVideoAttributes watchVideo;
}
