/*
 * Holds the cuckoo's position state and coordinates its two animation drivers with the scene.
 * CuckooAnimation reports arrivals here, and CuckooNPC forwards them to CuckooAnimator. Update
 * then runs two timers and a worm-delivered flag to decide when the bird pecks, leaves the
 * footbridge or flies off with a worm. State changes are mirrored into the "KukulkaStan" variable,
 * and the strawberry flag gates the Violett trip.
 */
using UnityEngine;

public class CuckooNPC : AdventureNPC
{
	public WormNPC Worm;

	private CuckooState m_State;

	public CuckooAnimator CuckooAnimator;

	public CuckooAnimation CuckooAnimation;

	public GameObject WormAtBeak;

	public GameObject WormAtViolett;

	public Animation WormAtViolettAnimation;

	private int m_BeginTransitionVariableId;

	/// <summary>
	/// Fires once, 4 seconds after each arrival at the footbridge, because SetState restarts it.
	/// When it fires, Update releases the footbridge and sends the bird back to the branch.
	/// </summary>
	private SimpleTimer m_TimeToFootbridgeRelease = new SimpleTimer(4f, SimpleTimer.TimerType.ONCE);

	/// <summary>
	/// Has period 0 and stays disabled until OnBranchReached gives it a random 4 to 8 second period
	/// and restarts it.
	/// </summary>
	private SimpleTimer m_TimeForPecking = new SimpleTimer(0f, SimpleTimer.TimerType.ONCE);

	/// <summary>
	/// Set by OnWormGivenToChicks and cleared by the next Update, which picks the bird's next
	/// flight once.
	/// </summary>
	private bool m_WormGivenSignal;

	private bool m_Strawberry;

	public ZegarScene Parent;

	public void SetState(CuckooState state)
	{
		m_State = state;
		AdventureManager.Instance.SetVariable("KukulkaStan", (int)state);
		if (state == CuckooState.AT_FOOTBRIDGE)
		{
			m_TimeToFootbridgeRelease.Restart();
		}
	}

	public CuckooState GetState()
	{
		return m_State;
	}

	/// <summary>
	/// CuckooAnimation is initialised before CuckooAnimator. The strawberry flag is read from the
	/// scene so it matches what the scene already records.
	/// </summary>
	public override void OnInitialize()
	{
		base.OnInitialize();
		HideWormAtBeak();
		CuckooAnimation.Init(this);
		CuckooAnimator.Init(this);
		m_Strawberry = Parent.IsStrawberryGivenToCuckoo();
	}

	public void OnTransitionBegin(int transition)
	{
		CuckooAnimator.OnTransitionBegin(transition);
	}

	public void ShowWormAtBeak()
	{
		WormAtBeak.SetActive(true);
	}

	public void HideWormAtBeak()
	{
		WormAtBeak.SetActive(false);
	}

	public void PlayFromClockToBranchClip()
	{
		CuckooAnimation.PlayFromClockToBranchClip();
	}

	public void OnBranchFromClockReached()
	{
		CuckooAnimator.OnBranchFromClockReached();
		OnBranchReached();
	}

	public void OnClockFromBranchReached()
	{
		SetState(CuckooState.AT_CLOCK);
	}

	public void PlayFromBranchToNestClip()
	{
		CuckooAnimation.PlayFromBranchToNestClip();
	}

	public void PlayFromNestToBranchClip()
	{
		CuckooAnimation.PlayFromNestToBranchClip();
	}

	public void OnBranchFromNestReached()
	{
		CuckooAnimator.OnBranchFromNestReached();
		OnBranchReached();
	}

	public void OnNestFromBranchReached()
	{
		CuckooAnimator.OnNestFromBranchReached();
	}

	public void PlayFromBranchToFootbridgeClip()
	{
		CuckooAnimation.PlayFromBranchToFootbridgeClip();
	}

	public void PlayFromFootbridgeToBranchClip()
	{
		CuckooAnimation.PlayFromFootbridgeToBranchClip();
	}

	public void OnBranchFromFootbridgeReached()
	{
		CuckooAnimator.OnBranchFromFootbridgeReached();
		OnBranchReached();
	}

	public void OnFootbridgeFromBranchReached()
	{
		CuckooAnimator.OnFootbridgeFromBranchReached();
	}

	public void PlayFromNestToFootbridgeClip()
	{
		CuckooAnimation.PlayFromNestToFootbridgeClip();
	}

