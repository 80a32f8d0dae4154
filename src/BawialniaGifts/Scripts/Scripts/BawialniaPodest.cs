/*
 * Platform that Activate toggles. From Podniesiony it plays clip forward; from Opuszczony it sets
 * the clip to its end and plays it at speed -1. ResetAnim re-enables the collider and marks the
 * platform Podniesiony.
 */
using UnityEngine;

public class BawialniaPodest : BawialniaBasic {

	public enum State
	{
		Podniesiony,
		Opuszczony		
	}
	
	public State state = State.Podniesiony;
	public AnimationClip clip;
	
	public override void Activate()
	{
		switch (state)
		{
		case State.Podniesiony:
			state = State.Opuszczony;
			animation[this.clip.name].speed = 1;
			animation.Play(this.clip.name);
			break;
		case State.Opuszczony:
			state = State.Podniesiony;
			// Reverse playback needs to start from the clip's end.
			animation[this.clip.name].time = this.animation[clip.name].length;
			animation[this.clip.name].speed = -1;
			animation.Play(this.clip.name);
			break;	
		}
	}
	
	public override void ResetAnim ()
	{
		base.ResetAnim ();
		this.collider.enabled = true;
		state = State.Podniesiony;
	}
}
