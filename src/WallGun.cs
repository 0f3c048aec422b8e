/*
 * While Player stays inside, sends this object's name to WallGunInteration each physics step; any
 * collider leaving resets the interaction GUI.
 */
using UnityEngine;

public class WallGun : MonoBehaviour {
	
	Client c;
	
	public GameObject player;
	
	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.name == "Player")
		{
			c.WallGunInteration(gameObject.name);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		c.ResetInteractionGUI();
	}
	
	// Use this for initialization
	void Start () 
	{
		c = player.GetComponent<Client>();
	}
}
