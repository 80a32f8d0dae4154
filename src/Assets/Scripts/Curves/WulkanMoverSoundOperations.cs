/*
 * At this way point, starts the mover's audio source when playSound is set, and stops it
 * otherwise.
 */
using UnityEngine;

public class WulkanMoverSoundOperations : WayPointOperations {

	public bool playSound;

	public override void ExecuteOperations (CurvePathMover mover )
	{
		base.ExecuteOperations(mover);

		if (playSound)
			mover.audio.Play();
		else
			mover.audio.Stop();
	}
}
