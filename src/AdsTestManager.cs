/*
 * Gives UI controls parameterless or single-string public entry points that forward to the
 * AdsManager singleton through AdsManager.Instance, covering ad formats, screen-specific ad
 * triggers, in-app purchases and rate-us or remove-ads prompts. Methods with empty bodies do
 * nothing when called.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsTestManager : MonoBehaviour {


	// Admob

	public void ShowBanner()
	{
		AdsManager.Instance.ShowBanner();	
	}

	public void ShowAdmobInterstitial()
	{
		AdsManager.Instance.ShowAdmobInterstetials();
	}

	public void ShowAdmobRewardBasedVideo()
	{
		
	}

	//FacebBook

	public void ShowFBBanner()
	{
		AdsManager.Instance.ShowFBBanner ();

	}

	public void ShowFBInterstitial()
	{
		AdsManager.Instance.ShowFBInterstitial ();
	}

	public void ShowFBRewardBasedVideo()
	{
		
	}

	//UnityAds

	public void ShowUnitySkippable()
	{
		
	}

	public void ShowUnityRewardedVideo()
	{
		
	}

	//Specific


	public void EveryLoadingScreen()
	{
		AdsManager.Instance.OnLoading ();
	}



	public void GamePausePanel()
	{
		AdsManager.Instance.OnGamePause ();
	}

	public void GameFailPanel()
	{
		AdsManager.Instance.OnGameFail ();
	}

	public void GameCompletePanel()
	{
		AdsManager.Instance.OnGameComplete ();            
	}

	public void MoreGameExitPanel()
	{
		AdsManager.Instance.OnMoreGames ();
	}

	public void ExitGamePanel()
	{
		AdsManager.Instance.OnExitScreen ();
	}

	public void ReplayButton()
	{
		AdsManager.Instance.OnReplayButton ();
	}

	public void HomeButton()
	{
		AdsManager.Instance.OnHomeButton ();
	}

	public void SettingsGamePanel()
	{
		AdsManager.Instance.OnSettingsScreen ();
	}

	//chartboost 

	public void ShowChartBoost_Interstitial()
	{
		AdsManager.Instance.ShowChartBoost_Interstitial ();
	}

	public void ShowChartBoost_RewardedVideo()
	{
		AdsManager.Instance.ShowChartBoost_RewardedVideo ();
	}

	public void PurchaseProduct(string InAppID)
	{
		// The handler is subscribed before the purchase starts so it can receive the result, but
		// it is added on every call and never removed here, so after three calls each purchase
		// event logs three times.
		AdsManager.Instance.OnItemPurchased += new AdsManager.OnInappItemPurchase (Instance_OnItemPurchased);
		AdsManager.Instance.PurchaseProduct (InAppID);
        
	}

	/// <summary>
	/// Logs the product ID whether _result is true or false.
	/// </summary>
	private void Instance_OnItemPurchased(bool _result, string _productID)
	{
		Debug.Log ("Purchaed " + _productID);
	}

	public void GetLocalizedPrice(string InAppID)
	{
		Debug.Log (AdsManager.Instance.GetLocalizedPrice (InAppID));
	}

	public void ShowRateUsPopUp()
	{
		AdsManager.Instance.ShowRateUsPopUp ();
	}


	public void ShowRemoveAdsPopUp()
	{
		AdsManager.Instance.ShowRemoveAdsPopUp ();
	}


	/// <summary>
	/// Calls the same AdsManager method as ShowRateUsPopUp, so either hook gives the same result.
	/// </summary>
	public void ShowRateUsDialog()
	{
		AdsManager.Instance.ShowRateUsPopUp ();
	}

	public void ShowRemoveAdsDialog()
	{
		AdsManager.Instance.ShowRemoveAdsPopUp ();
	}

}
