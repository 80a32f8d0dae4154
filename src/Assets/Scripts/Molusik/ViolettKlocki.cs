/*
 * Takes Violett off her normal controller for two scripted moves: a block climb driven by root
 * motion, and a ladder ride driven by a CurvePathMover. Each start subscribes to her update events
 * and feeds a custom animation number to the Animator every frame. Each finish unsubscribes,
 * restores the controller and clears an adventure variable. StartSequence maps p values 0 to 3 to
 * the climb, ladder down, reversed climb and ladder up.
 */
using UnityEngine;
using System.Collections;

public class ViolettKlocki : AdventureItem {

	public NPCController violett;

	private int customAnimationId;
	private int customAnimation;

	public Transform startRotationDown;
	public Transform startRotationUp;
	
	private Transform violettTransform;

	public AvatarAnimationEvent animationEvent;

	public GameObject klockiStoi;

	public CurvePaths pathUP;
	public CurvePaths pathDOWN;
	public GameObject UpExitPath;
	public GameObject DownExitPath;
	
	private CurvePathMover mover;

	private Quaternion violettRotation;

	public override int OnBeforeEnter (bool play) {
		mover = violett.GetComponent<CurvePathMover>();
		customAnimationId = Animator.StringToHash("CustomAnimation");
		return -1;
	}

	public void StartSequence(string s, int p) {
		if(p == 0) {
			BlockEnter(false);
		}

		if(p == 1) {
			OnLadder(false);
		}

		if(p == 2) {
			BlockEnter(true);
		}

		if(p == 3) {
			OnLadder(true);
		}

	}
	
	/// <summary>
	/// Rotation is held at startRotationDown while root motion moves her. The climb ends on the
	/// animation event, or after 2.8 s through ForceKlockiFinish if that event has not come.
	/// </summary>
	public void BlockEnter(bool isReverse) {
		DisableController();
		violett.ObjectUpdated += UpdateAnimation;
		violett.AnimatorUpdated += AnimatorMove;
		animationEvent.OnEvent += KlockiFinished;
		violettRotation = startRotationDown.rotation;
	
		if(isReverse)
			customAnimation = 14;
		else
			customAnimation = 13;
		
		StartCoroutine("ForceKlockiFinish");
	}
	
	IEnumerator ForceKlockiFinish() {
		yield return new WaitForSeconds(2.8f);
		KlockiFinished();
	}
	
	public void KlockiFinished() {
		StopCoroutine("ForceKlockiFinish");
		EnableController();
		// Keeps the full rotation in RotationCache, then tilts her upright while keeping her
		// heading. startRotationUp is moved to her pose.
		violett.RotationCache = violett.transform.rotation;
		violett.transform.rotation = Quaternion.FromToRotation(violett.transform.up, Vector3.up) * violett.transform.rotation;
		startRotationUp.position = violett.transform.position;
		startRotationUp.rotation = violett.RotationCache;
		animationEvent.OnEvent -= KlockiFinished;	
		violett.ObjectUpdated -= UpdateAnimation;
		violett.AnimatorUpdated -= AnimatorMove;
		AdventureManager.Instance.SetVariable(30229,0);
	}

	private void DisableController() {
		violett.DisableController();
		violett.Reset();
		violett.UpdateNormal = false;
	}
	
	private void EnableController() {
		violett.UpdateNormal = true;
		violett.EnableController();
	}
	


	/// <summary>
	/// The rotation aligned to her current ground normal is computed before the controller is
	/// disabled, and is used for both her transform and the first path orientation. The path is
	/// added after a delay: 0.4 s going up, 0.1 s going down.
	/// </summary>
	public void OnLadder(bool isUp) {
		violettRotation = Quaternion.FromToRotation(Vector3.up, violett.RotNormal) * violett.transform.rotation;
		DisableController();
		violett.ObjectUpdated += UpdateAnimation;
		violett.AnimatorUpdated += CurveMove;
		if(isUp) {
			customAnimation = 120;
			pathUP.orientation[0].transform.rotation = violettRotation;
			Invoke("InvokeLaddderUp", 0.4f);
		} else {
			customAnimation = 136;
			pathDOWN.orientation[0].transform.rotation = violettRotation;
			Invoke("InvokeLaddderDown", 0.1f);
		}
		violett.transform.rotation = violettRotation;
	}

	private void InvokeLaddderUp() {
		pathUP.waypoints[0].transform.position = mover.transform.position;
		mover.Reached += ReachedNodeCurveUp;
		mover.curvePaths.Add(pathUP);
	}

	private void InvokeLaddderDown() {
		pathDOWN.waypoints[0].transform.position = mover.transform.position;
		mover.Reached += ReachedNodeCurveDown;
		mover.curvePaths.Add(pathDOWN);
	}

	/// <summary>
	/// Reaching node 1 switches the animation to 137. A null curvePath means the path has ended.
	/// </summary>
	private void ReachedNodeCurveUp() {
		if(mover.index == 1) {
			customAnimation = 137;
		}
		if(mover.curvePath == null) {
			LadderFinished(true);
		}
	}

	private void ReachedNodeCurveDown() {
		if(mover.curvePath == null) {
			LadderFinished(false);
		}
	}

	public void LadderFinished(bool walkAway) {
		EnableController();
		violett.ObjectUpdated -= UpdateAnimation;
		violett.AnimatorUpdated -= CurveMove;
		mover.Reached -= ReachedNodeCurveUp;
		mover.Reached -= ReachedNodeCurveDown;
		violett.RotationCache = violett.transform.rotation;
		violett.transform.rotation = Quaternion.FromToRotation(violett.transform.up, Vector3.up) * violett.transform.rotation;
		AdventureManager.Instance.SetVariable(30230,0);
		if(walkAway) {
			violett.SetPath(UpExitPath, UpExitPath, 0.01f, 0.01f);
		}
	}

	private void CurveMove() {
		mover.MakeMove();
	}

	/// <summary>
	/// Applies only the Animator's position delta and pins the rotation, so any root rotation in
	/// the clip is ignored.
	/// </summary>
	private void AnimatorMove() {
		Vector3 position = violett.Animator.deltaPosition + violett.transform.position;
		violett.transform.position = position;
		violett.transform.rotation = violettRotation;
	}

	/// <summary>
	/// The number is cleared once the Animator is moving into a custom-tagged state, so the
	/// transition fires once and does not retrigger.
	/// </summary>
	public void UpdateAnimation() {
		if(violett.Animator.GetNextAnimatorStateInfo(0).IsTag("custom")) {
			customAnimation = 0;
		}
		violett.Animator.SetInteger(customAnimationId,customAnimation);
	}
	
}
