/*
 * Volume tracks twice the particle start alpha, so 0.3 gives 0.6.
 */
using UnityEngine;

public class FireAudio : MonoBehaviour 
{
	void Update()
	{
		audio.volume = particleSystem.startColor.a * 2;
	}
}
