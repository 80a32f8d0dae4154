/*
 * Drives the tower elevator. Lever variables 3801 to 3807 form a pattern string, and WiezaWarianty
 * turns it into an index into range, whose min and max are the stop indices the elevator shuttles
 * between. Update moves the bone between adjacent stops in MoveOn while moving. While waiting it
 * counts down in Wait and then picks the next direction. ChangeElevatorState applies the side
 * effects of a transition: sound, cutscenes, variables 3808 and 30422, and stepping stopId. While
 * Violett is attached and the elevator moves, she is pinned at a fixed offset from the bone.
 */
using UnityEngine;
using System;

public class WiezaWinda : AdventureItem
{
	[Serializable]
	public class ElevatorMinMax
	{
		public int min;
		public int max;
	};

	public enum ElevatorState
	{
		Standing,
		MovingUp,
		MovingDown,
		Waiting,
	};

	/// <summary>
	/// Indexed by range id. min and max are indices into stop.
	/// </summary>
	public ElevatorMinMax[] range;
	public Transform[] stop;
	public WiezaWarianty wariant;

	public Transform elevatorBone;

	public GameObject[] wajcha;
	public float elevatorSpeed = 0.6f;

	/// <summary>
	/// The direction to resume after waiting. ChangeElevatorState copies it only from a moving
	/// state. WajchaChanged overwrites it with a new direction.
	/// </summary>
	private ElevatorState prevState;
	private ElevatorState currState;
	private int id;
	private int prevId;
	/// <summary>
	/// The index of the stop being departed from, or of the stop the elevator rests at.
	/// </summary>
	private int stopId;

	public string wariantId;
	public GameObject[] engine;
	public GameObject[] wheel;
	private AnimationState[] wheelState;
	private AnimationState[] engineState;

	public AdventureNPC violettNPC;
	private int layerMask;
	/// <summary>
	/// Progress from 0 to 1 along the current segment. distance is the reciprocal of that segment's
	/// height, so speed is independent of stop spacing.
	/// </summary>
	private float lerpTime;
	private float distance;
    private float waitTime;
	public float yOffset = 2.8f;
	private Vector3 prevPosition;

	/// <summary>
	/// These flags ramp elevatorSpeed down for a reversal and back up afterwards.
	/// </summary>
	private bool stopping;
	private bool starting;

	private bool violettAttached;
	private bool violettOnElevator;
	private Vector3 deltaPosition;
	private bool waitForViolett;

	public SoundPlayer windaSound;

	private Vector3 aproachTarget;
	private Vector3 originPosition;

	public ElevatorState CurrState
	{
		get { return currState; }
	}

	/// <summary>
	/// Caches the looping animation states, rebuilds the pattern from the lever variables, and
	/// starts from the matching range. Only the first digit of each variable is used. Example:
	/// values 0,1,0,0,1,1,0 give "0100110", which maps to range 1. An unknown pattern falls back to
	/// range 4.
	/// </summary>
	public void FastInitialize()
	{
		engineState = new AnimationState[2];
		wheelState = new AnimationState[2];

		engineState[0] = engine[0].animation["winda_maszyna"];
		engineState[0].wrapMode = WrapMode.Loop;

		engineState[1] = engine[1].animation["winda_maszyna"];
		engineState[1].wrapMode = WrapMode.Loop;

		wheelState[0] = wheel[0].animation["winda_kolo"];
		wheelState[0].wrapMode = WrapMode.Loop;

		wheelState[1] = wheel[1].animation["winda_kolo"];
		wheelState[1].wrapMode = WrapMode.Loop;

		wariantId = "0000000";

		char[] wariantCharArray = wariantId.ToString().ToCharArray();
		for (int i = 0; i < 7; i++)
		{
			if (AdventureManager.Instance.GetVariable(3801 + i) == 1)
				wajcha[i].SampleAnimation(wajcha[i].animation.GetClip("wajcha_on"), 0.0f);
			else
				wajcha[i].SampleAnimation(wajcha[i].animation.GetClip("wajcha_off"), 0.0f);

			wariantCharArray[i] = AdventureManager.Instance.GetVariable(3801 + i).ToString()[0];
		}
		wariantId = new string( wariantCharArray );

		id = wariant.GetRangeId(wariantId);
		if (id == -1)
			id = 4;
		
		// Bits for Layer10 to Layer13. Wait treats Violett on any of these layers, while she is
		// not aboard, as near the elevator.
		layerMask = 1 << NavMesh.GetNavMeshLayerFromName("Layer10") |
			1 << NavMesh.GetNavMeshLayerFromName("Layer11") |
			1 << NavMesh.GetNavMeshLayerFromName("Layer12") |
			1 << NavMesh.GetNavMeshLayerFromName("Layer13");

		Initialize();
	}

