/*
 * Machine part that plays its clip when activated.
 */
using UnityEngine;

public class BawialniaDonica : BawialniaBasic {
	
	public AnimationClip clip;
	
	public override void Activate()
	{
		animation.Play(clip.name);
	}
}
