/*
 * Initializes the ad controller with the inspector's unit ID and shows a smart-size banner at the
 * bottom center.
 */
using UnityEngine;

public class AdMobBanner : MonoBehaviour {
	
	public string Banner_AdMob = "YOUR_ADMOB_BANNER_UNIT_ID";
	
	void Start () {
		AndroidAdMobController.instance.Init(Banner_AdMob);
		AndroidAdMobController.instance.SetBannersUnitID(Banner_AdMob);
		AndroidAdMobController.instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
	}
}
