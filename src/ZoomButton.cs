/*
 * Forwards a click to Zoom on the player's Client, which Start caches.
 */
using UnityEngine;

public class ZoomButton : MonoBehaviour {
	
	Client c;
	
	public GameObject player;
	
	void OnClick()
	{
		c.Zoom();
	}
	
	// Use this for initialization
	void Start () 
	{
		c = player.GetComponent<Client>();
	}
}
