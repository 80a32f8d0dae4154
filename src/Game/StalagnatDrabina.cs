/*
 * Moves the character along a ladder curve with custom climbing animations. EnterOnLadder takes
 * the character off normal control, sets the climbing animation and, 0.4 s later, hands the up or
 * down curve to the CurvePathMover, which then advances once per animator update. When the mover
 * has no path left, the exit animation plays and variable 30396 drops back to 0 after 0.4 s.
 * EnableController must be called afterwards to restore control and remove the controller and
 * mover handlers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StalagnatDrabina : AdventureItem
{
	
	
	public NPCController npcController;

	public CurvePaths curveUp;
	public CurvePaths curveDown;
	private CurvePathMover curveMover;
	public WayPointOperations ladderOffOperation;

	private int customAnimationId;
	private int customAnimation;
	protected int direction;
	
	public override void OnInitialize()
	{
		base.OnInitialize();
		customAnimationId = Animator.StringToHash("CustomAnimation");
		curveMover = npcController.GetComponent<CurvePathMover>();
	}
	
	public void EnterOnLadder(string s, int direction)
	{
		npcController.Reset();


		npcController.UpdateNormal = false;		
		npcController.AnimatorUpdated += OnAnimationUpdate;
		npcController.ObjectUpdated += OnObjectUpdate;
		
		npcController.DisableController();
		// Variable 30396 stays 1 for the whole climb, from here until ExitFromLadder.
		AdventureManager.Instance.SetVariable(30396, 1);
		
		if (direction == 0)
		{
			// direction 0 climbs with curveUp and animation value 120, other values climb down
			// with curveDown and 136; the curve's first orientation takes the character's facing,
			// and WaitFrame copies it back one frame later.
			curveUp.orientation[0].transform.rotation = npcController.transform.rotation;

			customAnimation = 120;
			ladderOffOperation.ExecuteOperation += LadderOff;
			Invoke("MoveOnLadder", 0.4f);
		}
		else
		{
			curveDown.orientation[0].transform.rotation = npcController.transform.rotation;

			customAnimation = 136;
			Invoke("MoveOnLadder", 0.4f);
		}

		this.direction = direction;

		npcController.Animator.SetInteger(customAnimationId, customAnimation);

		StartCoroutine("WaitFrame");
	}

	private IEnumerator WaitFrame()
	{
		yield return null;

		if (direction == 0)
		{
			npcController.transform.rotation = curveUp.orientation[0].transform.rotation;
		}
		else
		{
			npcController.transform.rotation = curveDown.orientation[0].transform.rotation;
		}
	}

	private void MoveOnLadder()
	{
		curveMover.speedMult = 0.017f;

		if (direction == 0)
		{
			// Moving the first waypoint to the character makes the curve start where the character
			// stands.
			curveUp.waypoints[0].transform.position = npcController.transform.position;
			curveMover.Reached += EndReached;
			curveMover.curvePaths.Add(curveUp);
		}
		else
		{
			curveDown.waypoints[0].transform.position = npcController.transform.position;
			curveMover.Reached += EndReached;
			curveMover.curvePaths.Add(curveDown);
		}
		
		
	}

	private void LadderOff()
	{
		ladderOffOperation.ExecuteOperation -= LadderOff;
		// On the up climb only, the ladderOff operation switches to animation value 137 and
		// unsubscribes itself, so it fires once.
		customAnimation = 137;
	}

	private void EndReached()
	{
		// Acts only when the mover's curvePath is null, so a Reached while a path is still set is
		// ignored.
		if (curveMover.curvePath == null)
		{
			customAnimation = 1;
			Invoke("ExitFromLadder", 0.4f);
		}
	}

	private void ExitFromLadder()
	{
		AdventureManager.Instance.SetVariable(30396, 0);
	}

	public void EnableController(string s, int p)
	{
		npcController.EnableController();
		npcController.AnimatorUpdated -= OnAnimationUpdate;
		npcController.ObjectUpdated -= OnObjectUpdate;
		npcController.UpdateNormal = true;
		
		curveMover.Reached -= EndReached;
	}

	public void OnAnimationUpdate()
	{
		curveMover.MakeMove();
	}

	private void OnObjectUpdate()
	{
		// Once the animator moves into a custom-tagged state, the requested value drops to 0; the
		// value is written on every object update.
		if (npcController.Animator.GetNextAnimatorStateInfo(0).IsTag("custom"))
		{
			customAnimation = 0;
		}
		
		npcController.Animator.SetInteger(customAnimationId, customAnimation);
	}
}
