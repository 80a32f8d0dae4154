/*
 * Moves Violett on and off a raft. MoveViolettOnRaft parents her to the raft and plays the
 * sequence. MoveViolettOnLader unparents her and starts a curve path from her position, with
 * CurvePathMover stepped on each animator update. Waypoint arrivals pick CustomAnimation codes,
 * and OnObjectUpdate pushes the code to the Animator. When the path ends, BackToNormal runs after
 * 0.8 s; it plays cutscene 47, unsubscribes the handlers and re-enables her controller.
 */
using System;
using UnityEngine;

public class LazienkaTratwa : AdventureItem
{
	public GameObject sequence;

	public NPCController violett;

	public Transform parent;

	public CurvePaths curve;

	private CurvePathMover mover;

	private int customAnimationId;

	private int customAnimation;

	public void MoveViolettOnRaft(string dumbS, int dumbI)
	{
		this.violett.DisableController();
		this.violett.transform.parent = this.parent.transform;
		// Zeroes her local position so she stands at the raft parent's origin.
		this.violett.transform.localPosition = Vector3.zero;
		this.sequence.animation.Play();
	}

	public void MoveViolettOnLader(string dumbS, int dumbI)
	{
		this.violett.transform.parent = null;
		this.curve.waypoints[0].transform.position = this.violett.transform.position;
		// The first two waypoints are placed together at her position.
		this.curve.waypoints[1].transform.position = this.violett.transform.position;
		this.mover = this.violett.GetComponent<CurvePathMover>();
		this.violett.AnimatorUpdated += new NPCController.AnimatorUpdateEventHandler(this.OnAnimationUpdate);
		this.violett.ObjectUpdated += new NPCController.GameObjectUpdateEventHandler(this.OnObjectUpdate);
		this.mover.Reached += new CurvePathMover.ReachedEventHandler(this.ReachedNode);
		this.mover.curvePaths.Add(this.curve);
		this.mover.looker.enabled = true;
		this.mover.looker.onlyY = true;
		this.mover.looker.reverse = true;
		this.customAnimationId = Animator.StringToHash("CustomAnimation");
		this.customAnimation = 27;
		this.violett.Animator.SetInteger(this.customAnimationId, this.customAnimation);
	}

	public void ReachedNode()
	{
		if (this.mover.curvePath == null)
		{
			this.customAnimation = 1;
			this.violett.Animator.SetInteger(this.customAnimationId, this.customAnimation);
			// The 0.8 s delay lets code 1 reach the Animator before cleanup.
			base.Invoke("BackToNormal", 0.8f);
		}
		else
		{
			// Waypoint 3 switches to code 26 and waypoint 4 to code 29. Other indices keep the
			// current code.
			int num = this.mover.curvePath.waypoints.IndexOf(this.mover.GetCurentWaypoint);
			if (num != 3)
			{
				if (num == 4)
				{
					this.customAnimation = 29;
				}
			}
			else
			{
				this.customAnimation = 26;
			}
		}
	}

	public void BackToNormal()
	{
		CutsceneManager.Instance.PlayCutsceneChecked(47, true);
		this.violett.EnableController();
		this.violett.AnimatorUpdated -= new NPCController.AnimatorUpdateEventHandler(this.OnAnimationUpdate);
		this.violett.ObjectUpdated -= new NPCController.GameObjectUpdateEventHandler(this.OnObjectUpdate);
		this.mover.Reached -= new CurvePathMover.ReachedEventHandler(this.ReachedNode);
		this.mover.looker.enabled = true;
		this.mover.looker.onlyY = false;
	}

	public void OnAnimationUpdate()
	{
		this.mover.MakeMove();
	}

	private void OnObjectUpdate()
	{
		// Resets the code to 0 once a "custom"-tagged state is next, so each code starts its
		// animation once.
		if (this.violett.Animator.GetNextAnimatorStateInfo(0).IsTag("custom"))
		{
			this.customAnimation = 0;
		}
		this.violett.Animator.SetInteger(this.customAnimationId, this.customAnimation);
	}
}
