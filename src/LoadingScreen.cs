/*
 * On Start, loads either the front screen or the current level's scene.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
	void Start()
	{
		Application.LoadLevel(Globals.loadingFrontScreen ? "FrontScreen" : "Level" + Globals.level);
	}
}
