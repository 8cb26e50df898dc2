// Stand-in for the AdMob plug-in: no network and no ad, it logs the request.
using UnityEngine;

public class AdmobAd
{
	private static AdmobAd _instance;

	// Instance: the one instance
	public static AdmobAd Instance()
	{
		return _instance ?? (_instance = new AdmobAd());
	}

	// LoadInterstitialAd
	public void LoadInterstitialAd()
	{
		Debug.Log("AdMob: interstitial ad requested");
	}
}
