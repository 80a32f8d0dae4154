/*
 * Screw part: Activate plays its clip and sets rotated, which the kuchenka and balonik check;
 * reset clears it.
 */
using UnityEngine;

public class BawialniaSruba : BawialniaBasic {

	public AnimationClip clipRotate;
	public bool rotated;
	
	public override void Activate()
	{
		animation.Play(clipRotate.name);
		rotated = true;
	}

	public override void ResetAnim ()
	{
		base.ResetAnim ();
		rotated = false;
	}
}