	public void Reset()
	{
		// Uses a fixed pattern instead of re-reading the lever variables. MakeReset in the scene
		// sets those variables to match.
		wariantId = "0100110";
		id = wariant.GetRangeId(wariantId);
		Initialize();
	}

	public override void Update()
	{
		base.Update();

		// If she is not carried and her controller is not idle, she has walked off, so the onboard
		// flag clears.
		if (violettAttached && (currState == ElevatorState.MovingDown || currState == ElevatorState.MovingUp))
		{
			violettNPC.transform.position = elevatorBone.position + deltaPosition;
		}else if (violettNPC.NPCController.state != NPCController.State.Idle)
		{
			violettOnElevator = false;
		}

		if (!violettOnElevator && !Colliders[0].collider.enabled)
			Colliders[0].collider.enabled = true;

		switch (currState)
		{
			case ElevatorState.MovingUp:
				MoveOn();
				break;
			case ElevatorState.MovingDown:
				MoveOn();
				break;
			case ElevatorState.Waiting:
				Wait();
				break;
		}
	}

	private void MoveOn()
	{
		// Speed decays toward 0 at rate 3 per second. Below 0.02 the elevator reverses into
		// prevState, which WajchaChanged set to the opposite direction. Example: moving down from
		// stop 3 at lerpTime 0.4, stopId becomes 2. ChangeElevatorState(MovingUp) then mirrors
		// lerpTime to 0.6 on segment 2 to 3, which is the same height.
		if (stopping)
		{
			elevatorSpeed = Mathf.Lerp(elevatorSpeed, 0, Time.deltaTime * 3.0f);
			if (elevatorSpeed <= 0.02f)
			{
				stopping = false;
				starting = true;
				if (prevState == ElevatorState.MovingUp)
					stopId--;
				if (prevState == ElevatorState.MovingDown)
					stopId++;
				ChangeElevatorState(prevState);
				return;
			}
		}

		if (starting)
		{
			elevatorSpeed = Mathf.Lerp(elevatorSpeed, 0.65f, Time.deltaTime * 2.0f);
			if (elevatorSpeed >= 0.64f)
			{
				starting = false;
			}
		}

		// Example: with stops 4 units apart, distance is 0.25, and at speed 0.65 a segment takes
		// about 6.2 seconds.
		lerpTime += Time.deltaTime * distance * elevatorSpeed;
		Vector3 elevatorPos = elevatorBone.position;

		if (currState == ElevatorState.MovingUp)
		{
			// SmoothStep eases in and out between the two stops. Moving up needs stopId + 1 inside
			// stop, and moving down needs stopId - 1 inside stop.
			elevatorPos.y = Mathf.SmoothStep( stop[stopId].position.y, stop[stopId + 1].position.y, lerpTime ) + yOffset;
		}
		if (currState == ElevatorState.MovingDown)
		{
			elevatorPos.y = Mathf.SmoothStep( stop[stopId].position.y, stop[stopId - 1].position.y, lerpTime ) + yOffset;
		}

		elevatorBone.position = elevatorPos;

		// Wheel animation speed follows the bone's vertical velocity with the sign flipped. The
		// factor 0.666 × 1.5 is about 1, and the result is clamped to ±1.
		var speed = -((elevatorBone.position.y - prevPosition.y) / Time.deltaTime) * 0.666f * 1.5f;
		wheelState[0].speed = Mathf.Clamp( speed, -1 , 1);
		wheelState[1].speed = Mathf.Clamp( speed, -1 , 1);

		prevPosition = elevatorBone.position;
		// Arrival is ignored while stopping, so a reversal is not mistaken for reaching a stop.
		if (!stopping && lerpTime >= 1.0f)
			ChangeElevatorState(ElevatorState.Waiting);
	}

