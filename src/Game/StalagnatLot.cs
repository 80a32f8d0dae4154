/*
 * Flies the character along one of two curves. PrepareToFly takes it off normal control, plays
 * custom animation 131 and, 0.6 s later, Fly starts the curve: direction 0 uses curveRight, any
 * other value curveLeft. Update ramps the mover's speed toward a target, first from 0.01 to 0.022,
 * then to 0.015 after the second waypoint. When no path remains, landing animation 132 plays and
 * variable 30394 is set to 0 half a second later; EnableController restores control and the
 * looker.
 */
using UnityEngine;

public class StalagnatLot : AdventureItem
{	
	public NPCController npcController;
	
	public CurvePaths curveLeft;
	public CurvePaths curveRight;
	private CurvePathMover curveMover;
	
	private int customAnimationId;
	private int customAnimation;
	private int direction;
	
	private bool isFlying = false;
	
	public override void OnInitialize()
	{
		base.OnInitialize();
		customAnimationId = Animator.StringToHash("CustomAnimation");
		curveMover = npcController.GetComponent<CurvePathMover>();
	}
	
	public void PrepareToFly(string s, int direction)
	{
		npcController.Reset();
		
		npcController.AnimatorUpdated += OnAnimationUpdate;
		npcController.ObjectUpdated += OnObjectUpdate;

		npcController.DisableController();
		curveMover.looker.enabled = false;
		this.direction = direction;
		customAnimation = 131;

		npcController.Animator.SetInteger(customAnimationId, customAnimation);

		Invoke("Fly", 0.6f);
	}

	private float targetSpeed;
	private float startSpeed;
	private float lerpTime;
	public override void Update()
	{
		base.Update();
		if (isFlying)
		{
			// Mathf.Lerp clamps at 1, so after one second speedMult holds targetSpeed; e.g. 0.5 s
			// into the start ramp gives 0.01 + 0.5 × 0.012 = 0.016.
			lerpTime += Time.deltaTime * 1.0f;
			curveMover.speedMult = Mathf.Lerp(startSpeed, targetSpeed, lerpTime);
		}
	}

	public void Fly()
	{
		if (direction == 0)
		{
			// Placing the first waypoint at the character starts the curve where it stands.
			curveRight.waypoints[0].transform.position = npcController.transform.position;
			curveRight.waypoints[1].operations.ExecuteOperation += NodeReached;
			curveMover.Reached += EndReached;
			curveMover.curvePaths.Add(curveRight);

			
		}
		else
		{
			curveLeft.waypoints[0].transform.position = npcController.transform.position;
			curveLeft.waypoints[1].operations.ExecuteOperation += NodeReached;
			curveMover.Reached += EndReached;
			curveMover.curvePaths.Add(curveLeft);
			
		}
		curveMover.speedMult = 0.01f;
		targetSpeed = 0.022f;
		startSpeed = curveMover.speedMult;
		lerpTime = 0;
		isFlying = true;
	}

	private void NodeReached()
	{
		targetSpeed = 0.015f;
		// The slow-down ramp starts from the current speed, so there is no jump even if the first
		// ramp has not finished.
		startSpeed = curveMover.speedMult;
		lerpTime = 0;
	}

	private void EndReached()
	{
		if (curveMover.curvePath == null)
		{
			customAnimation = 132;
			Invoke("LandOnGround", 0.5f);
			isFlying = false;
		}
	}

	private void LandOnGround()
	{
		AdventureManager.Instance.SetVariable(30394, 0);
	}

	public void EnableController(string s, int p)
	{
		npcController.EnableController();
		npcController.AnimatorUpdated -= OnAnimationUpdate;
		npcController.ObjectUpdated -= OnObjectUpdate;
		curveMover.Reached -= EndReached;
		curveMover.looker.enabled = true;
	}

	public void OnAnimationUpdate()
	{
		curveMover.MakeMove();
	}

	private void OnObjectUpdate()
	{
		// Clears the request once the animator moves into a custom-tagged state.
		if (npcController.Animator.GetNextAnimatorStateInfo(0).IsTag("custom"))
		{
			customAnimation = 0;
		}
		
		npcController.Animator.SetInteger(customAnimationId, customAnimation);
	}
}
