/*
 * Switches emission on and off for every linked particle system; stopping only disables emission,
 * so particles already emitted live out their lifetime.
 */
using UnityEngine;

public class KranParticle : MonoBehaviour
{
	public ParticleSystem[] particle;

	public void StartParticle()
	{
		for (int i = 0; i < particle.Length; i++)
		{
			particle[i].enableEmission = true;
			particle[i].Play();
		}
	}

	public void StopParticle()
	{
		for (int i = 0; i < particle.Length; i++)
			particle[i].enableEmission = false;
	}
}
