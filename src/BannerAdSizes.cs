using UnityEngine;

/// <summary>
/// Banner Ad size enum.
/// </summary>
public enum BannerAdSizes
{
	/// <summary> 320 x 50 </summary>
	StandardBanner_320x50,
	
	/// <summary> 320 x 100 </summary>
	LargeBanner_320x100,
	
	/// <summary> 300 x 250 </summary>
	IABMediumRectangle_300x250,
	
	/// <summary> 468 x 60 </summary>
	IABBanner_468x60,
	
	/// <summary> 728 x 90 </summary>
	Leaderboard_728x90,

	/// <summary> 320×0 or 728x0 based on device’s orientation </summary>
	SmartBanner
}
