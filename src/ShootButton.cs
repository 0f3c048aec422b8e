/*
 * Forwards a click to Shoot on the player's Client, which Start caches.
 */
using UnityEngine;

public class ShootButton : MonoBehaviour {
	
	Client c;
	
	public GameObject player;
	
	void OnClick()
	{
		c.Shoot();
	}
	
	// Use this for initialization
	void Start () 
	{
		c = player.GetComponent<Client>();
	}
}
