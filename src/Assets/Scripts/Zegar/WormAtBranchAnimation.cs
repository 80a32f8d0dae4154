/*
 * Loops the "Idle" clip by replaying it from the finish event registered in Awake.
 */
using UnityEngine;

internal class WormAtBranchAnimation : AnimationHandler
{
	public const string CLIP_IDLE = "Idle";

	public override void Awake()
	{
		base.Awake();
		BuildOnFinishedEvent("Idle", "OnIdleFinished", 1f);
	}

	private void OnIdleFinished()
	{
		PlayClip("Idle");
	}
}
