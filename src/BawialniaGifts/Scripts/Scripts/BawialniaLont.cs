/*
 * Fuse part that plays its burn clip on Activate; ResetAnim also moves the optional mover back to
 * slot's position.
 */
using UnityEngine;

public class BawialniaLont : BawialniaBasic
{

	public AnimationClip clipBurnIt;

	public CurvePathMover mover;

	public Transform slot;

	public override void Activate()
	{
		base.Start();
		animation.Play(clipBurnIt.name);
	}

	public override void ResetAnim()
	{
		base.ResetAnim();
		if (mover != null)
		{
			mover.transform.position = slot.transform.position;
		}
	}

}
