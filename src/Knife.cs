/*
 * On touching a collider tagged Zombie, plays that zombie's blood effect and starts its death
 * coroutine.
 */
using UnityEngine;

public class Knife : MonoBehaviour {
	
	Zombie z;
	
	void OnTriggerEnter (Collider other)
    {
		if(other.tag == "Zombie")
		{
			z = other.gameObject.GetComponent<Zombie>();
			z.PlayBlood();
        	z.StartCoroutine(z.Die());
		}
    }
}
