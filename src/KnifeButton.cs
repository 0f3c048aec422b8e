/*
 * A click starts the Knife coroutine on the player's Client, so the Client object hosts it.
 */
using UnityEngine;

public class KnifeButton : MonoBehaviour {
	
	Client c;
	
	public GameObject player;
	
	void OnClick()
	{
		c.StartCoroutine(c.Knife());
	}
	
	// Use this for initialization
	void Start () 
	{
		c = player.GetComponent<Client>();
	}
}
