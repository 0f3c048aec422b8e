/*
 * Resets time scale, then reloads the asylum scene if its level object exists, and the demo scene
 * otherwise.
 */
using UnityEngine;

public class PauseRetryButton : MonoBehaviour {
	void OnClick()
	{
		Time.timeScale = 1;
		
		if(GameObject.Find("Asylum Level") != null)
		{
			Application.LoadLevel("Asylum Scene");
		}
		
		else
		{
			Application.LoadLevel("Demo Scene");
		}
	}
}
