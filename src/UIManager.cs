using UnityEngine;

public class UIManager : MonoBehaviour {
	
	public GameObject uiRoot;
	
	// Use this for initialization
	void Start () 
	{
		// Activated at Start, so the UI root may be saved inactive in the scene.
		uiRoot.SetActive(true);
	}
}