	public override void OnTouchDown(BroadcastCollider broadcastCollider)
	{
		CheckCutscenes(AdventureCutsceneMode.OnClick);
	}

	/// <summary>
	/// Saving and collider 0 stay off while she rides. They come back on through Wait and Update.
	/// </summary>
	public void ViolettElevatorAttach(string s, int p)
	{
		violettOnElevator = true;
		violettAttached = true;
		waitForViolett = false;
		AdventureScene.Instance.AllowSaveGame = false;
		Colliders[0].collider.enabled = false;
	}

	public void ViolettEntering(string s, int p)
	{
		Colliders[0].collider.enabled = false;
		// While this is set, Wait holds the elevator at the stop however long the timer runs.
		waitForViolett = true;
		AdventureScene.Instance.AllowSaveGame = false;
	}

	public void SetCollider()
	{
		if (!violettAttached && !Colliders[0].collider.enabled)
			Colliders[0].collider.enabled = true;
	}

	public bool IsViolettAttached
	{
		get { return violettAttached; }
	}

	public void DetachViolett()
	{
		violettAttached = false;
		Colliders[0].collider.enabled = true;
	}

	public void DisableController()
	{
		violettNPC.GetComponent<NPCController>().DisableController();
		// Records her offset from the bone so Update can carry her at the same relative position.
		deltaPosition = violettNPC.transform.position - elevatorBone.position;
	}

	private void ViolettElevatorDetach()
	{
		violettNPC.GetComponent<NPCController>().EnableController();
		violettAttached = false;
	}

	private void Wait()
	{
		// The countdown is 3 seconds after arrival, or 0.7 seconds after DelayStart.
		if (waitTime >= 0)
			waitTime -= Time.deltaTime;


		if (waitTime < 0)
		{
			if (waitForViolett)
				return;

			// The test passes when she is aboard, or when she is on none of Layer10 to Layer13.
			if (((violettNPC.LayerVariableValue & layerMask) == 0 && !violettOnElevator) || violettOnElevator)
			{
				if (!violettAttached)
				{
					AdventureScene.Instance.AllowSaveGame = true;
				}

				// A range with min equal to max parks the elevator. Otherwise it bounces at the
				// ends of the range and continues in prevState between them.
				if (IsStanding && stopId == range[id].min)
				{
					ChangeElevatorState(ElevatorState.Standing);
				}
				else if (stopId == range[id].min)
				{
					ChangeElevatorState(ElevatorState.MovingUp);
				}
				else if (stopId == range[id].max)
				{
					ChangeElevatorState(ElevatorState.MovingDown);
				}
				else
				{
					ChangeElevatorState(prevState);
				}
			}
		}
	}

	private void Initialize()
	{
		// Places the elevator at the range's minimum stop. When it is not standing, it sets
		// MovingUp directly, without ChangeElevatorState, so no cutscene or variable change
		// happens here.
		waitTime = 3.0f;
		lerpTime = 1.0f;

		stopId = range[id].min;

		Vector3 elevatorPos = elevatorBone.position;
		elevatorPos.y = stop[range[id].min].position.y + yOffset;
		elevatorBone.position = elevatorPos;

		engine[0].animation.Play();
		engine[1].animation.Play();
		wheel[0].animation.Play();
		wheel[1].animation.Play();

		if (IsStanding)
		{
			currState = ElevatorState.Standing;
			wheelState[0].speed = 0;
			wheelState[1].speed = 0;
			windaSound.ForceStop(true);
		}
		else
		{
			distance = 1.0f / Mathf.Abs(stop[range[id].min].position.y - stop[stopId + 1].position.y);
			lerpTime = 0.0f;
			currState = ElevatorState.MovingUp;
			windaSound.Play();
		}
	}

