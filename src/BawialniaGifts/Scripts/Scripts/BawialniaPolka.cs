/*
 * Shelf part that plays its clip; the balonik parents its mover to slot.
 */
using UnityEngine;

public class BawialniaPolka : BawialniaBasic {
	
	public AnimationClip clip;
	public Transform slot;
		
	public override void Activate()
	{
		animation.Play(clip.name);
	}
}
