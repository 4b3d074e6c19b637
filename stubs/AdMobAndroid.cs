// Stand-in for the AdMob Android plugin (an ad service, not rebuilt): one interstitial is
// loaded on request and used up when it is shown.
using UnityEngine;

public static class AdMobAndroid
{
	internal static bool loaded;

	public static void requestInterstital(string adUnitId)
	{
		loaded = true;
		Debug.Log("AdMob: interstitial loaded for " + adUnitId);
	}

	public static void displayInterstital()
	{
		Debug.Log(loaded ? "AdMob: interstitial shown" : "AdMob: no interstitial loaded");
		loaded = false;
	}
}
