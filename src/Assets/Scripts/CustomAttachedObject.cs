/*
 * Base component for a scene object that the NPC Violett can attach to. AttachViolett caches the
 * NPC's NPCController, Animator and CurvePathMover, disables that mover, sets State to Idle and
 * turns on updateEnabled. DettachViolett turns the flag off and drops the mover reference. The
 * path accessors choose between the Part0 and Part1 transform arrays by m_Phase. The finish
 * callbacks report this object to the WyspaController, and the remaining virtual hooks are empty
 * here, left for subclasses to fill in.
 */
using UnityEngine;

public class AttachedToObject : MonoBehaviour
{
	/// <summary>
	/// Starts as None and becomes Idle only when AttachViolett runs; after that, State is the only
	/// way it changes.
	/// </summary>
	private AttachedToState theState = AttachedToState.None;
	protected AdventureNPC Violett;
	protected NPCController ViolettController;
	protected CurvePathMover CurveMover2;

	protected AttachedToType Type;

	/// <summary>
	/// customAnimationId receives the Animator hash of "CustomAnimation" in AttachViolett, so later
	/// Animator calls can use the int instead of the string.
	/// </summary>
	protected int customAnimationId, customAnimation;
	
	protected Animator animator;

	public WyspaController Controller;
	
	public Transform TransformForViolett;
	
	public Transform ViolettSocket;
	
	public Transform[] InPathPart0;
	public Transform[] InPathPart1;
	public Transform[] OutPathPart0;
	public Transform[] OutPathPart1;
	
	protected int m_GoesCurrNodeNo;
	
	protected float[] m_fPhaseTimes;
	protected float m_fCurrTime;
	/// <summary>
	/// A value of 0 makes GetCurrentInPathPart, GetCurrentOutPathPart and GetTransformOut use the
	/// Part0 arrays; any other value makes them use the Part1 arrays.
	/// </summary>
	protected int m_Phase;

	protected bool updateEnabled;
	
	protected CurvePathMover CurveMover
	{
		get{return CurveMover2;}
		set{CurveMover2 = value;}
	}

	public void EnableUpdate(bool bEnabled)
	{
		updateEnabled = bEnabled;
	}

	public AttachedToState State
	{
		get {return theState;}
		set {theState = value;}
	}
	
	public Transform[] GetCurrentInPathPart()
	{
		if(m_Phase == 0)
                return InPathPart0;

		return InPathPart1;
	}

	public Transform[] GetCurrentOutPathPart()
	{
		if(m_Phase == 0)
                return OutPathPart0;

		return OutPathPart1;
	}

	public Transform GetTransformIn(int which)
	{
		if(m_Phase == 0)
			return InPathPart1[which];
		
		return InPathPart0[which];
	}

	public Transform GetTransformOut(int which)
	{
		if(m_Phase == 0)
			return OutPathPart0[which];
		
		return OutPathPart1[which];
	}
	
	/// <summary>
	/// Runs InitialModifyPaths once before any attach, so a subclass can adjust its path transforms
	/// before the NPC uses them.
	/// </summary>
	public virtual void Awake()
	{
		InitialModifyPaths();
	}
	
	public AttachedToType GetAttachedToType()
	{
		return Type;
	}
	
	/// <summary>
	/// The NPC must carry NPCController, Animator and CurvePathMover components. The CurvePathMover
	/// is disabled here and stays disabled while attached, because DettachViolett does not enable
	/// it again.
	/// </summary>
	public virtual void AttachViolett(AdventureNPC viol)
	{
		this.Violett = viol;
		ViolettController = viol.GetComponent<NPCController>();
		animator = viol.GetComponent<Animator>();
		customAnimationId = Animator.StringToHash("CustomAnimation");
		State = AttachedToState.Idle;
		CurveMover = Violett.GetComponent<CurvePathMover>();
		CurveMover.enabled = false;
		updateEnabled = true;
	}
	
	/// <summary>
	/// Clears only updateEnabled and the mover reference; Violett, ViolettController and animator
	/// keep their values.
	/// </summary>
	public virtual void DettachViolett()
	{
		updateEnabled = false;
		CurveMover = null;
	}
	
	public virtual void Read(GameBinaryReader reader)
	{
	}
	
	public virtual void Write(GameBinaryWriter writer)
	{
	}

	public virtual void StartInSequence()
	{
	}

	/// <summary>
	/// Controller must be assigned, or this call throws; the same holds for OnGoingOutFinished.
	/// </summary>
	public virtual void OnGoingInFinished()
	{
		Controller.OnGoingInFinished(this);
	}

	public virtual void StartOutSequence()
	{
	}

	public virtual void OnGoingOutFinished()
	{
		Controller.OnGoingOutFinished(this);
	}
	
	protected virtual void InitialModifyPaths()
	{
	}

	public virtual void OnObjectUpdateEvent()
	{
	}

	public virtual void OnAnimatorMoveEvent()
	{
	}
	
}
