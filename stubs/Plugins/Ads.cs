// Stand-in for the ad services: each call logs one line naming what it would show or open, and
// does nothing else.
using UnityEngine;

public static class AdInitializer {
	public static void ShowGameCompleteScreenAdd () { Debug.Log ("[ad] game complete screen ad"); }
	public static void ShowGameFaillScreenAdd () { Debug.Log ("[ad] game fail screen ad"); }
	public static void ShowRandomIntertetial () { Debug.Log ("[ad] random interstitial"); }
	public static void HideBannerView () { Debug.Log ("[ad] hide banner"); }
	public static void MoreAppsButtonPress () { Debug.Log ("[ad] open more apps page"); }
	public static void RateUsButtonPress () { Debug.Log ("[ad] open rate us page"); }
}

public static class AdMediator {
	public static void showInterstitial () { Debug.Log ("[ad] interstitial"); }
}
