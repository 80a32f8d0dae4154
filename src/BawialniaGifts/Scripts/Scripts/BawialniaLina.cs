/*
 * Machine part that plays its fall-off clip when activated.
 */
using UnityEngine;

public class BawialniaLina : BawialniaBasic {
	
	public AnimationClip clipFallOff;
	
	public override void Activate()
	{
		animation.Play(clipFallOff.name);
	}
}
