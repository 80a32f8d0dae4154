/*
 * Activate starts particle emission, the sound, the clip and lig; Deactivate stops emission and
 * hides lig.
 */
using UnityEngine;

public class BawialniaRakieta : BawialniaBasic {
	
	public AnimationClip clip;
	
	public ParticleSystem particle;
	public GameObject lig;
	
	public override void Activate()
	{
		particle.enableEmission = true;
		((SoundPlayer)GetComponent(typeof(SoundPlayer))).Play();
		animation.Play(clip.name);
		lig.SetActive(true);
	}
	
	public void Deactivate()
	{
		particle.enableEmission = false;
		lig.SetActive(false);
	}
}
