/*
 * Two-stage part. An adventure swipe sets DoPolowy, and a later Activate opens it fully, marks it
 * Otwarte and, once its animation stops, activates the zapadka. Activate in any other state only
 * schedules a machine reset.
 */
using UnityEngine;
using System.Collections;

public class BawialniaKuchenka : BawialniaBasic {
	
	public AnimationClip clipOpenHalf;
	public AnimationClip clipOpenFull;
	
	public enum State
	{
		Zamkniete,
		DoPolowy,
		Otwarte
	}
	
	public State state = State.Zamkniete;
	
	public BawialniaZapadka zapadka;
	
	public override void Activate()
	{
		if (state == State.DoPolowy)
		{
			((SoundPlayer)GetComponent(typeof(SoundPlayer))).Play();
			animation.Play(clipOpenFull.name);
			state = State.Otwarte;
			StartCoroutine("TouchNext");
			// With the sruba rotated, a machine reset is also scheduled two seconds later.
			if (machine.sruba.rotated)
			{
				Invoke("WaitReset", 2);
			}
		}
		else
		{
			Invoke("WaitReset", 2);
		}
	}
	
	void WaitReset()
	{
		machine.ResetAnim();
	}
	
	IEnumerator TouchNext()
	{
		while(animation.isPlaying)
		{
			yield return 0;
		}
		
		zapadka.Activate();
		StopCoroutine("TouchNext");
		yield return 0;
	}

	
	public override void ResetAnim ()
	{
		// Reset returns to DoPolowy, not Zamkniete, so the half-open step stays done.
		if (state == State.Otwarte)
		{
			base.ResetAnim ();
			state = State.DoPolowy;
		}
	}
}
