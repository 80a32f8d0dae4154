/*
 * Animates a swinging rope by blending a still clip with a looping swing clip, with linaState as
 * the swing weight. Swipes, or timed forced moves when ViolettPlayerPrefs.NoSwipe is set, shift
 * targetState by 0.25. Update eases linaState toward targetState or lets it decay, and at full
 * swing toward the character's side queues the catch cutscene. In the Catching state it waits for
 * the swing to come back and then calls ControllerRury.ViolettJump; ViolettDetached resets the
 * rope after the landing. The swing clip's time is folded into the range 0 to 2, and its integer
 * part gives the direction: below 1 is Left, from 1 up is Right.
 */
using UnityEngine;

public class LinaHak : AdventureItem
{
	AnimationState bujanieState;
	AnimationState idleState;

	/// <summary>
	/// Weight of the swing clip, with the still clip taking the rest; targetState is where the
	/// current push leads it.
	/// </summary>
	float linaState;
	float targetState;

	public enum ViolettRuryState
	{
		None = 0,
		Catching = 1,
		Flying = 2,
		Dropping = 3,
		WaitForCatch = 4,
	}

	public enum LinaDir
	{
		Left = 0,
		Right = 1,
	}

	public ControllerRury controller;
	public ViolettRuryState violettState;

	public AdventureItem leftItem;
	public AdventureItem rightItem;

	/// <summary>
	/// -1 until OnSwipeSuccess reads a LinaDir value from the scene variable.
	/// </summary>
	int swipeDirection = -1;

	float lastSwipeTime;
	bool leftSwiped;
	bool rightSwiped;
	bool canCatch;
	
	/// <summary>
	/// Starts fully on the still clip with the swing clip at zero weight.
	/// </summary>
	public override void OnInitialize()
	{
		base.OnInitialize ();

		leftItem.SetActive(false, true);
		rightItem.SetActive(false, true);

		linaState = 0;

		idleState = animation["ProstaLina"];
		bujanieState = animation["BujanieLinyStrong"];

		animation["Rozwijanie"].speed = 0.5f;

		animation.Blend(idleState.name, 1.0f, 0.0f);
		animation.Blend(bujanieState.name, 0.0f, 0.0f);	
	}

	/// <summary>
	/// Fades the still clip back to full weight over 3 seconds while the swing clip is cut to zero.
	/// </summary>
	public void HangOn(string s, int p)
	{
		animation.Play("Rozwijanie");
		animation.Blend(bujanieState.name, 0.0f, 0.0f);
		animation.Blend(idleState.name, 1.0f, 3.0f);
	}

	public void RopeJumpOff(string s, int p)
	{
		violettState = ViolettRuryState.Dropping;
	}

	/// <summary>
	/// Swipes count only while nobody is catching or riding the rope.
	/// </summary>
	public override void OnSwipeSuccess(string successVariable, BroadcastCollider broadcastCollider)
	{
		if(violettState == ViolettRuryState.None)
		{
			if(controller.Violett_Position == 9)
				CutsceneManager.Instance.PlayCutscene(37);

			if(controller.Violett_Position == 10)
				CutsceneManager.Instance.PlayCutscene(38);
			
			swipeDirection = AdventureManager.Instance.GetVariable(successVariable);
		}
	}

	/// <summary>
	/// With NoSwipe set, calls are throttled to one every 0.2 s and push in the current swing
	/// direction, once per half swing. The flags make the next push wait for the opposite half, and
	/// they reset after 1.5 s without a push.
	/// </summary>
	public void RopeForceMove(string s, int p)
	{
		if(ViolettPlayerPrefs.NoSwipe)
		{
			float max = Time.time - lastSwipeTime;
			float swipeMax = 0.2f;

			if(max > 1.5f)
			{
				leftSwiped = false;
				rightSwiped = false;
			}


			if(max > swipeMax)
			{
				lastSwipeTime = Time.time;

				if(LinaDirection == LinaDir.Right && !rightSwiped)
				{
					SwipeRight();

					rightSwiped = true;
					leftSwiped = false;
				}
				else if(LinaDirection == LinaDir.Left && !leftSwiped)
				{
					SwipeLeft();

					leftSwiped = true;
					rightSwiped = false;
				}
			}
		}
		else
		{
			if(swipeDirection == (int)LinaDir.Right)
				SwipeRight();

			if(swipeDirection == (int)LinaDir.Left)
				SwipeLeft();
		}
	}

