/*
 * Spends stored cash or gold on store items, or routes them to real-money purchases and rewarded
 * videos through AdsManager, recording every balance and item count in PlayerPrefs via
 * GameConfiguration. A successful cash or gold buy adds the item's quantity under its itemKey.
 * Purchase and video results arrive as AdsManager events; each handler is subscribed just before
 * the request and unsubscribes itself when called. The videoItem field carries the item from
 * WatchVideo to the video callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameStoreManager : Singleton<GameStoreManager> {
	void Start()
	{
		
	}

	public void PurchaseProduct(SubCategoryAttributes item)
	{
		// Purchase types other than Cash, Gold and IAP fall through and do nothing.
		switch(item.purchaseType)
		{
			case PurchaseType.Cash:
			{
				PurchaseByCash(item);
				break;
			}
			case PurchaseType.Gold:
			{
				PurchaseByGold(item);
				break;
			}
			case PurchaseType.IAP:
			{
				DoInApp(item.iAP.itemSKU);
				break;
			}
		}
	}

	void PurchaseByCash(SubCategoryAttributes item)
	{
		int _cash = GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameCashKey);

		// For example, 300 cash and a price of 250 stores 50 and adds itemQuantity to the item's
		// own key.
		if(item.itemPrice <= _cash)
		{
			_cash-=item.itemPrice;
			GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameCashKey,_cash);
			GameConfiguration.SetVariableIntegerGameKeyValue(item.itemKey,item.itemQuantity);

		}
		else
		{
			// When cash is short, the popup offers three choices: the IAP price, the video
			// progress read from the count stored under the sku, or cancel.
			UIManager.Instance.ShowPopup(UIPopupType.ThreeButtonPopup,"SORRY","You don't have enough cash to buy this item!!! \n Would you like to purchase this item for "+item.iAP.itemIAPPrice+" . \n Complete "+GameConfiguration.GetIntegerGameKeyValue(item.iAP.itemSKU) + "/"+ item.watchVideo.totalVideosCount + " videos to get this item.",
				new KeyValuePair<string, System.Action>("Buy",()=>
					{
						DoInApp(item.iAP.itemSKU);
					}),
				new KeyValuePair<string, System.Action>("WatchVideo",()=>
					{
						WatchVideo(item);
					}),
				new KeyValuePair<string, System.Action>("Cancel",()=>
					{
						UIManager.Instance.DismissPopup();
					}));
		}
	}

	/// <summary>
	/// Only the item from the latest WatchVideo call is kept, so the callback credits that item and
	/// measures progress against its total.
	/// </summary>
	SubCategoryAttributes videoItem;

	void WatchVideo(SubCategoryAttributes item)
	{
		if(AdsManager.Instance.HasRewardedVideo())
		{
			videoItem = item;
			// Removed first, so a second tap before the callback still leaves one subscription.
			AdsManager.Instance.OnRewardedVideoCallBack -= Instance_OnRewardedVideoCallBack;
			AdsManager.Instance.OnRewardedVideoCallBack += Instance_OnRewardedVideoCallBack;
			AdsManager.Instance.ShowRewardedVideo(item.iAP.itemSKU);
		}
		else
		{
			UIManager.Instance.ShowPopup(PopupInEffects.Right, UIPopupType.OneButtonPopup, "Not Availvable", "Sorry, AD is not available at the moment, please try later.",
				new KeyValuePair<string, System.Action>("OK", UIManager.Instance.DismissPopup));
		}
	}

	// Each completed video counts under the sku; at the item's total, the item is given.
	void Instance_OnRewardedVideoCallBack(RewardVideoResults result, string sku, int amount)
	{
		if(result.Equals(RewardVideoResults.Completed))
		{
			GameConfiguration.SetVariableIntegerGameKeyValue(sku, 1);
			// With totalVideosCount 3 and a stored count of 2, this completion makes 3, so the
			// count resets to 0 and the item's quantity is granted.
			if(GameConfiguration.GetIntegerGameKeyValue(sku) >= videoItem.watchVideo.totalVideosCount)
			{
				GameConfiguration.SetIntegerGameKeyValue(sku, 0);
				GameConfiguration.SetVariableIntegerGameKeyValue(videoItem.itemKey, videoItem.itemQuantity);
			}
		}
		// Unsubscribes whatever the result, so each shown video is handled once.
		AdsManager.Instance.OnRewardedVideoCallBack -= Instance_OnRewardedVideoCallBack;
	}

	void PurchaseByGold(SubCategoryAttributes item)
	{
		int _gold = GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameGoldKey);

		// Unlike the cash path, a short gold balance shows no popup and changes nothing.
		if(item.itemPrice <= _gold)
		{
			_gold-=item.itemPrice;
			GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameGoldKey,_gold);
			GameConfiguration.SetVariableIntegerGameKeyValue(item.itemKey,item.itemQuantity);	
		}
	}

	void ShowPopup()
	{
	}

	void DoInApp(string sku)
	{
		if(AdsManager.Instance)
		{
			// Nothing is requested when AdsManager.Instance is not present; the handler removes
			// itself after the result arrives.
			AdsManager.Instance.OnItemPurchased +=  Instance_OnItemPurchased ;

			AdsManager.Instance.PurchaseProduct(sku);	
		}	
	}

	void Instance_OnItemPurchased(bool result , string _productID)
	{
		if(result)
		{
			// Each recognised product id adds a fixed amount to cash or gold; a failed purchase or
			// any other id adds nothing.
			if(_productID == "cp_1")
			{
				
				GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameCashKey ,GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameCashKey )+1000);
			}
			else if(_productID == "cp_2")
			{
				GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameCashKey ,GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameCashKey )+5000);
			}
			else if(_productID == "cp_3")
			{
				GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameCashKey ,GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameCashKey )+10000);
			}
			else if(_productID == "cp_4")
			{
				GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameCashKey ,GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameCashKey )+20000);
			}
			else if(_productID == "gp_1")
			{
				GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameGoldKey ,GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameGoldKey )+10);
			}
			else if(_productID == "gp_2")
			{
				GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameGoldKey ,GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameGoldKey )+50);
			}
			else if(_productID == "gp_3")
			{
				GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameGoldKey ,GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameGoldKey )+500);
			}
			else if(_productID == "gp_4")
			{
				GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameGoldKey ,GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameGoldKey )+1000);
			}
		}

		AdsManager.Instance.OnItemPurchased -=  Instance_OnItemPurchased ;
	}
}
