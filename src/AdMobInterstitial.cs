/*
 * Initializes the ad controller with the inspector's unit ID, registers it for interstitials and
 * starts an interstitial ad.
 */
using UnityEngine;

public class AdMobInterstitial : MonoBehaviour {
	
	public string Interstitial_AdMob = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
		
	void Start () {
		AndroidAdMobController.instance.Init(Interstitial_AdMob);
		AndroidAdMobController.instance.SetInterstisialsUnitID(Interstitial_AdMob);
		AndroidAdMobController.instance.StartInterstitialAd();
	}
}
