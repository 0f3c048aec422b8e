/*
 * Passes bullet hits on this head trigger to HeadShot on the assigned zombie's Zombie component.
 */
using UnityEngine;

public class ZombieHead : MonoBehaviour {
	
	Zombie z;
	
	public GameObject zombie;
	
	void OnTriggerEnter (Collider other)
    {
		if(other.gameObject.tag == "Bullet")
		{
			z.HeadShot();
		}
    }
	
	// Use this for initialization
	void Start () 
	{
		z = zombie.GetComponent<Zombie>();
	}
}
