/*
 * Resets the time scale, which persists across scene loads, to 1, then loads the main menu.
 */
using UnityEngine;

public class PauseMainMenuButton : MonoBehaviour {
	void OnClick()
	{
		Time.timeScale = 1;
		Application.LoadLevel("Main Menu");
	}
}
