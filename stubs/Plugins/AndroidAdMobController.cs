// Stand-in for the AdMob plugin's controller (an ad service): no ad is fetched; each banner and
// interstitial asked for is printed with its unit ID.
using System;
using UnityEngine;

public class AndroidAdMobController
{
	public static AndroidAdMobController instance { get; } = new AndroidAdMobController();
	string bannersUnitID, interstitialsUnitID;

	public void Init(string unitID)
	{
	}

	public void SetBannersUnitID(string unitID)
	{
		bannersUnitID = unitID;
	}

	public void SetInterstisialsUnitID(string unitID)
	{
		interstitialsUnitID = unitID;
	}

	/// <summary>size is the game's GADBannerSize.</summary>
	public void CreateAdBanner(TextAnchor anchor, Enum size)
	{
		Engine.Out.WriteLine("ad: banner " + bannersUnitID + " " + anchor + " " + size);
	}

	public void StartInterstitialAd()
	{
		Engine.Out.WriteLine("ad: interstitial " + interstitialsUnitID);
	}
}
