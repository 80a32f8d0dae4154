/*
 * Waypoint operation that emits 30 particles, plays soundstring as a sound effect and shows cien.
 */
using UnityEngine;

public class CzajnikSoundOperation  : WayPointOperations
{
	public ParticleSystem particle;
	public string soundstring;
	public GameObject cien;

	public override void ExecuteOperations ()
	{
		base.ExecuteOperations ();
		
		particle.Emit(30);
		SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx,soundstring);
		cien.SetActive(true);
	}

}
