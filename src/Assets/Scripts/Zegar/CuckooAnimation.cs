/*
 * Moves a cuckoo between the clock, branch, nest, footbridge and Violett by playing legacy
 * Animation clips, and keeps its CuckooNPC parent and adventure variable 30255 in step. Init adds
 * an end-of-clip event to each flight clip. Each Play method marks the parent as FLIES and starts
 * a clip. When the clip ends, Unity calls the matching handler, which records the arrival spot in
 * variable 30255, sets the parent's state and passes the arrival on to the parent. Init must run
 * before any Play call, because only Init sets m_Parent and m_Animation. Write and Read save and
 * restore the current clip's name, speed and time in one fixed order.
 */
using UnityEngine;

public class CuckooAnimation : AnimationHandler
{
	/// <summary>
	/// Clip names as stored on the Animation component. Init and the Play methods repeat these
	/// strings as literals, so renaming a clip means changing every copy.
	/// </summary>
	public const string ZEGAR_GALAZ = "z_zegara_na_dol";

	public const string GALAZ_GNIAZDO = "z_dol_do_gniazda";

	public const string GNIAZDO_GALAZ = "z_gniazda_do_dol";

	public const string GALAZ_KLADKA = "z_dol_na_1_plan";

	public const string KLADKA_GALAZ = "z_1_plan_do_dol";

	public const string GNIAZDO_KLADKA = "z_gniazda_na_1_plan";

	public const string GALAZ_VIOLETT = "z_dol_do_violett";

	public const string VIOLETT_GALAZ = "z_violett_do_dol";

	/// <summary>
	/// Values the arrival handlers write to adventure variable 30255, one per spot. The handlers
	/// use the matching literals rather than these constants.
	/// </summary>
	private const int VARIABLE_KUKULKA_STAN_AT_CLOCK = 0;

	private const int VARIABLE_KUKULKA_STAN_AT_BRANCH = 1;

	private const int VARIABLE_KUKULKA_STAN_AT_NEST = 2;

	private const int VARIABLE_KUKULKA_STAN_AT_FOOTBRIDGE = 3;

	private const int VARIABLE_KUKULKA_STAN_FLIES = 4;

	private const int VARIABLE_KUKULKA_STAN_AT_VIOLETT = 5;

	private CuckooNPC m_Parent;

	private Animation m_Animation;

	public void Init(CuckooNPC _parent)
	{
		// Sets the stored spot to 0, the clock value, so a fresh start counts the cuckoo as at the
		// clock.
		AdventureManager.Instance.SetVariable(30255, 0);
		m_Parent = _parent;
		m_Animation = GetComponent<Animation>();
		// For each flight clip, an event at clip.length fires the named handler once the flight
		// ends. ClampForever holds the last frame instead of looping or snapping back. Unity finds
		// the handler by name, so each functionName must match a method below exactly. Running
		// Init twice would add a second event to each clip and call each arrival handler twice.
		AnimationClip animationClip = m_Animation.GetClip("z_dol_do_gniazda");
		AnimationEvent animationEvent = new AnimationEvent();
		animationEvent.functionName = "OnNestFromBranchReached";
		animationEvent.time = animationClip.length;
		animationClip.wrapMode = WrapMode.ClampForever;
		animationClip.AddEvent(animationEvent);
		animationClip = m_Animation.GetClip("z_gniazda_do_dol");
		animationEvent = new AnimationEvent();
		animationEvent.functionName = "OnBranchFromNestReached";
		animationEvent.time = animationClip.length;
		animationClip.wrapMode = WrapMode.ClampForever;
		animationClip.AddEvent(animationEvent);
		animationClip = m_Animation.GetClip("z_zegara_na_dol");
		animationEvent = new AnimationEvent();
		animationEvent.functionName = "OnBranchFromClockReached";
		animationEvent.time = animationClip.length;
		animationClip.wrapMode = WrapMode.ClampForever;
		animationClip.AddEvent(animationEvent);
		animationClip = m_Animation.GetClip("z_dol_na_1_plan");
		animationEvent = new AnimationEvent();
		animationEvent.functionName = "OnFootbridgeFromBranchReached";
		animationEvent.time = animationClip.length;
		animationClip.wrapMode = WrapMode.ClampForever;
		animationClip.AddEvent(animationEvent);
		animationClip = m_Animation.GetClip("z_1_plan_do_dol");
		animationEvent = new AnimationEvent();
		animationEvent.functionName = "OnBranchFromFootbridgeReached";
		animationEvent.time = animationClip.length;
		animationClip.wrapMode = WrapMode.ClampForever;
		animationClip.AddEvent(animationEvent);
		animationClip = m_Animation.GetClip("z_gniazda_na_1_plan");
		animationEvent = new AnimationEvent();
		animationEvent.functionName = "OnFootbridgeFromNestReached";
		animationEvent.time = animationClip.length;
		animationClip.wrapMode = WrapMode.ClampForever;
		animationClip.AddEvent(animationEvent);
		animationClip = m_Animation.GetClip("z_dol_do_violett");
		animationEvent = new AnimationEvent();
		animationEvent.functionName = "OnViolettFromBranchReached";
		animationEvent.time = animationClip.length;
		animationClip.wrapMode = WrapMode.ClampForever;
		animationClip.AddEvent(animationEvent);
		animationClip = m_Animation.GetClip("z_violett_do_dol");
		animationEvent = new AnimationEvent();
		animationEvent.functionName = "OnBranchFromViolettReached";
		animationEvent.time = animationClip.length;
		animationClip.wrapMode = WrapMode.ClampForever;
		animationClip.AddEvent(animationEvent);
	}

