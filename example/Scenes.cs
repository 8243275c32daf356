/*
 * Builds each scene's objects in code. register files one builder per scene name in Engine.scenes,
 * which Frame runs after a LoadLevel, and all nine levels share one builder. Builders name objects
 * by slash paths: at makes any missing object along the path and caches it under its full path,
 * and add puts a component on it. The cache is emptied before each build.
 */
using System.Collections.Generic;
using UnityEngine;

// The engine's scenes, built in code in their plainest layout, with the names the scripts look up.
public static class Scenes
{
	private static Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();

	public static void register()
	{
		Engine.scenes["FrontScreen"] = scene(FrontScreen);
		Engine.scenes["LoadingScreen"] = scene(() => add<LoadingScreen>("LoadingScreen"));
		for (int i = 1; i <= 9; i++)
			Engine.scenes["Level" + i] = scene(Level);
	}

	private static System.Action scene(System.Action build)
	{
		// Without the clear, a rebuild would hand back the previous scene's objects, which the
		// load has just destroyed.
		return () => { made.Clear(); build(); };
	}

	// the object at path, made with the objects above it when the scene does not hold it yet
	private static GameObject at(string path)
	{
		GameObject g;
		if (made.TryGetValue(path, out g))
			return g;
		// For a root there is no slash, so i is -1, no parent is made and the whole path is the
		// name; for A/B/C, A and then A/B are made first.
		int i = path.LastIndexOf('/');
		GameObject parent = i > 0 ? at(path.Substring(0, i)) : null;
		g = new GameObject(path.Substring(i + 1));
		if (parent)
			g.transform.parent = parent.transform;
		return made[path] = g;
	}

	private static T add<T>(string path) where T : Component, new()
	{
		return at(path).AddComponent<T>();
	}

	private static void FrontScreen()
	{
		LabelHolder holder = add<LabelHolder>("UIRoot");
		foreach (string button in "choosing/NextCar choosing/PrevCar choosing/NextColor choosing/PrevColor choosing/StartRace choosing/MoreGames newOrContinue/StartNew newOrContinue/Continue".Split(' '))
		{
			string path = "UIRoot/Camera/Anchor/Panel/" + button, name = button.Substring(button.IndexOf('/') + 1);
			// The text after the first slash names both the carMenu value, e.g. NextColor, and the
			// label's translation key. A name with no such enum value makes Enum.Parse throw.
			add<carSelectionMenu>(path).action = (carSelectionMenu.carMenu)System.Enum.Parse(typeof(carSelectionMenu.carMenu), name);
			holder.AddLabel(new LabelTranslationDetails(name, add<UILabel>(path + "/Label")));
		}
		// Parks the new-or-continue panel at z -1000, the same position the tests expect of the
		// choosing panel once it is hidden.
		at("UIRoot/Camera/Anchor/Panel/newOrContinue").transform.localPosition = new Vector3(0, 0, -1000);

		BikeSelectionRoom room = add<BikeSelectionRoom>("FrontScreenGuiCamera");
		room.models = new[] { at("FrontScreenGuiCamera/Car1"), at("FrontScreenGuiCamera/Car2"), at("FrontScreenGuiCamera/Car3") };
		// ShowModel reads the selected model's Renderer, and any model can be selected, so each
		// model needs one.
		foreach (GameObject model in room.models)
			model.AddComponent<Renderer>();
		room.colors = new[] { Color.red, Color.green, new Color(0, 0, 1) };

		AdvertLoadingCode advert = add<AdvertLoadingCode>("AdvertLoading");
		advert.Loading_AdvertScreen = at("AdvertLoading/Loading_AdvertScreen");
		advert.Loading_AdvertScreen.SetActive(false);
		advert.Advert_Animator = advert.Loading_AdvertScreen.AddComponent<Animator>();

		ExitPanel exit = add<ExitPanel>("ExitPanel");
		exit.ExitPanelObj = at("ExitPanel/Panel");
		exit.ExitPanelObj.SetActive(false);
	}

	private static void Level()
	{
		const string anchor = "_InGameGUI/Camera/Anchor/", inGame = anchor + "InGame/";
		at("WaypointMaster").tag = "WaypointMaster";
		RaceData race = add<RaceData>("WaypointMaster");
		race.players = new[] { add<MCar>("Player"), add<MCar>("AI1"), add<MCar>("AI2") };
		race.players[0].is_player = true;
		add<wheelRotatingAnim>("Player/wheel");

		inGameGui gui = add<inGameGui>("_InGameGUI");
		add<AudioSource>("_InGameGUI");
		// Every AudioClip field gets a clip named after the field, so the PlayOneShot log line
		// shows which field was played.
		foreach (System.Reflection.FieldInfo f in typeof(inGameGui).GetFields())
			if (f.FieldType == typeof(AudioClip))
				f.SetValue(gui, new AudioClip { name = f.Name });

		add<UILabel>(anchor + "PredRace/RaceInfo");
		add<UISprite>(anchor + "PredRace/flash");
		// A label such as Place/lblPos is made under InGame/Place but is stored, as a Transform,
		// in the field named after its last part, lblPos.
		foreach (string label in "lblTime lblLapTime lblBest lblDamage lblPlayerLap lblNitro Place/lblPos Place/lblPosSuf Place/lblPosTotal Time/lblPlayerTime".Split(' '))
			typeof(inGameGui).GetField(label.Substring(label.IndexOf('/') + 1)).SetValue(gui, add<UILabel>(inGame + label).transform);
		gui.DamageBg = add<UISprite>(inGame + "DamageBg");
		add<gpsMinimap>(inGame + "Minimap");
		foreach (string dot in new[] { "circle", "ai1", "ai2" })
			add<Renderer>(inGame + "Minimap/" + dot);
		cameraGuiAllign allign = add<cameraGuiAllign>(inGame + "Speedometer");
		allign.doHorisontal = true;
		allign.horisontal = 0.8f;
		allign.transform.localPosition = new Vector3(0, 0, 10);
		add<spdMeter>(inGame + "Speedometer/Needle");

		add<Animation>(anchor + "Countdown");
		add<Animation>(anchor + "Notification/Notif");
		add<UILabel>(anchor + "Notification/Notif/Label");
		at(anchor + "NitroFx/lines");

		gui._inGameMenu = at(anchor + "Menu").transform;
		gui.predRaceHolder = at(anchor + "PredRace").transform;
		gui.gameGuiHolder = at(anchor + "InGame").transform;
		gui._inGameMenu.localPosition = new Vector3(0, 0, -1);
		foreach (string button in new[] { "Resume", "RestertRace", "BackToMain", "NextRace", "soundToggle" })
			add<inGameButtonActions>(anchor + "Menu/" + button).action = (inGameButtonActions.carMenu)System.Enum.Parse(typeof(inGameButtonActions.carMenu), button);
		add<UILabel>(anchor + "Menu/soundToggle/Label");
	}
}
