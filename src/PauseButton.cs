/*
 * Forwards a click to Pause on the Client that Start finds on player.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {
	
	Client c;
	
	public GameObject player;
	
	void OnClick()
	{
		c.Pause();
	}
	
	// Use this for initialization
	void Start () 
	{
		c = player.GetComponent<Client>();
	}
}
