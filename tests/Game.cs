using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes on the stand-in engine, from a fresh start each test.
public abstract class Game
{
	/// <summary>
	/// Paths are rooted at the scene hierarchy, so every test depends on these object names.
	/// </summary>
	protected const string Menu = "UIRoot/Camera/Anchor/Panel/", Anchor = "_InGameGUI/Camera/Anchor/", InGame = Anchor + "InGame/";
	protected StringWriter output = new StringWriter();

	protected Game()
	{
		// Iterates a copy so destroying objects cannot change the collection mid-loop.
		foreach (GameObject g in Engine.objects.ToArray())
			UnityEngine.Object.Destroy(g);
		// Static state survives between tests, which is also why tests run one at a time.
		AdvertLoadingCode.Instance = null;
		Globals.level = 1;
		Globals.soundEnabled = true;
		Globals.loadingFrontScreen = false;
		Globals.unpause(true);
		Scenes.register();
		// Sound and animation calls are written to the console, and printed() searches this
		// capture.
		Console.SetOut(output);
	}

	protected void load(string scene)
	{
		Application.LoadLevel(scene);
		wait(0);
		wait(0);
	}

	// from the menu to the green light; returns the player's car
	protected MCar race()
	{
		load("FrontScreen");
		click(Menu + "choosing/StartRace");
		wait(4);
		return find("Player").GetComponent<MCar>();
	}

	protected void wait(float seconds)
	{
		// 30 frames per second, and never fewer than one: wait(0.5f) runs 15 frames, wait(0) runs
		// 1.
		for (int i = Math.Max(1, (int)Math.Round(seconds * 30)); i > 0; i--)
			Engine.Frame();
	}

	protected void key(KeyCode key, float seconds = 0)
	{
		Input.keys.Add(key);
		wait(seconds);
	}

	protected GameObject find(string path) { return GameObject.Find(path); }
	protected void click(string path) { find(path).SendMessage("OnClick"); }
	protected string label(string path) { return find(path).GetComponent<UILabel>().text; }
	protected bool printed(string text) { return output.ToString().Contains(text); }
}
