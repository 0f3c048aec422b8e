using UnityEngine;

/// <summary>
/// One part of the fire: its flags choose which of the particle alpha, emission rate, light
/// intensity and light range Fire raises each frame, each by its rate per second up to its maximum.
/// FireAudio reads the alpha set here.
/// </summary>
[System.Serializable]
public class ParticleHelper {
	
	public ParticleSystem particles;
	public Light light;
	
	public bool varyAlpha;
	public bool varyEmission;
	public bool varyIntensity;
	public bool varyRange;
	
	public float maxAlpha;
	public float alphaRate;
	public float maxEmission;
	public float emissionRate;
	public float maxIntensity;
	public float intensityRate;
	public float maxRange;
	public float rangeRate;
	
	/// <summary>
	/// The value raised by rate x Time.deltaTime, never past max.
	/// </summary>
	float Raise(float value, float rate, float max)
	{
		value += rate * Time.deltaTime;
		
		if(value > max)
		{
			value = max;
		}
		
		return value;
	}
	
	public void IncreaseAlpha()
	{
		Color color = particles.startColor;
		color.a = Raise(color.a, alphaRate, maxAlpha);
		particles.startColor = color;
	}
	
	public void IncreaseEmission()
	{
		particles.emissionRate = Raise(particles.emissionRate, emissionRate, maxEmission);
	}
	
	public void IncreaseIntensity()
	{
		light.intensity = Raise(light.intensity, intensityRate, maxIntensity);
	}
	
	public void IncreaseRange()
	{
		light.range = Raise(light.range, rangeRate, maxRange);
	}
}
