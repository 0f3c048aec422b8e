/*
 * Forwards a click to Interact on the player's Client, cached in Start.
 */
using UnityEngine;

public class InteractionButton : MonoBehaviour {
	
	Client c;
	
	public GameObject player;
	
	void OnClick()
	{
		c.Interact();
	}
	
	// Use this for initialization
	void Start () 
	{
		c = player.GetComponent<Client>();
	}
}
