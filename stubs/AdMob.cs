// Stand-in for the AdMob Android plug-in (AdMobAndroid, AdMobAndroidAd, AdMobAdPlacement): no
// ad is shown or fetched. Each call is reported; a requested interstitial is ready until it is
// displayed.
using UnityEngine;

public enum AdMobAndroidAd
{
	smartBanner
}

public enum AdMobAdPlacement
{
	BottomCenter
}

public static class AdMobAndroid
{
	internal static bool InterstitialReady;

	public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		Engine.Report("AdMob createBanner " + adUnitId + " " + type + " " + placement);
	}

	public static void hideBanner(bool shouldHide)
	{
		Engine.Report("AdMob hideBanner " + shouldHide);
	}

	public static void requestInterstital(string adUnitId)
	{
		Engine.Report("AdMob requestInterstital " + adUnitId);
		InterstitialReady = true;
	}

	public static bool isInterstitalReady()
	{
		Engine.Report("AdMob isInterstitalReady " + InterstitialReady);
		return InterstitialReady;
	}

	public static void displayInterstital()
	{
		Engine.Report("AdMob displayInterstital");
		InterstitialReady = false;
	}
}
