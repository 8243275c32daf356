using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : Game
{
	[Fact]
	public void RaceStartsWithInfoFlashAndCountdown()
	{
		// The race info reads 0.1 s after the click, but the race itself starts only between 3.4 s
		// and 3.7 s.
		load("FrontScreen");
		click(Menu + "choosing/StartRace");
		wait(0.1f);
		Assert.Equal("Level 1: 3 laps", label(Anchor + "PredRace/RaceInfo"));
		Assert.NotNull(find(InGame + "Place"));
		Assert.Null(find(InGame + "Time"));
		wait(0.6f);
		// The countdown sound plays at volume 0.7 together with its animation.
		Assert.True(printed("PlayOneShot sndCountdown 0.7\nAnimation Countdown plays"));
		wait(2.7f);
		Assert.False(Globals.raceIsOn);
		wait(0.3f);
		Assert.True(Globals.raceIsOn);
		Assert.True(find(Anchor + "PredRace/flash").GetComponent<UISprite>().color.a <= 0);
	}

	[Fact]
	public void HudShowsTheCarStateInFormattedTimes()
	{
		MCar car = race();
		car.nitro = 42.7f;
		car.damage = 50;
		car.forwardSpeed = 90;
		car.transform.localEulerAngles = new Vector3(0, 0, 358);
		car.pData.lap = 2;
		wait(0.5f);
		// A nitro of 42.7 shows as 42%, so the value is cut, not rounded.
		Assert.Equal("Nitro: 42%", label(InGame + "lblNitro"));
		Assert.Equal("50%", label(InGame + "lblDamage"));
		// A damage of 50 gives the colour (0.5, 0.5, 0).
		Assert.Equal(new Color(0.5f, 0.5f, 0).ToString(), find(InGame + "DamageBg").GetComponent<UISprite>().color.ToString());
		Assert.Equal("Lap 2/3", label(InGame + "lblPlayerLap"));
		Assert.Equal("1st/3", label(InGame + "Place/lblPos") + label(InGame + "Place/lblPosSuf") + label(InGame + "Place/lblPosTotal"));
		Assert.Equal(MathExt.formatTime(car.pData.raceTime), label(InGame + "lblTime"));
		// 125.37 s is 2 minutes, 5 seconds and 37 hundredths.
		Assert.Equal("02:05:37", MathExt.formatTime(125.37f));
		Assert.Equal(358, find(Anchor.TrimEnd('/')).transform.localEulerAngles.z, 3);
	}

	[Fact]
	public void PlacesRankByLapsInThePlayersOrderWithTheirSuffixes()
	{
		Application.LoadLevel("Level1");
		wait(0);
		// Adds a fourth racer and its minimap marker so that four places can be ranked.
		new GameObject("ai3").transform.parent = find(InGame + "Minimap").transform;
		find(InGame + "Minimap/ai3").AddComponent<Renderer>();
		RaceData data = find("WaypointMaster").GetComponent<RaceData>();
		data.players = data.players.Concat(new[] { new GameObject("AI3").AddComponent<MCar>() }).ToArray();
		string place = "";
		// Each pass moves one more rival to lap 2, so the player at lap 1 drops from 1st to 4th.
		for (int i = 0; i < 4; i++)
		{
			if (i > 0)
				data.players[i].pData.lap = 2;
			wait(0);
			place += label(InGame + "Place/lblPos") + label(InGame + "Place/lblPosSuf") + " ";
		}
		Assert.Equal("1st 2nd 3rd 4th ", place);
		// Positions follow the players array: the player is 4th and the rivals are 1st to 3rd.
		Assert.Equal(new[] { 4, 1, 2, 3 }, data.positions);
	}

	[Fact]
	public void LapTimesKeepTheBestLapAndThePlayerFinishesAfterTheLastLap()
	{
		PlayerData p = race().pData;
		wait(1);
		float first = p.lapTime;
		p.lap = 2;
		wait(0.5f);
		// The 0.5 s second lap then replaces the longer first lap as best, and lapTime restarts
		// with each lap.
		Assert.Equal(first, p.bestLap, 0.05);
		p.lap = 3;
		wait(1);
		Assert.Equal(0.5, p.bestLap, 0.05);
		Assert.Equal(1, p.lapTime, 0.05);
		// Lap 4 of 3 finishes the race, and raceTime stays fixed after that.
		p.lap = 4;
		wait(0);
		Assert.True(Globals.playerFinished);
		float time = p.raceTime;
		wait(1);
		Assert.Equal(time, p.raceTime);
		Assert.Equal(0.5, p.bestLap, 0.05);
	}

	[Fact]
	public void TimeTrialClockCountsDownTurnsRedAndEndsTheRace()
	{
		Application.LoadLevel("Level1");
		wait(0);
		RaceData data = find("WaypointMaster").GetComponent<RaceData>();
		data.raceType = RaceData.RaceType.TimeTrial;
		// The clock starts at 16 s, turns red between 0.9 s and 1.1 s into this check, then stops
		// at 0 and ends the race.
		data.raceTime = 16;
		wait(3.6f);
		Assert.Null(find(InGame + "Place"));
		Assert.Equal("Level 1: Time trial", Globals.raceInfo);
		UILabel clock = find(InGame + "Time/lblPlayerTime").GetComponent<UILabel>();
		wait(0.9f);
		Assert.NotEqual(Color.red, clock.color);
		wait(0.2f);
		Assert.Equal(Color.red, clock.color);
		Assert.Equal(MathExt.formatTime(data.raceTime), clock.text);
		Assert.False(Globals.playerFinished);
		wait(15);
		Assert.Equal(0, data.raceTime);
		Assert.True(Globals.playerFinished);
	}

	[Fact]
	public void PauseOnlyWhileRacingEasesTimeAndResumeRestoresIt()
	{
		load("Level1");
		// Escape before the race starts does not pause.
		key(KeyCode.Escape, 0.1f);
		Assert.False(Globals.paused());
		MCar car = race();
		key(KeyCode.P, 0.1f);
		Assert.True(Globals.paused());
		// Time scale eases down, still partway after 0.1 s and 0 by 0.3 s.
		Assert.InRange(Time.timeScale, 0.1f, 0.9f);
		wait(0.2f);
		Assert.Equal(0, Time.timeScale);
		// The menu sits at z 1026 while paused and goes back to -1 on resume.
		Assert.Equal(1026, find(Anchor + "Menu").transform.localPosition.z);
		click(Anchor + "Menu/Resume");
		wait(0);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(-1, find(Anchor + "Menu").transform.localPosition.z);
		// Once the player has finished, Escape no longer pauses.
		car.pData.lap = 4;
		wait(0);
		key(KeyCode.Escape, 0.1f);
		Assert.False(Globals.paused());
	}

	[Fact]
	public void PauseMenuRestartsGoesBackSkipsAndTogglesSound()
	{
		race();
		click(Anchor + "Menu/soundToggle");
		Assert.Equal("Sound: OFF", label(Anchor + "Menu/soundToggle/Label"));
		Assert.False(Globals.soundEnabled);
		click(Anchor + "Menu/NextRace");
		wait(0.1f);
		Assert.Equal("Level2", Application.loadedLevelName);
		click(Anchor + "Menu/RestertRace");
		Assert.True(printed("Animator BoolClose False"));
		wait(0.1f);
		Assert.Equal("Level2", Application.loadedLevelName);
		Globals.pause();
		wait(0.5f);
		click(Anchor + "Menu/BackToMain");
		// BackToMain sets time scale back to 1 at once, even while paused.
		Assert.Equal(1, Time.timeScale);
		wait(0.1f);
		Assert.Equal("FrontScreen", Application.loadedLevelName);
	}

	[Fact]
	public void KeysSkipLevelsWithinOneToNineAndToggleAutopilot()
	{
		MCar car = race();
		key(KeyCode.B);
		Assert.False(car.is_player);
		// Levels stay within 1 to 9. F2 at level 1 keeps Level1 loaded, and F1 at level 9 loads
		// nothing.
		key(KeyCode.F2, 0.1f);
		Assert.Equal("Level1", Application.loadedLevelName);
		key(KeyCode.F1, 0.1f);
		Assert.Equal("Level2", Application.loadedLevelName);
		key(KeyCode.F2, 0.1f);
		Assert.Equal("Level1", Application.loadedLevelName);
		Globals.level = 9;
		key(KeyCode.F1, 0.1f);
		Assert.Equal(9, Globals.level);
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void NotificationShowsTextColourAndSoundWhenEnabled()
	{
		race();
		Globals._inGameGui.DisplayNotification("Best lap!", Color.green);
		Assert.Equal("Best lap!", label(Anchor + "Notification/Notif/Label"));
		Assert.Equal(Color.green, find(Anchor + "Notification/Notif/Label").GetComponent<UILabel>().color);
		Assert.True(printed("Animation Notif plays\nPlayOneShot sndNotification 0.4"));
		Globals.soundEnabled = false;
		Globals._inGameGui.DisplayNotification("Quiet", Color.red);
		// With sound off, only the earlier notification sound is logged.
		Assert.Single(output.ToString().Split('\n'), l => l.Contains("sndNotification"));
	}

	[Fact]
	public void NitroLinesSpinAndResetAndSoundsPlayAtTheirVolumes()
	{
		race();
		Transform lines = find(Anchor + "NitroFx/lines").transform;
		find("_InGameGUI").SendMessage("updateNitroLines", 1f);
		Assert.Equal(180, lines.localEulerAngles.y);
		find("_InGameGUI").SendMessage("disableNitroLines");
		Assert.Equal(new Vector3(0, 180, 0).ToString(), lines.localEulerAngles.ToString());
		foreach (inGameGui.sfxEnum sfx in new[] { inGameGui.sfxEnum.lostrace, inGameGui.sfxEnum.nitro, inGameGui.sfxEnum.repair })
			Globals._inGameGui.playSFX(sfx);
		Assert.True(printed("PlayOneShot sndLooser 1\nPlayOneShot sndPickupNitro 0.5\nPlayOneShot sndPickupRepair 0.8"));
	}

	[Fact]
	public void MinimapFollowsThePlayerAndShowsNearRivalsOnly()
	{
		race();
		find("Player").transform.localPosition = new Vector3(200, 0, 400);
		find("Player").transform.localEulerAngles = new Vector3(0, 90, 0);
		// AI1 is 100 units away and is drawn. AI2 is 191 units away and is hidden.
		find("AI1").transform.localPosition = new Vector3(200, 0, 500);
		find("AI2").transform.localPosition = new Vector3(200, 0, 591);
		wait(0);
		Transform minimap = find(InGame + "Minimap").transform;
		Material map = minimap.FindChild("circle").renderer.material;
		Assert.Equal("RacePath1", map.mainTexture.name);
		Assert.Equal("(0.475, 0.575) (0.25, 0.25)", map.textureOffset + " " + map.textureScale);
		Assert.Equal(270, minimap.FindChild("circle").localEulerAngles.z, 3);
		Assert.Equal(5.3, minimap.FindChild("ai1").localPosition.x, 3);
		Assert.Equal(0, minimap.FindChild("ai1").localPosition.y, 3);
		Assert.True(minimap.FindChild("ai1").renderer.enabled);
		Assert.False(minimap.FindChild("ai2").renderer.enabled);
	}

	[Fact]
	public void SpeedometerWheelAndAlignedGuiFollowTheCarAndScreen()
	{
		race().forwardSpeed = -65;
		Transform wheel = find("Player/wheel").transform;
		float x = wheel.localEulerAngles.x;
		wait(0.5f);
		// A speed of -65 turns the needle to 270, and in 0.5 s the wheel turns 150 degrees.
		Assert.Equal(270, find(InGame + "Speedometer/Needle").transform.localEulerAngles.z, 3);
		Assert.Equal((x + 150) % 360, wheel.localEulerAngles.x, 2);
		Assert.Equal(3.5726, find(InGame + "Speedometer").transform.localPosition.x, 3);
	}
}
