/*
 * A click starts the Reload coroutine on the player's Client, and a double click calls
 * SwitchWeapon.
 */
using UnityEngine;

public class ReloadButton : MonoBehaviour {
	
	Client c;
	
	public GameObject player;
	
	void OnClick()
	{
		c.StartCoroutine(c.Reload());
	}
	
	void OnDoubleClick()
	{
		c.SwitchWeapon();
	}
	
	// Use this for initialization
	void Start () 
	{
		c = player.GetComponent<Client>();
	}
}