	public void OnNestFromFootbridgeReached()
	{
		CuckooAnimator.OnNestFromFootbridgeReached();
	}

	public void OnFootbridgeFromNestReached()
	{
		CuckooAnimator.OnFootbridgeFromNestReached();
	}

	public void PlayFromBranchToViolettClip()
	{
		CuckooAnimation.PlayFromBranchToViolettClip();
	}

	public void PlayFromViolettToBranchClip()
	{
		CuckooAnimation.PlayFromViolettToBranchClip();
	}

	public void OnBranchFromViolettReached()
	{
		CuckooAnimator.OnBranchFromViolettReached();
		OnBranchReached();
	}

	public void OnViolettFromBranchReached()
	{
		CuckooAnimator.OnViolettFromBranchReached();
	}

	public void TakeWormAndFlyToNest()
	{
		OnWormCatched();
	}

	public void FlyToFootbridge()
	{
		CuckooAnimator.ToState(101);
	}

	public override void Update()
	{
		base.Update();
		// When the pecking timer fires, code 201 (DZIOBANIE_GALAZ_TO_WYCIAGANIE_ROBAKA) is sent to
		// the Animator.
		if (m_TimeForPecking.Tick())
		{
			CuckooAnimator.ToState(201);
		}
		if (m_TimeToFootbridgeRelease.Enabled && m_TimeToFootbridgeRelease.Tick())
		{
			m_TimeToFootbridgeRelease.Enabled = false;
			Parent.OnFootbridgeRelease();
			CuckooAnimator.ToState(103);
		}
		if (m_WormGivenSignal)
		{
			m_WormGivenSignal = false;
			if (AreBlackberriesAtFootbridge())
			{
				CuckooAnimator.ToState(401);
			}
			else
			{
				CuckooAnimator.ToState(301);
			}
		}
		// Checked every frame while the Animator shows pecking on the branch. Blackberries at the
		// footbridge take priority (101); otherwise the Violett trip (501) needs both a peckable
		// worm and a strawberry.
		if (m_State == CuckooState.AT_BRANCH && IsPecking())
		{
			if (AreBlackberriesAtFootbridge())
			{
				CuckooAnimator.ToState(101);
			}
			else if (Parent.IsWormPossibleToPeck() && HasStrawberry())
			{
				CuckooAnimator.ToState(501);
			}
		}
	}

	public bool IsPecking()
	{
		return CuckooAnimator.GetState() == AnimatorState.PECKING_AT_BRANCH;
	}

	public void OnClockDoorOpen()
	{
		AnimatorToState(1);
	}

	public bool AreBlackberriesAtFootbridge()
	{
		return Parent.AreBlackberriesAtFootbridge();
	}

	public void AnimatorToState(int state)
	{
		CuckooAnimator.ToState(state);
	}

	public void OnWormCatched()
	{
		ShowWormAtBeak();
		Worm.OnCatchedByCuckoo();
	}

	public void OnWormGivenToChicks()
	{
		HideWormAtBeak();
		m_WormGivenSignal = true;
	}

	public void OnStrawberryToCuckoo(string stringParam, int intParam)
	{
		m_Strawberry = true;
		Parent.OnStrawberryGivenToCuckoo();
	}

	public bool HasStrawberry()
	{
		return m_Strawberry;
	}

	public void OnWormLeftForViolett()
	{
		// Clearing the flag means later pecking cannot start another Violett trip until
		// OnStrawberryToCuckoo sets it again.
		m_Strawberry = false;
		Parent.OnCuckooTakesWormForViolett();
		HideWormAtBeak();
		AdventureScene.Instance.SetObjectActive(WormAtViolett, true, true);
		AdventureScene.Instance.PlayCutscene(87, true);
		AdventureManager.Instance.SetVariable(1641, 1);
	}

	public bool IsAtBranch()
	{
		return m_State == CuckooState.AT_BRANCH;
	}

	public void OnLeaveBranch()
	{
		Worm.OnCuckooLeaveBranch();
	}

	/// <summary>
	/// Every arrival at the branch, whether from clock, nest, footbridge or Violett, restarts
	/// pecking with a fresh random delay. Random.Range with floats may return any value from 4 to 8
	/// inclusive.
	/// </summary>
	private void OnBranchReached()
	{
		SetState(CuckooState.AT_BRANCH);
		m_TimeForPecking.SetRandomPeriod(4f, 8f);
		m_TimeForPecking.Restart();
	}
}
