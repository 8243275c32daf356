/*
 * Handles in-race menu buttons, and the action set in the inspector decides what OnClick does.
 * Resume unpauses. Restart and back-to-main first show the loading advert. Next race raises
 * Globals.level and reloads through the LoadingScreen scene. The sound button flips
 * Globals.soundEnabled, and its child Label shows the current state, set in Start and again after
 * each toggle.
 */
using UnityEngine;

public class inGameButtonActions : MonoBehaviour {
	
	public enum carMenu
	{
		none,
		Resume,
		RestertRace,
		BackToMain,
		NextRace,
        soundToggle
	}
	
	public carMenu action = carMenu.none;

    void Start()
    {
        if (action == carMenu.soundToggle)
        {
            if (Globals.soundEnabled)
                transform.FindChild("Label").GetComponent<UILabel>().text = "Sound: ON";
            else
                transform.FindChild("Label").GetComponent<UILabel>().text = "Sound: OFF";
        }
    }
	
	private void OnClick()
	{
		switch (action) {
			case carMenu.Resume:
				Globals.unpause(false);
				break;
			case carMenu.RestertRace:
				AdvertLoadingCode.Instance.ShowLoading_Advert();
				Globals.restartRace();
				break;
			case carMenu.BackToMain:
				AdvertLoadingCode.Instance.ShowLoading_Advert();
				BackToMain();
				break;
			case carMenu.NextRace:
				// Raises the level with no upper bound here; the level itself is used only by code
				// in Globals and the loading scene.
				Globals.level ++;
				Application.LoadLevel("LoadingScreen");
				break;
            case carMenu.soundToggle:
                ToggleSound();
                break;
		}	
	}
	
	private void BackToMain()
	{
		// The flag is set before the scene load is requested, and unpause(true) still runs
		// afterwards within this same call.
		Globals.loadingFrontScreen = true;
		Application.LoadLevel("LoadingScreen");
		Globals.unpause(true);
	}


    private void ToggleSound()
    {
        Globals.soundEnabled = !Globals.soundEnabled;
        if (Globals.soundEnabled)
            transform.FindChild("Label").GetComponent<UILabel>().text = "Sound: ON";
        else
            transform.FindChild("Label").GetComponent<UILabel>().text = "Sound: OFF";
    }
    
}