	/// <summary>
	/// An empty receiver, so an animation event that names OnTransitionBegin has a method to call.
	/// </summary>
	public void OnTransitionBegin(AnimationEvent evt)
	{
	}

	/// <summary>
	/// Passes the fly-state number straight to the parent's animator.
	/// </summary>
	private void ToFly(int whichFlyState)
	{
		m_Parent.AnimatorToState(whichFlyState);
	}

	public void PlayFromBranchToNestClip()
	{
		// Each Play method sets FLIES before starting its clip, so the parent counts the cuckoo as
		// in transit until an arrival handler replaces that state.
		m_Parent.SetState(CuckooState.FLIES);
		PlayClip("z_dol_do_gniazda");
	}

	public void PlayFromNestToBranchClip()
	{
		m_Parent.SetState(CuckooState.FLIES);
		PlayClip("z_gniazda_do_dol");
	}

	private void OnBranchFromNestReached()
	{
		// Every arrival handler follows one order: write the spot value to variable 30255, set the
		// parent state, then notify the parent. The parent's callback therefore already sees both
		// values updated.
		AdventureManager.Instance.SetVariable(30255, 1);
		m_Parent.SetState(CuckooState.AT_BRANCH);
		m_Parent.OnBranchFromNestReached();
	}

	private void OnNestFromBranchReached()
	{
		AdventureManager.Instance.SetVariable(30255, 2);
		m_Parent.SetState(CuckooState.AT_NEST);
		m_Parent.OnNestFromBranchReached();
	}

	public void PlayFromNestToFootbridgeClip()
	{
		m_Parent.SetState(CuckooState.FLIES);
		PlayClip("z_gniazda_na_1_plan");
	}

	private void OnNestFromFootbridgeReached()
	{
		AdventureManager.Instance.SetVariable(30255, 2);
		m_Parent.SetState(CuckooState.AT_NEST);
		m_Parent.OnNestFromFootbridgeReached();
	}

	private void OnFootbridgeFromNestReached()
	{
		AdventureManager.Instance.SetVariable(30255, 3);
		m_Parent.SetState(CuckooState.AT_FOOTBRIDGE);
		m_Parent.OnFootbridgeFromNestReached();
	}

	public void PlayFromBranchToFootbridgeClip()
	{
		m_Parent.SetState(CuckooState.FLIES);
		PlayClip("z_dol_na_1_plan");
	}

	public void PlayFromFootbridgeToBranchClip()
	{
		m_Parent.SetState(CuckooState.FLIES);
		PlayClip("z_1_plan_do_dol");
	}

	private void OnBranchFromFootbridgeReached()
	{
		AdventureManager.Instance.SetVariable(30255, 1);
		m_Parent.SetState(CuckooState.AT_BRANCH);
		m_Parent.OnBranchFromFootbridgeReached();
	}

	private void OnFootbridgeFromBranchReached()
	{
		// The footbridge writes 3, the same value whether the cuckoo arrives from the nest or from
		// the branch.
		AdventureManager.Instance.SetVariable(30255, 3);
		m_Parent.SetState(CuckooState.AT_FOOTBRIDGE);
		m_Parent.OnFootbridgeFromBranchReached();
	}

	public void PlayFromClockToBranchClip()
	{
		m_Parent.SetState(CuckooState.FLIES);
		PlayClip("z_zegara_na_dol");
	}

	private void OnClockFromBranchReached()
	{
		AdventureManager.Instance.SetVariable(30255, 0);
		m_Parent.SetState(CuckooState.AT_CLOCK);
		m_Parent.OnClockFromBranchReached();
	}

	private void OnBranchFromClockReached()
	{
		AdventureManager.Instance.SetVariable(30255, 1);
		m_Parent.SetState(CuckooState.AT_BRANCH);
		m_Parent.OnBranchFromClockReached();
	}

	public void PlayFromBranchToViolettClip()
	{
		m_Parent.SetState(CuckooState.FLIES);
		PlayClip("z_dol_do_violett");
	}

	public void PlayFromViolettToBranchClip()
	{
		m_Parent.SetState(CuckooState.FLIES);
		PlayClip("z_violett_do_dol");
	}

	private void OnBranchFromViolettReached()
	{
		AdventureManager.Instance.SetVariable(30255, 1);
		m_Parent.SetState(CuckooState.AT_BRANCH);
		m_Parent.OnBranchFromViolettReached();
	}

	private void OnViolettFromBranchReached()
	{
		// Writes 5, the value of VARIABLE_KUKULKA_STAN_AT_VIOLETT.
		AdventureManager.Instance.SetVariable(30255, 5);
		m_Parent.SetState(CuckooState.AT_VIOLETT);
		m_Parent.OnViolettFromBranchReached();
	}

	public void Write(GameBinaryWriter writer)
	{
		// Writes a string followed by two floats. Read must take them back in this same order.
		writer.Write(GetCurrentClipName());
		writer.Write(GetCurrentClipSpeed());
		writer.Write(GetCurrentClipTime());
	}

	public void Read(GameBinaryReader reader)
	{
		// Reads in the same order Write used. Changing the order on either side would misread
		// saves already written.
		SetCurrentClipName(reader.ReadString());
		SetCurrentClipSpeed(reader.ReadSingle());
		SetCurrentClipTime(reader.ReadSingle());
	}
}
