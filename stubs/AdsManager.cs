// Stand-in for the ad networks' and the app store's client (not the real service). Each ad call
// writes the ad it would show; the store answers unpaid and has no prices, and no rewarded video is
// ready. Only a test's own call may set storePays or readyVideo.
using System.Runtime.CompilerServices;
using UnityEngine;

public enum RewardVideoResults
{
	Completed,
	Skipped,
	Failed
}

public class AdsManager : MonoBehaviour
{
	public static AdsManager Instance;
	public delegate void OnInappItemPurchase(bool result, string productID);
	public delegate void RewardedVideoCallBack(RewardVideoResults result, string rewardType, int rewardAmount);
	public event OnInappItemPurchase OnItemPurchased;
	public event RewardedVideoCallBack OnRewardedVideoCallBack;
	internal bool storePays;
	internal RewardVideoResults? readyVideo;

	void Awake()
	{
		if (Instance)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Show([CallerMemberName] string ad = null)
	{
		Debug.Log(PlayerPrefs.GetString("RemoveAds") == "true" ? "Ads removed: no " + ad : "Ad: " + ad);
	}

	public void ShowBanner() { Show(); }
	public void ShowAdmobInterstetials() { Show(); }
	public void ShowFBBanner() { Show(); }
	public void ShowFBInterstitial() { Show(); }
	public void OnLoading() { Show(); }
	public void OnGamePause() { Show(); }
	public void OnGameFail() { Show(); }
	public void OnGameComplete() { Show(); }
	public void OnMoreGames() { Show(); }
	public void OnExitScreen() { Show(); }
	public void OnReplayButton() { Show(); }
	public void OnHomeButton() { Show(); }
	public void OnSettingsScreen() { Show(); }
	public void ShowChartBoost_Interstitial() { Show(); }
	public void ShowChartBoost_RewardedVideo() { Show(); }
	public void ShowRateUsPopUp() { Show(); }
	public void ShowRemoveAdsPopUp() { Show(); }

	public void PurchaseProduct(string productID)
	{
		Debug.Log("Store: " + productID + (storePays ? " paid" : " not paid"));
		if (OnItemPurchased != null)
			OnItemPurchased(storePays, productID);
	}

	public string GetLocalizedPrice(string productID)
	{
		return "0";
	}

	public bool HasRewardedVideo()
	{
		return readyVideo != null;
	}

	public void ShowRewardedVideo(string rewardType)
	{
		Debug.Log("Rewarded video: " + rewardType + " " + readyVideo);
		if (OnRewardedVideoCallBack != null)
			OnRewardedVideoCallBack(readyVideo ?? RewardVideoResults.Failed, rewardType, 1);
	}
}
