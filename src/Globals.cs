/*
 * Keeps state in statics, which outlast Engine's scene swaps: the level, race flags that RaceData
 * resets on Awake, and a pause flag. Starting a race always loads LoadingScreen, which reads
 * loadingFrontScreen and level to pick the next scene.
 */
using UnityEngine;

public static class Globals
{
	public static int level = 1;
	public static bool soundEnabled = true;
	public static bool loadingFrontScreen;
	public static inGameGui _inGameGui;
	public static string raceInfo;
	public static bool raceIsOn;
	public static bool playerFinished;
	public static bool slomo;
	public static bool introCameraView;
	public static int numberOfPlayers;
	public static int numberOfLaps;
	private static bool isPaused;

	public static void StartRace()
	{
		loadingFrontScreen = false;
		Application.LoadLevel("LoadingScreen");
	}

	public static void restartRace()
	{
		unpause(true);
		StartRace();
	}

	public static void startRace()
	{
		raceIsOn = true;
		playerFinished = false;
	}

	public static void pause()
	{
		isPaused = true;
	}

	public static void unpause(bool instant)
	{
		isPaused = false;
		// Without instant, the flag clears but timeScale is left as it is.
		if (instant)
			Time.timeScale = 1;
	}

	public static bool paused()
	{
		return isPaused;
	}

	public static Texture getRacePathTex()
	{
		return Resources.Load("RacePath" + level) as Texture;
	}
}
