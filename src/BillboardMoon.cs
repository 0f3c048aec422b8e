using UnityEngine;

public class BillboardMoon : MonoBehaviour {
	
	public GameObject cam;
	
	// Update is called once per frame
	void Update () {
  		// Turns the moon toward the camera every frame, like a billboard.
  		transform.LookAt(cam.transform);
	}
}
