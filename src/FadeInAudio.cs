/*
 * Starts with all audio muted, then sets global volume to fade every frame.
 */
using UnityEngine;

public class FadeInAudio : MonoBehaviour 
{
	void Awake()
	{
		AudioListener.volume = 0;
	}
	
	public float fade;
	
	void Update () 
	{
		AudioListener.volume = fade;
	}
}