	/// <summary>
	/// Near stillness (below 0.05), the swing phase is aligned first: from rest it starts at 0.5,
	/// or if it is moving Right it is mirrored. Example: time 1.3 gives 0.5 + 0.2 = 0.7. Once
	/// swinging, a push against a Right swing before 1.85 weakens it by 0.25 instead of adding.
	/// </summary>
	void SwipeLeft()
	{
		blendWeight = true;

		if(linaState < 0.05f)
		{
			if(linaState > 0.01f)
			{
				if(LinaDirection == LinaDir.Right)
				{
					bujanieState.normalizedTime = 0.5f + (1.5f - LinaNormalizedTime);
				}
			}
			else
			{
				bujanieState.normalizedTime = 0.5f;
			}

			targetState = linaState + (1.0f / 4.0f);
		}
		else
		{
			if(LinaDirection == LinaDir.Right && LinaNormalizedTime < 1.85f)
				targetState = linaState - (1.0f / 4.0f);
			else
				targetState = linaState + (1.0f / 4.0f);
		}
	}

	/// <summary>
	/// Mirror of SwipeLeft. From rest it starts at 1.5; a Left swing at 0.3 is mirrored to 1.5 -
	/// (0.3 - 0.5) = 1.7. A push against a Left swing before 0.85 weakens it.
	/// </summary>
	void SwipeRight()
	{
		blendWeight = true;

		if(linaState < 0.05f)
		{
			if(linaState > 0.01f)
			{
				if(LinaDirection == LinaDir.Left)
				{
					bujanieState.normalizedTime = 1.5f - (LinaNormalizedTime - 1.0f / 2.0f);
				}
			}
			else
			{
				bujanieState.normalizedTime = 1.5f;
			}
		
			targetState = linaState + (1.0f / 4.0f);
		}
		else
		{
			if(LinaDirection == LinaDir.Left && LinaNormalizedTime < 0.85f)
				targetState = linaState - (1.0f / 4.0f);
			else
				targetState = linaState + (1.0f / 4.0f);
		}
	}

	/// <summary>
	/// canCatch starts true only if the rope is already on the character's side; otherwise Update
	/// sets it once the swing reaches that side.
	/// </summary>
	public void CatchRope(string s, int p)
	{
		violettState = ViolettRuryState.Catching;
		canCatch = false;

		if(controller.Violett_Position == 9 && LinaDirection == LinaDir.Left)
			canCatch = true;

		if(controller.Violett_Position == 10 && LinaDirection == LinaDir.Right)
			canCatch = true;


	}

	public override void Update()
	{
		base.Update();

		if(violettState == ViolettRuryState.None)
		{
			if(blendWeight)
			{
				// Example: dt 0.02 moves linaState from 0 toward 0.25 by 0.006; the push ends
				// within 0.025 of the target.
				linaState = Mathf.Lerp(linaState, targetState, Time.deltaTime * 1.2f);

				if(Mathf.Abs(linaState - targetState) < 0.025f)
					blendWeight = false;

			}
			else
			{
				linaState = Mathf.Lerp(linaState, 0.0f, Time.deltaTime * 0.5f);
			}
			
			// Lerp never passes its target and the push stops 0.025 short, so linaState reaches 1
			// only when targetState is above about 1.025.
			if(linaState >= 1.0f)
			{
				if(controller.Violett_Position == 9 && LinaDirection == LinaDir.Left)
				{
					CutsceneManager.Instance.QueueCutscene(39);
					violettState = ViolettRuryState.WaitForCatch;
				}

				if(controller.Violett_Position == 10 && LinaDirection == LinaDir.Right)
				{
					CutsceneManager.Instance.QueueCutscene(40);
					violettState = ViolettRuryState.WaitForCatch;
				}
			}
		}

		if(violettState == ViolettRuryState.Catching)
		{
			if(controller.Violett_Position == 9)
			{
				// From 9 the jump starts once the swing has turned Right after being on the Left
				// side.
				if(LinaNormalizedTime >= 1.0f && LinaDirection == LinaDir.Right && canCatch)
				{
					violettState = ViolettRuryState.Flying;
					controller.ViolettJump(10);
					return;
				}

				if(LinaDirection == LinaDir.Left && !canCatch)
					canCatch = true;
			}

			if(controller.Violett_Position == 10)
			{
				if(LinaNormalizedTime >= 0.175f && LinaDirection == LinaDir.Left && canCatch)
				{
					violettState = ViolettRuryState.Flying;
					controller.ViolettJump(9);
					return;
				}

				if(LinaDirection == LinaDir.Right && !canCatch)
					canCatch = true;
									
			}
		}

		// The two weights always sum to 1.
		idleState.weight = 1.0f - linaState;
		bujanieState.weight = linaState;
	}

	bool blendWeight;

	public float LinaNormalizedTime
	{
		get
		{
			return bujanieState.normalizedTime % 2.0f;
		}
	}

	public LinaDir LinaDirection
	{
		get
		{
			return (LinaDir)Mathf.Floor(LinaNormalizedTime);
		}
	}

	/// <summary>
	/// Restarts free swinging at 0.95 with no push active, so the rope decays from near full swing.
	/// </summary>
	public void ViolettDetached()
	{
		violettState = ViolettRuryState.None;
		blendWeight = false;
		linaState = 0.95f;
	}
}
