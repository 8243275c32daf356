/*
 * Checks the front screen through helpers of the Game base class, asserting on object state, the
 * loaded scene's name and console lines. The scenes are built by Scenes, so the paths and counts
 * here follow its layout, e.g. eight menu buttons, each with a label.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FrontScreenTests : Game
{
	string chosen()
	{
		// Single fails unless exactly one of the three models is active. The result reads like
		// "Car1 RGBA(1.000, 0.000, 0.000, 1.000)", matching the expected strings built from Color.
		GameObject car = new[] { "Car1", "Car2", "Car3" }.Select(n => GameObject.Find("FrontScreenGuiCamera").transform.FindChild(n).gameObject).Single(g => g.activeSelf);
		return car.name + " " + car.GetComponent<Renderer>().material.color;
	}

	[Fact]
	public void BrowsingCarsAndColoursWrapsBothWays()
	{
		load("FrontScreen");
		Assert.Equal("Car1 " + Color.red, chosen());
		// Both indices start at 0 of 3, so one step back gives 2, which is Car3 and blue. Then the
		// car steps forward to 0 and the colour goes 2 to 0 to 1, which is Car1 and green.
		click(Menu + "choosing/PrevCar");
		click(Menu + "choosing/PrevColor");
		Assert.Equal("Car3 " + new Color(0, 0, 1), chosen());
		click(Menu + "choosing/NextCar");
		click(Menu + "choosing/NextColor");
		click(Menu + "choosing/NextColor");
		Assert.Equal("Car1 " + Color.green, chosen());
	}

	[Fact]
	public void StartRaceAtLevelOneShowsTheAdvertAndLoadsLevelOne()
	{
		load("FrontScreen");
		click(Menu + "choosing/StartRace");
		Assert.True(find("AdvertLoading/Loading_AdvertScreen").activeSelf);
		wait(0);
		Assert.Equal("LoadingScreen", Application.loadedLevelName);
		// LoadingScreen's Start only requests the level, so one more wait passes before Level1 is
		// loaded.
		wait(0);
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void StartRaceAboveLevelOneOffersNewOrContinue()
	{
		Globals.level = 4;
		load("FrontScreen");
		click(Menu + "choosing/StartRace");
		// Above level one, StartRace is expected to move the choosing panel to z -1000 and bring
		// the new-or-continue panel to 0.
		Assert.Equal(-1000, find(Menu + "choosing").transform.localPosition.z);
		Assert.Equal(0, find(Menu + "newOrContinue").transform.localPosition.z);
		click(Menu + "newOrContinue/Continue");
		wait(0.1f);
		Assert.Equal("Level4", Application.loadedLevelName);
		load("FrontScreen");
		click(Menu + "choosing/StartRace");
		click(Menu + "newOrContinue/StartNew");
		wait(0.1f);
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void StoreLinksOpenTheStorePages()
	{
		load("FrontScreen");
		click(Menu + "choosing/MoreGames");
		find("ExitPanel").SendMessage("RateUs");
		Assert.True(printed("OpenURL https://play.google.com/store/apps/developer?id=Example+Games+Studio"));
		Assert.True(printed("OpenURL https://play.google.com/store/apps/details?id=com.examplegamesstudio.racinggame"));
	}

	[Fact]
	public void ExitDialogShowsHidesAndQuitsWhileBannersReset()
	{
		load("FrontScreen");
		GameObject panel = find("ExitPanel").transform.FindChild("Panel").gameObject;
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		key(KeyCode.Escape);
		Assert.True(panel.activeSelf);
		key(KeyCode.Escape);
		Assert.False(panel.activeSelf);
		key(KeyCode.Escape);
		find("ExitPanel").SendMessage("NO");
		Assert.False(panel.activeSelf);
		find("ExitPanel").SendMessage("Exit");
		Assert.True(printed("Application.Quit"));
		// The banner resets must first show up between 1.9 and 2.1 seconds into these waits.
		wait(1.9f);
		Assert.False(printed("ResetMainBanners"));
		wait(0.2f);
		Assert.True(printed("IAS_Manager.ResetMainBanners\nIAS_Manager.ResetBackscreenBanners"));
		wait(5);
		// Splitting on the text gives one more piece than it has occurrences, so this counts
		// exactly two resets.
		Assert.Equal(2, output.ToString().Split("ResetBackscreenBanners").Length - 1);
	}

	[Fact]
	public void LoadingAdvertShowsTheInterstitialFourSecondsLater()
	{
		load("FrontScreen");
		AdvertLoadingCode.Instance.ShowLoading_Advert();
		wait(3.9f);
		Assert.True(printed("Animator BoolClose False"));
		Assert.False(printed("ShowInterstitial"));
		// The interstitial must come between 3.9 and 4.3 seconds after ShowLoading_Advert.
		wait(0.4f);
		Assert.True(printed("AdmobManager.ShowInterstitial\nAdmobManager.RequestInterstitial False\nAnimator BoolClose True"));
		Assert.True(AdvertLoadingCode.Instance.Ad_showen);
	}

	[Fact]
	public void OneAdvertLoadingLivesAcrossScenesAndASecondIsDestroyed()
	{
		load("FrontScreen");
		AdvertLoadingCode first = AdvertLoadingCode.Instance;
		load("FrontScreen");
		Assert.Same(first, AdvertLoadingCode.Instance);
		Assert.True(first);
		Assert.Single(Engine.objects, g => g.name == "AdvertLoading");
		find("AdvertLoading").SendMessage("show_MyAds");
		Assert.True(printed("AdmobManager.ShowInterstitial"));
	}

	[Fact]
	public void LoadingScreenLoadsTheFrontScreenOrTheLevel()
	{
		Globals.loadingFrontScreen = true;
		load("LoadingScreen");
		Assert.Equal("FrontScreen", Application.loadedLevelName);
		Globals.loadingFrontScreen = false;
		Globals.level = 7;
		load("LoadingScreen");
		Assert.Equal("Level7", Application.loadedLevelName);
	}

	[Fact]
	public void LabelsShowTheTextOfTheirKeys()
	{
		load("FrontScreen");
		Assert.Equal("Next colour", label(Menu + "choosing/NextColor/Label"));
		LabelHolder holder = find("UIRoot").GetComponent<LabelHolder>();
		holder.Labels[0].LabelReference.text = "";
		find("UIRoot").SendMessage("UpdateTranslations");
		Assert.Equal("Next car", label(Menu + "choosing/NextCar/Label"));
		Assert.Equal("Unknown", Language.Get("Unknown"));
		holder.Labels[0].Active = false;
		find("UIRoot").SendMessage("CleanTranslations");
		// The scene adds eight labels through AddLabel, one per button, so with one marked
		// inactive, CleanTranslations is expected to leave seven.
		Assert.Equal(7, holder.Labels.Count);
		find("UIRoot").SendMessage("EmptyList");
		Assert.Empty(holder.Labels);
	}

	[Fact]
	public void TranslatableObjectsAreListedAndTheirPositionsLogged()
	{
		// Made with new rather than AddComponent, so it has no GameObject; only its list and
		// logging are used.
		LookAtScript look = new LookAtScript();
		GameObject sign = new GameObject("sign");
		sign.transform.localPosition = new Vector3(1, 2, 3);
		look.AddTransObject(sign);
		look.LogObjects();
		Assert.Equal(sign, look.objectList.Single());
		// Vector3 prints one decimal place, hence "(1.0, 2.0, 3.0)".
		Assert.True(printed("(1.0, 2.0, 3.0)"));
	}
}
