// Stand-in for the AdMob plug-in: no network and no ads; it prints a line where an ad would be shown.
using System;
using UnityEngine;

public class AdMobPlugin : MonoBehaviour
{
	public enum AdSize { SMART_BANNER }

	public static event Action InterstitialLoaded;

	string bannerId, interstitialId;

	public void CreateBanner (string adUnitId, AdSize adSize, bool isTopPosition, string interstitialId, bool isTestDevice)
	{
		bannerId = adUnitId;
		this.interstitialId = interstitialId;
		Console.WriteLine ("AdMob: banner " + bannerId + " created");
	}

	public void RequestAd () { }

	public void ShowBanner () { Console.WriteLine ("AdMob: banner " + bannerId + " shown"); }

	// Loads at once, as a loaded ad would say.
	public void RequestInterstitial ()
	{
		if (InterstitialLoaded != null) {
			InterstitialLoaded ();
		}
	}

	public void ShowInterstitial () { Console.WriteLine ("AdMob: interstitial " + interstitialId + " shown"); }
}
