/*
 * Steers the cuckoo's Mecanim Animator through an integer "transition" parameter and watches its
 * states to trigger game events. ToState writes a code and, for codes that begin a flight, asks
 * CuckooNPC to play the matching legacy clip. Arrival callbacks from CuckooAnimation come back
 * here and write the follow-up code. OnAnimatorMove checks the next state's tag to fire worm
 * events, and the current state's tag to expose PECKING_AT_BRANCH to CuckooNPC.
 */
using UnityEngine;

public class CuckooAnimator : MonoBehaviour
{
	/// <summary>
	/// Codes are grouped by hundreds per route: 1 to 2 clock, 101 to 104 footbridge, 201 to 203
	/// nest trip, 301 to 302 back from nest, 401 to 402 nest to footbridge, 501 to 505 Violett
	/// trip.
	/// </summary>
	public const int ANY_STATE_TO_ZLATYWANIE_ZEGAR_GALAZ = 1;

	public const int ZLATYWANIE_ZEGAR_GALAZ_TO_DZIOBANIE_GALAZ = 2;

	public const int DZIOBANIE_GALAZ_ZLATYWANIE_GALAZ_KLADKA = 101;

	public const int ZLATYWANIE_GALAZ_KLADKA_TO_DZIOBANIE_KLADKA = 102;

	public const int DZIOBANIE_KLADKA_TO_ZLATYWANIE_KLADKA_GALAZ = 103;

	public const int ZLATYWANIE_KLADKA_GALAZ_TO_DZIOBANIE_GALAZ = 104;

	public const int DZIOBANIE_GALAZ_TO_WYCIAGANIE_ROBAKA = 201;

	public const int WYCIAGANIE_ROBAKA_TO_ZLATYWANIE_GALAZ_GNIAZDO = 202;

	public const int ZLATYWANIE_GALAZ_GNIAZDO_TO_ROZDAWANIE_ROBAKA = 203;

	public const int ROZDAWANIE_ROBAKA_TO_ZLATYWANIE_GNIAZDO_GALAZ = 301;

	public const int ZLATYWANIE_GNIAZDO_GALAZ_TO_DZIOBANIE_GALAZ = 302;

	public const int ROZDAWANIE_ROBAKA_TO_ZLATYWANIE_GNIAZDO_KLADKA = 401;

	public const int ZLATYWANIE_GNIAZDO_KLADKA_TO_DZIOBANIE_KLADKA = 402;

	public const int DZIOBANIE_GALAZ_TO_WYCIAGANIE_ROBAKA_DLA_VIOLETT = 501;

	public const int WYCIAGANIE_ROBAKA_DLA_VIOLETT_TO_ZLATYWANIE_GALAZ_VIOLETT = 505;

	public const int ZLATYWANIE_GALAZ_VIOLETT_TO_ZOSTAWIAMY_ROBAKA = 502;

	public const int ZOSTAWIAMY_ROBAKA_TO_ZLATYWANIE_VIOLETT_GALAZ = 503;

	public const int ZLATYWANIE_VIOLETT_GALAZ_TO_DZIOBANIE_GALAZ = 504;

	private int m_BeginTransitionVariableId;

	private Animator m_Animator;

	private CuckooNPC m_Parent;

	private AnimatorState m_AnimatorState = AnimatorState.OTHER;

	public AnimatorState GetState()
	{
		return m_AnimatorState;
	}

	public void Init(CuckooNPC _parent)
	{
		m_Parent = _parent;
		m_Animator = GetComponent<Animator>();
		// OnAnimatorMove does nothing until this assigns the Animator. ToState and
		// OnTransitionBegin need the hashed parameter id and the parent set here.
		m_BeginTransitionVariableId = Animator.StringToHash("transition");
	}

	public void OnTransitionBegin(int transition)
	{
		m_Animator.SetInteger(m_BeginTransitionVariableId, transition);
	}