	private void ChangeElevatorState(ElevatorState currState)
	{
		// Waiting and Standing never overwrite prevState, so the last travel direction survives a
		// stop.
		if (this.currState == ElevatorState.MovingDown || this.currState == ElevatorState.MovingUp)
			prevState = this.currState;
		this.currState = currState;

		if (currState == ElevatorState.Standing)
		{
			windaSound.Stop(true);
		}

		if (currState == ElevatorState.Waiting)
		{
			windaSound.Stop(true);
			wheelState[0].speed = 0;
			wheelState[1].speed = 0;
			waitTime = 3.0f;
			lerpTime = 1.0f;
			
			// Moves stopId to the stop just reached. Example: arriving up at stop 2 plays cutscene
			// 6.
			if (prevState == ElevatorState.MovingDown)
				stopId--;
			if (prevState == ElevatorState.MovingUp)
				stopId++;

			CutsceneManager.Instance.PlayCutscene(4 + stopId);

			if( violettAttached )
				ViolettElevatorDetach();

		}

		if (currState == ElevatorState.MovingUp)
		{
			windaSound.Play();
			// While moving, 3808 is 9, so WiezaScene.CanWalk accepts elevator colliders only for a
			// layer whose elevatorPos is 9. Variable 30422 gets the destination stop.
			AdventureManager.Instance.SetVariable(3808, 9);
			CutsceneManager.Instance.PlayCutscene(3);
			AdventureManager.Instance.SetVariable(30422, stopId + 1);

			// After Waiting, lerpTime is 1 and becomes 0, which is the start of the segment. On a
			// reversal the progress is mirrored instead.
			lerpTime = 1.0f - Mathf.Clamp01(lerpTime);
			distance = 1.0f / Mathf.Abs(stop[stopId].position.y - stop[stopId + 1].position.y);

			if (violettOnElevator)
			{
				DisableController();
				ViolettElevatorAttach(string.Empty, 0);
			}
		}

		if (currState == ElevatorState.MovingDown)
		{
			windaSound.Play();
			AdventureManager.Instance.SetVariable(3808, 9);
			CutsceneManager.Instance.PlayCutscene(3);
			AdventureManager.Instance.SetVariable(30422, stopId - 1);

			lerpTime = 1.0f - Mathf.Clamp01(lerpTime);
			distance = 1.0f / Mathf.Abs(stop[stopId].position.y - stop[stopId - 1].position.y);

			if (violettOnElevator)
			{
				DisableController();
				ViolettElevatorAttach(string.Empty, 0);
			}
		}
	}

	/// <summary>
	/// Sets Waiting directly, so stopId is not stepped and no cutscene plays. The shorter
	/// 0.7-second wait then resumes in prevState.
	/// </summary>
	private void DelayStart()
	{
		currState = ElevatorState.Waiting;
		wheelState[0].speed = 0;
		wheelState[1].speed = 0;
		waitTime = 0.7f;
		lerpTime = 1.0f;
	}

	public void WajchaChanged(string s, int wajchaId)
	{
		// Updates only the changed lever's character. A pattern with no listed range falls back to
		// GetAnother.
		char[] wariantCharArray = wariantId.ToCharArray();
		wariantCharArray[wajchaId] = AdventureManager.Instance.GetVariable(3801 + wajchaId).ToString()[0];
		wariantId = new string(wariantCharArray);

		prevId = id;
		id = wariant.GetRangeId(wariantId);
		if (id == -1)
		{
			id = wariant.GetAnother(wariantId, wajchaId);
		}

		if (prevId != id)
		{
			// A moving elevator reverses only if its next stop falls outside the new range.
			// Example: moving down from 3 toward 2 when the new min is 3.
			if (currState == ElevatorState.MovingDown && range[id].min > stopId -1)
			{
				prevState = ElevatorState.MovingUp;
				stopping = true;
				starting = false;
			}
			else if (currState == ElevatorState.MovingUp && range[id].max < stopId + 1)
			{
				prevState = ElevatorState.MovingDown;
				stopping = true;
				starting = false;
			}
			else if (currState == ElevatorState.Standing || currState == ElevatorState.Waiting)
			{
				if (stopId <= range[id].min)
				{
					prevState = ElevatorState.MovingUp;
					DelayStart();
				}

				else if (stopId >= range[id].max)
				{
					prevState = ElevatorState.MovingDown;
					DelayStart();
				}
				else if (stopId > 0)
				{
					prevState = ElevatorState.MovingDown;
					DelayStart();
				}
				else
				{
					prevState = ElevatorState.MovingUp;
					DelayStart();
				}
			}
		}
	}

	/// <summary>
	/// True when the range has a single stop.
	/// </summary>
	private bool IsStanding
	{
		get { return range[id].min == range[id].max; }
	}
}
