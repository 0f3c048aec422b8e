/*
 * Each frame, asks every listed ParticleHelper to step whichever of alpha, emission, intensity and
 * range its flags enable; the four checks are independent.
 */
using UnityEngine;
using System.Collections.Generic;

public class Fire : MonoBehaviour {
	
	public List<ParticleHelper> particles;
	
	void Update () 
	{
		foreach(ParticleHelper ps in particles)
		{
			if(ps.varyAlpha == true)
			{
				ps.IncreaseAlpha();
			}		
			
			if(ps.varyEmission == true)
			{
				ps.IncreaseEmission();
			}	
			
				
			if(ps.varyIntensity == true)
			{
				ps.IncreaseIntensity();
			}
				
			if(ps.varyRange == true)
			{
				ps.IncreaseRange();
			}
		}
	}
}