	private void OnAnimatorMove()
	{
		// Tags are read from the next state, so each branch acts while the Animator is
		// transitioning into that state, and only the first matching tag acts in a frame. The
		// FLIES checks turn a tag that stays visible for many frames into a single action, because
		// the flight started by ToState sets FLIES at once.
		if ((bool)m_Animator)
		{
			if (m_Animator.GetNextAnimatorStateInfo(0).IsTag("galaz_gniazdo"))
			{
				if (m_Parent.GetState() != CuckooState.FLIES)
				{
					m_Parent.OnWormCatched();
					ToState(202);
				}
			}
			else if (m_Animator.GetNextAnimatorStateInfo(0).IsTag("galaz_violett"))
			{
				if (m_Parent.GetState() != CuckooState.FLIES)
				{
					m_Parent.OnWormCatched();
					ToState(505);
				}
			}
			else if (m_Animator.GetNextAnimatorStateInfo(0).IsTag("violett_galaz"))
			{
				if (m_Parent.GetState() != CuckooState.FLIES)
				{
					m_Parent.OnWormLeftForViolett();
					ToState(503);
				}
			}
			else if (m_Animator.GetNextAnimatorStateInfo(0).IsTag("robak_zjedzony"))
			{
				m_Parent.OnWormGivenToChicks();
			}
			else if (m_Animator.GetNextAnimatorStateInfo(0).IsTag("gniazdo_galaz") || m_Animator.GetNextAnimatorStateInfo(0).IsTag("gniazdo_kladka"))
			{
				if (m_Parent.GetState() != CuckooState.FLIES)
				{
					m_Parent.OnWormGivenToChicks();
					if (m_Parent.AreBlackberriesAtFootbridge())
					{
						// Blackberries at the footbridge send the bird from the nest to the
						// footbridge (401) instead of back to the branch (301).
						ToState(401);
					}
					else
					{
						ToState(301);
					}
				}
			}
			// CuckooNPC.IsPecking reads only this value, and every other current state counts as
			// OTHER.
			if (m_Animator.GetCurrentAnimatorStateInfo(0).IsTag("dziobanie_galaz"))
			{
				m_AnimatorState = AnimatorState.PECKING_AT_BRANCH;
			}
			else
			{
				m_AnimatorState = AnimatorState.OTHER;
			}
		}
	}

	/// <summary>
	/// Writes the code to the Animator first, then plays a legacy clip only for the flight-starting
	/// codes listed. Any other code, such as 2, 102 or 201, only changes the parameter. For
	/// example, 202 while the bird is not flying plays the branch-to-nest clip, which sets FLIES,
	/// and then tells the worm the cuckoo left the branch.
	/// </summary>
	public void ToState(int state)
	{
		m_Animator.SetInteger(m_BeginTransitionVariableId, state);
		switch (state)
		{
		case 1:
			if (m_Parent.GetState() != CuckooState.FLIES)
			{
				m_Parent.PlayFromClockToBranchClip();
			}
			break;
		case 202:
			if (m_Parent.GetState() != CuckooState.FLIES)
			{
				m_Parent.PlayFromBranchToNestClip();
				m_Parent.OnLeaveBranch();
			}
			break;
		case 505:
			if (m_Parent.GetState() != CuckooState.FLIES)
			{
				AdventureManager.Instance.SetVariable(1641, 1);
				m_Parent.PlayFromBranchToViolettClip();
			}
			break;
		case 301:
			if (m_Parent.GetState() != CuckooState.FLIES)
			{
				m_Parent.PlayFromNestToBranchClip();
			}
			break;
		case 103:
			if (m_Parent.GetState() != CuckooState.FLIES)
			{
				m_Parent.PlayFromFootbridgeToBranchClip();
			}
			break;
		case 101:
			if (m_Parent.GetState() != CuckooState.FLIES)
			{
				m_Parent.PlayFromBranchToFootbridgeClip();
			}
			break;
		case 503:
			if (m_Parent.GetState() != CuckooState.FLIES)
			{
				m_Parent.PlayFromViolettToBranchClip();
			}
			break;
		case 401:
			if (m_Parent.GetState() != CuckooState.FLIES)
			{
				m_Parent.PlayFromNestToFootbridgeClip();
			}
			break;
		}
	}

	public void OnBranchFromFootbridgeReached()
	{
		ToState(104);
	}

	public void OnFootbridgeFromBranchReached()
	{
		ToState(102);
	}

	public void OnNestFromBranchReached()
	{
		ToState(203);
	}

	public void OnBranchFromNestReached()
	{
		ToState(302);
	}

	public void OnBranchFromClockReached()
	{
		ToState(2);
	}

	public void OnNestFromFootbridgeReached()
	{
	}

	public void OnFootbridgeFromNestReached()
	{
		ToState(402);
	}

	public void OnBranchFromViolettReached()
	{
		ToState(504);
	}

	public void OnViolettFromBranchReached()
	{
		ToState(502);
	}
}
