/*
 * Drives Violett along two curve paths, first up a ladder and then onto the coast.
 * MoveViolettOnLader must run first, because it sets mover, which JumpOnCoast reuses. Each phase
 * subscribes handlers to NPCController and CurvePathMover events. Animator updates step the mover,
 * waypoint arrivals choose a CustomAnimation code, and object updates push that code to the
 * Animator. At the end of each path the handlers change over: the ladder path ends in cutscene 45,
 * and the coast path ends in BackToNormal2, which plays cutscene 46 and returns control.
 */
using System;
using UnityEngine;

public class LazienkaDrabina : AdventureItem
{
	public GameObject sequence;

	public NPCController violett;

	public Transform parent;

	public CurvePaths curve;

	public CurvePaths curve2;

	private CurvePathMover mover;

	/// <summary>
	/// Hash of the Animator's "CustomAnimation" integer parameter.
	/// </summary>
	private int customAnimationId;

	/// <summary>
	/// Pending animation code. OnObjectUpdate writes it to the Animator every object update.
	/// </summary>
	private int customAnimation;

	public void MoveViolettOnLader(string dumbS, int dumbI)
	{
		// Pins the curve's first waypoint to Violett's current position and its last waypoint to
		// the parent, so the path always starts where she stands.
		this.curve.waypoints[0].transform.position = this.violett.transform.position;
		this.curve.waypoints[this.curve.waypoints.Count - 1].transform.position = this.parent.transform.position;
		this.mover = this.violett.GetComponent<CurvePathMover>();
		this.violett.Reset();
		this.violett.DisableController();
		// Each subscription here must be matched by a removal in JumpOnCoast; otherwise the
		// first-phase handlers keep stepping the mover.
		this.violett.AnimatorUpdated += new NPCController.AnimatorUpdateEventHandler(this.OnAnimationUpdate);
		this.violett.ObjectUpdated += new NPCController.GameObjectUpdateEventHandler(this.OnObjectUpdate);
		this.mover.Reached += new CurvePathMover.ReachedEventHandler(this.ReachedNode);
		this.mover.curvePaths.Add(this.curve);
		this.mover.looker.enabled = true;
		this.mover.looker.onlyY = true;
		this.mover.looker.reverse = true;
		this.customAnimationId = Animator.StringToHash("CustomAnimation");
		this.customAnimation = 29;
		this.violett.Animator.SetInteger(this.customAnimationId, this.customAnimation);
	}

	public void ReachedNode()
	{
		// A null curvePath means the mover has finished the path.
		if (this.mover.curvePath == null)
		{
			this.violett.transform.parent = this.parent.transform;
			this.sequence.animation.Play("SwimSeqenceBack");
			this.customAnimation = 1;
			this.violett.Animator.SetInteger(this.customAnimationId, this.customAnimation);
			CutsceneManager.Instance.PlayCutsceneChecked(45, true);
		}
		else
		{
			// Waypoint index 2 switches to code 28 with normal facing, and index 4 to code 27 with
			// reversed facing. Other indices keep the current code.
			int num = this.mover.curvePath.waypoints.IndexOf(this.mover.GetCurentWaypoint);
			switch (num)
			{
			case 2:
				this.mover.looker.reverse = false;
				this.customAnimation = 28;
				break;
			case 4:
				this.mover.looker.reverse = true;
				this.customAnimation = 27;
				break;
			}
		}
	}

	public void OnAnimationUpdate()
	{
		this.mover.MakeMove();
	}

	private void OnObjectUpdate()
	{
		// Once the Animator is entering a state tagged "custom", the code is reset to 0, so the
		// parameter starts that animation only once.
		if (this.violett.Animator.GetNextAnimatorStateInfo(0).IsTag("custom"))
		{
			this.customAnimation = 0;
		}
		this.violett.Animator.SetInteger(this.customAnimationId, this.customAnimation);
	}

	public void JumpOnCoast(string dumbS, int dumbI)
	{
		this.curve2.waypoints[0].transform.position = this.violett.transform.position;
		// Removing with new delegate instances works because delegates compare equal by target and
		// method.
		this.violett.AnimatorUpdated -= new NPCController.AnimatorUpdateEventHandler(this.OnAnimationUpdate);
		this.violett.ObjectUpdated -= new NPCController.GameObjectUpdateEventHandler(this.OnObjectUpdate);
		this.mover.Reached -= new CurvePathMover.ReachedEventHandler(this.ReachedNode);
		this.violett.AnimatorUpdated += new NPCController.AnimatorUpdateEventHandler(this.OnAnimationUpdate2);
		this.violett.ObjectUpdated += new NPCController.GameObjectUpdateEventHandler(this.OnObjectUpdate2);
		this.mover.Reached += new CurvePathMover.ReachedEventHandler(this.ReachedNode2);
		// Relies on mover being set by MoveViolettOnLader.
		this.mover.curvePaths.Add(this.curve2);
		this.mover.looker.enabled = true;
		this.mover.looker.onlyY = true;
		this.mover.looker.reverse = true;
		this.customAnimationId = Animator.StringToHash("CustomAnimation");
		this.customAnimation = 27;
		this.violett.Animator.SetInteger(this.customAnimationId, this.customAnimation);
	}

	public void ReachedNode2()
	{
		if (this.mover.curvePath == null)
		{
			// Unparents Violett from the ladder parent set in ReachedNode.
			this.violett.transform.parent = null;
			this.customAnimation = 1;
			this.violett.Animator.SetInteger(this.customAnimationId, this.customAnimation);
			// The 0.5 s delay lets code 1 reach the Animator before control returns.
			base.Invoke("BackToNormal2", 0.5f);
		}
	}

	public void OnAnimationUpdate2()
	{
		this.mover.MakeMove();
	}

	private void OnObjectUpdate2()
	{
		if (this.violett.Animator.GetNextAnimatorStateInfo(0).IsTag("custom"))
		{
			this.customAnimation = 0;
		}
		this.violett.Animator.SetInteger(this.customAnimationId, this.customAnimation);
	}

	public void BackToNormal2()
	{
		CutsceneManager.Instance.PlayCutsceneChecked(46, true);
		this.violett.AnimatorUpdated -= new NPCController.AnimatorUpdateEventHandler(this.OnAnimationUpdate2);
		this.violett.ObjectUpdated -= new NPCController.GameObjectUpdateEventHandler(this.OnObjectUpdate2);
		this.violett.EnableController();
		this.mover.Reached -= new CurvePathMover.ReachedEventHandler(this.ReachedNode2);
		this.mover.looker.enabled = true;
		// onlyY is turned off, whereas both path phases set it on.
		this.mover.looker.onlyY = false;
	}
}
