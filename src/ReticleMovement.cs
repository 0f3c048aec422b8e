/*
 * Each frame, moves this object to the point where the mouse ray hits the collider named ground,
 * at height 5.
 */
using UnityEngine;

public class ReticleMovement : MonoBehaviour {
	
	void Update () 
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit[] hits = Physics.RaycastAll(ray);
 
		foreach (RaycastHit hit in hits) 
		{
			if(hit.collider.name == "ground")
			{
				transform.position = new Vector3(hit.point.x, 5, hit.point.z);
			}
		}
	}
}
