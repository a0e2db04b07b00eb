// Stand-in for the EasyMobile ads plug-in (Audience Network banner and interstitial): prints each call; no ad is shown.
using UnityEngine;

namespace EasyMobile
{
	public enum InterstitialAdNetwork { None, AdMob, AudienceNetwork }

	public sealed class BannerAdSize
	{
		public static readonly BannerAdSize SmartBanner = new BannerAdSize();
	}

	public sealed class AdPlacement
	{
		public static readonly AdPlacement Default = new AdPlacement();
	}

	public static class Advertising
	{
		public static void ShowBannerAd(BannerAdNetwork network, BannerAdPosition position, BannerAdSize size) => Host.Print("banner ad shown: " + network + " " + position);
		public static void HideBannerAd(BannerAdNetwork network, AdPlacement placement) => Host.Print("banner ad hidden: " + network);
		public static void LoadInterstitialAd(InterstitialAdNetwork network, AdPlacement placement) => Host.Print("interstitial ad loaded: " + network);
		public static void ShowInterstitialAd(InterstitialAdNetwork network, AdPlacement placement) => Host.Print("interstitial ad shown: " + network);
	}
}
