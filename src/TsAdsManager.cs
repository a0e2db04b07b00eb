/*
 * Sets up Unity Ads, Vungle, an EasyMobile Audience Network interstitial and GameAnalytics once
 * per app run. It then offers static show methods that scene scripts call. The static ids are
 * copied from inspector fields of the first instance to start, and the show methods read those
 * copies.
 */
using UnityEngine;
using EasyMobile;
using UnityEngine.Advertisements;

public class TsAdsManager : MonoBehaviour
{
	[Header("Google Ad Id's")]
	public string PSUnityID = string.Empty;

	[Space(10)]
	public string PSVungleAd = string.Empty;
	public string PSPlacementID = string.Empty;

	[Space(10)]
	public string GooglePackage = string.Empty;

	[Header("Apple Ad Id's")]
	public string APUnityID = string.Empty;

	[Space(10)]
	public string ApVungleAd = string.Empty;

	public string ApPlacementID = string.Empty;

	[Space(10)]
	public string AppleUrlLoc = string.Empty;

	[Space(20)]
	static string unityAdsID=null;

	static string vungleAppID;
	static string vunglePlacementID;
	static string appURL;


	/// <summary>
	/// Static, so instances in later scenes skip setup and keep the ids of the first instance.
	/// </summary>
	static bool FirstTimeFlag = false;

	// Use this for initialization
	void Start()
	{
		if (FirstTimeFlag == false)
		{
			FirstTimeFlag = true;
			unityAdsID = PSUnityID;
			vungleAppID = PSVungleAd;
			vunglePlacementID = PSPlacementID;
			appURL = GooglePackage;

			InitializeUnityAds();
			InitializevungleAds();
			loadVungleAd();
			// Preloads the default Audience Network interstitial that showfb displays later.
			Advertising.LoadInterstitialAd(InterstitialAdNetwork.AudienceNetwork, AdPlacement.Default);
			GameAnalyticsSDK.GameAnalytics.Initialize();
		}

	}

	public static void  ShowBannerAd()
	{
		Advertising.ShowBannerAd(EasyMobile.BannerAdNetwork.AudienceNetwork, EasyMobile.BannerAdPosition.Top, EasyMobile.BannerAdSize.SmartBanner);
	}

	public static void HideBannerAd()
	{
		Advertising.HideBannerAd(EasyMobile.BannerAdNetwork.AudienceNetwork, EasyMobile.AdPlacement.Default);
	}

	public static void InitializevungleAds()
	{
		Debug.Log("gameidf = " + vungleAppID);

		Vungle.init(vungleAppID);
	}

	public static void loadVungleAd()
	{
		Vungle.loadAd(vunglePlacementID);
	}

	public static void showvungleAds()
	{
		// Plays only if an ad for the placement has already loaded; otherwise the call does
		// nothing.
		if (Vungle.isAdvertAvailable(vunglePlacementID))
		{
			Vungle.playAd(vunglePlacementID);
		}
	}

	public void InitializeUnityAds()
	{
		if (Advertisement.isSupported)
		{
			Advertisement.Initialize(unityAdsID, false);
		}
	}

	/// <summary>
	/// Tries the default Unity placement first, then the video placement, and falls back to the
	/// Audience Network interstitial.
	/// </summary>
	public static void ShowUnityAd()
	{
		if (Advertisement.IsReady())
		{
			Advertisement.Show();
		}
		else
		if (Advertisement.IsReady("video"))
		{
			Advertisement.Show("video");
		}
		else
		{
			showfb();
		}

	}

	public static void showfb()
	{
		Advertising.ShowInterstitialAd(EasyMobile.InterstitialAdNetwork.AudienceNetwork, EasyMobile.AdPlacement.Default);
	}

	public static void RateUs()
	{
		// appURL is used as the package id in a market URI.
		Application.OpenURL("market://details?id=" + appURL);
	}
}
