using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A wooden barricade: zombies tear its planks off one at a time, and the player nails them back
/// on for points through the interaction button.
/// </summary>
public class Barricade : MonoBehaviour {
	
	Client c;
	
	public GameObject player;
	
	/// <summary>
	/// The planks; an active plank is nailed on.
	/// </summary>
	public List<GameObject> boards = new List<GameObject>();
	
	/// <summary>
	/// The first plank that is nailed on, or the first that is off; null when there is none.
	/// </summary>
	GameObject FirstBoard(bool nailed)
	{
		foreach(GameObject board in boards)
		{
			if(board.activeSelf == nailed)
			{
				return board;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// One nailed plank comes off; with none left nothing happens.
	/// </summary>
	public void Damage()
	{
		GameObject board = FirstBoard(true);
		
		if(board != null)
		{
			board.SetActive(false);
		}
	}
	
	/// <summary>
	/// Nails one missing plank back on after a moment, for 10 points and the cash sound.
	/// </summary>
	public IEnumerator Repair()
	{
		GameObject board = FirstBoard(false);
		
		if(board != null)
		{
			yield return new WaitForSeconds(0.5f);
			
			board.SetActive(true);
			c.points += 10;
			c.PlayCashSound();
			c.UpdatePoints();
		}
	}
	
	/// <summary>
	/// While the Player stands here and a plank is off, the interaction button offers the repair;
	/// this object's name tells which barricade.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.name == "Player" && FirstBoard(false) != null)
		{
			switch(gameObject.name)
			{
				case "Wood Barricade 1":
				c.currentInteraction = Client.InteractionState.RepairBarricade1;
				break;
				
				case "Wood Barricade 2":
				c.currentInteraction = Client.InteractionState.RepairBarricade2;
				break;
				
				case "Wood Barricade 3":
				c.currentInteraction = Client.InteractionState.RepairBarricade3;
				break;
				
				case "Wood Barricade 4":
				c.currentInteraction = Client.InteractionState.RepairBarricade4;
				break;
				
				case "Wood Barricade 5":
				c.currentInteraction = Client.InteractionState.RepairBarricade5;
				break;
			}
			
			c.interactionButton.SetActive(true);
			c.interactionLabel.text = "Repair Barricade";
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
