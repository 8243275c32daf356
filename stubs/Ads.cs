// Stand-ins for the ad services (AdMob's interstitials, the IAS banners), which are not rebuilt: each prints what it was asked.
using System;

public class AdmobManager
{
	public static AdmobManager instance = new AdmobManager();
	public void ShowInterstitial() { Console.WriteLine("AdmobManager.ShowInterstitial"); }
	public void RequestInterstitial(bool value) { Console.WriteLine("AdmobManager.RequestInterstitial " + value); }
}

public class IAS_Manager
{
	public static IAS_Manager Instance = new IAS_Manager();
	public void ResetMainBanners() { Console.WriteLine("IAS_Manager.ResetMainBanners"); }
	public void ResetBackscreenBanners() { Console.WriteLine("IAS_Manager.ResetBackscreenBanners"); }
}
