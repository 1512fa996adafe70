/*
 * Loads one interstitial ad as soon as the component starts, picking the unit id by platform.
 * ShowInterstitialAd and DestroyInterstitialAd then act on that same instance.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMob : MonoBehaviour {
	public string adUnitIdForIOS;
	public string adUnitIdForAndroid;
	private string adUnitId;
	InterstitialAd interstitial;

	void Start ()
	{
		RequestAD ();
	}

	void RequestAD()
	{
		// iOS takes its own unit id; every other platform takes the Android one.
		adUnitId = Application.platform == RuntimePlatform.IPhonePlayer ? adUnitIdForIOS : adUnitIdForAndroid;
		interstitial = new InterstitialAd (adUnitId);
		AdRequest request = new AdRequest.Builder ().Build ();
		interstitial.LoadAd (request);
	}

	public void ShowInterstitialAd()
	{
		// While the ad is still loading, showing is skipped and only a log line is written.
		if (interstitial.IsLoaded()) {

			interstitial.Show ();
		} else {
			Debug.Log ("Interstitial is not ready yet.");
		}
	}

	public void DestroyInterstitialAd()
	{
		interstitial.Destroy ();
	}
}
