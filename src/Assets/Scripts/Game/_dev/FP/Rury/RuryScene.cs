/*
 * Sends surface clicks to the hero's NPC controller only after ControllerRury.CanMove accepts the
 * hit collider, stopping any running cutscene first. On Start the follower is snapped to its
 * target.
 */
using UnityEngine;

public class RuryScene : AdventureScene
{
	public ControllerRury controller;
	public SwietlikTheFollower follower;

	/// <summary>
	/// Acts only on the press phase, with a hero and controller present and cutscenes allowed.
	/// </summary>
	protected override void OnSurfaceInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if(inputPhase == InputPhase.InputEntered)
		{
			if(CurrentHero != null && CurrentHero.NPCController != null && CanPlayCutscene)
			{
				if(controller.CanMove(TraceCollider.Instance.Hit.collider))
				{
					cutsceneScript.StopCutscene();
					CurrentHero.NPCController.OnNavMeshClicked(TraceCollider.Instance.Hit.point);
				}
			}
		}
	}

	protected override void OnSurfaceUnderInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if(inputPhase == InputPhase.InputEntered)
		{
			if(CurrentHero != null && CurrentHero.NPCController != null && CanPlayCutscene)
			{
				if(controller.CanMove(TraceCollider.Instance.Hit.collider))
				{
					cutsceneScript.StopCutscene();
					CurrentHero.NPCController.OnUnderClicked(TraceCollider.Instance.Hit.point);
				}
			}
		}
	}

    public override void Start()
    {
        base.Start();
        follower.SetOnTarget();
    }
}
