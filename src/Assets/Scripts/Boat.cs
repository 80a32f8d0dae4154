/*
 * Moves Violett along path nodes when she boards or leaves the boat, and keeps her pinned to the
 * boat while seated. Update dispatches on the inherited State: Idle and Rowing copy
 * TransformForViolett each frame, GoesIn walks the In path backwards, and GoesOut waits, turns and
 * then walks the Out path forwards. StartInSequence or StartOutSequence must run first, because
 * they reset m_Phase, m_fCurrTime and m_GoesCurrNodeNo, which the per-frame walkers share. Each
 * walk has two phases, and the end of phase 1 notifies Controller and changes State.
 */
using System;
using UnityEngine;


public class Boat : AttachedToObject
{
	/// <summary>
	/// Seconds for the turn between the first two Out nodes; it also normalises the slerp factor.
	/// </summary>
	private const float _ROTATION_TIME=0.65f;
	
    public GrasshopperBoatJumpBridge JumpBridge;
    public BoatType boatType;

    /// <summary>
    /// Out-sequence stages, normally one active at a time: standingEnabled waits, rotationEnabled
    /// turns and goingEnabled walks. Only UpdateGoesOut reads them.
    /// </summary>
    private bool standingEnabled;
    private bool rotationEnabled;
    private bool goingEnabled;

    private Quaternion startRotation;
    private Vector3 startPosition;
	
	
    public Boat () : base ()
    {
    }
    /// <summary>
    /// Type is derived from the inspector boatType before base.Awake() runs; any other boatType
    /// leaves Type unchanged.
    /// </summary>
    public override void Awake()
    {
        if(boatType == BoatType.Grasshopper)
        {
            Type = AttachedToType.GrasshopperBoat;
        }
        else if(boatType ==BoatType.Small)
        {
            Type = AttachedToType.SmallBoat;
        }

        base.Awake();

        // Seconds per walk phase, indexed by m_Phase: phase 0 lasts 2 and phase 1 lasts 3, split
        // evenly by the node count.
        m_fPhaseTimes = new float[2];
        m_fPhaseTimes[0] = 2;
        m_fPhaseTimes[1] = 3;
    }

    public override void Read(GameBinaryReader reader)
    {
        base.Read(reader);
    }
    public override void Write(GameBinaryWriter writer)
    {
        base.Write(writer);
    }
    public void OnBeforeEnter()
    {

    }

    /// <summary>
    /// Each stage can hand over to the next within the same frame, because the checks run in order:
    /// standing, then rotation, then going.
    /// </summary>
    void UpdateGoesOut()
    {
        Transform T1,T2;

        Transform[] PathPart = GetCurrentOutPathPart(); 
        m_fCurrTime += Time.deltaTime;

        if (standingEnabled)
        {
            // Violett stands still for 0.7 s after OnGoOutBoatPhase0Started, and the timer then
            // restarts at zero for the turn.
            if (m_fCurrTime > 0.7f)
            {
                m_fCurrTime = 0;
                standingEnabled = false;
                rotationEnabled = true;
            }
        }

        if(rotationEnabled)
        {
            // Clamping makes the last turn frame land exactly on T2's rotation (t = 1) before the
            // walk begins.
            if(m_fCurrTime >= _ROTATION_TIME)
            {
                m_fCurrTime = _ROTATION_TIME;
                rotationEnabled=false;
                goingEnabled=true;
            }

            T1 = GetTransformOut(0);
            T2 = GetTransformOut(1);

            float t = m_fCurrTime/_ROTATION_TIME;
            Quaternion ParRotation = Quaternion.Slerp(T1.rotation, T2.rotation, t);
            Violett.SetRotation(ref ParRotation);

            // The timer is reset only after the final slerp has used t = 1, so the walk starts
            // from zero rather than from 0.65.
            if (!rotationEnabled)
            {
                m_fCurrTime = 0;
            }
        }

        if (goingEnabled)
        {
			// The walk continues while a next node exists. With 4 nodes, the segments 0→1, 1→2 and
			// 2→3 are walked.
			if(m_GoesCurrNodeNo+1<PathPart.Length)
			{
	            T1 = GetTransformOut(m_GoesCurrNodeNo);
	            T2 = GetTransformOut(m_GoesCurrNodeNo + 1);

	            // Example: with m_Phase 0 and a 4-node path part, 2 / 4 = 0.5 s per segment, so
	            // the three segments take 1.5 s.
	            float PathPartTime = m_fPhaseTimes[m_Phase] / PathPart.Length;

	            if (m_fCurrTime > PathPartTime)
	            {
	                // The overshoot is kept so no time is lost: 0.53 against a 0.5 s segment
	                // carries 0.03 into the next one. No position is set on this frame.
	                m_fCurrTime = Mathf.Repeat(m_fCurrTime, PathPartTime);
	                m_GoesCurrNodeNo++;
	            }
	            else
	            {
	                float t = m_fCurrTime / PathPartTime;
	                Violett.transform.position = Vector3.Lerp(T1.position, T2.position, t);
	
	                // The first segment keeps the orientation reached by the turn, which ended on
	                // node 1's rotation.
	                if(m_GoesCurrNodeNo>0)
	                {
	                    Quaternion ParRotation = Quaternion.Slerp(T1.rotation, T2.rotation, t);
	                    Violett.SetRotation(ref ParRotation);
	                }
	            }
			}
			else
			{
				// When phase 0 ends, the walk switches to phase 1 at node 0 and stays in the going
				// stage; when phase 1 ends, the going stage is cleared.
				if(m_Phase==0)
				{
					OnGoOutBoatPhase0Finished();
				}
				else
				{
		            goingEnabled=false;
		            OnGoOutBoatPhase1Finished();
				}
			}
        }
    }

    /// <summary>
    /// Walks the In path from m_GoesCurrNodeNo down toward node 0, blending both position and
    /// rotation on every segment.
    /// </summary>
    void UpdateGoesIn()
    {
        Transform T1,T2;

        Transform[] PathPart = GetCurrentInPathPart(); 
        m_fCurrTime += Time.deltaTime;
        // Node 0 ends the walk, so reaching it finishes the current phase instead of moving
        // Violett.
        if(m_GoesCurrNodeNo>0)
        {
            T1 = GetTransformIn(m_GoesCurrNodeNo);
            T2 = GetTransformIn(m_GoesCurrNodeNo - 1);

            // This uses the same split as the out walk: phase 1 with 6 nodes gives 3 / 6 = 0.5 s
            // per segment.
            float PathPartTime = m_fPhaseTimes[m_Phase] / PathPart.Length;
            if (m_fCurrTime > PathPartTime)
            {
                m_fCurrTime = Mathf.Repeat(m_fCurrTime, PathPartTime);
                m_GoesCurrNodeNo--;
            }
            else
            {
                float t = m_fCurrTime / PathPartTime;
                Violett.transform.position = Vector3.Lerp(T1.position, T2.position, t);

                Quaternion ParRotation = Quaternion.Slerp(T1.rotation, T2.rotation, t);
                Violett.SetRotation(ref ParRotation);
            }
        }
        else
        {
            // Phase 0 hands over to phase 1 with the index set to the last node of InPathPart0;
            // phase 1 ends the sequence.
            if(m_Phase==0)
            {
                OnGoInBoatPhase0Finished();
            }
			else
			{
	            OnGoInBoatPhase1Finished();
			}
        }
    }

    void UpdateIdleOrRowing()
    {
        Violett.transform.position = TransformForViolett.position; 
        Quaternion ParRotation=TransformForViolett.rotation;
        Violett.SetRotation(ref ParRotation);
    }


	/// <summary>
	/// Nothing happens until updateEnabled is set. States with no branch here, such as None after
	/// leaving, run no walker.
	/// </summary>
	public void Update()
	{
		if(updateEnabled)
		{

			if(boatType==BoatType.Grasshopper)
			{
				// customAnimationId is cleared once layer 0 is heading to a custom, idle or sit
				// state, so the same request is not applied again.
				if(animator.GetNextAnimatorStateInfo(0).IsTag("custom"))
				{
					animator.SetInteger(customAnimationId, 0);
				}
				else
				if(animator.GetNextAnimatorStateInfo(0).IsTag("idle"))
				{
					animator.SetInteger(customAnimationId, 0);
				}
				else
				if(animator.GetNextAnimatorStateInfo(0).IsTag("sit"))
				{
					animator.SetInteger(customAnimationId, 0);
				}			
			}
			


			if(State==AttachedToState.Idle)
			{
                UpdateIdleOrRowing();
			}
			else
			if(State==AttachedToState.Rowing)
			{
				UpdateIdleOrRowing();
			}
			else
			if(State==AttachedToState.GoesIn)
			{
				UpdateGoesIn();
			}
			else
			if(State==AttachedToState.GoesOut)
			{
				UpdateGoesOut();
			}
		}
	}

    private void OnGoOutBoatPhase0Started()
    {
        standingEnabled=true;
        m_fCurrTime = 0.0f;

        animator.SetInteger(customAnimationId, 48);
    }
    private void OnGoOutBoatPhase0Finished()
    {
        m_Phase = 1;
        m_GoesCurrNodeNo = 0;

        OnGoOutBoatPhase1Started();
    }
    private void OnGoOutBoatPhase1Started()
    {
        animator.SetInteger(customAnimationId, 49);
    }
    /// <summary>
    /// State None stops Update from moving Violett; the phase and node index return to 0 for the
    /// next out sequence.
    /// </summary>
    private void OnGoOutBoatPhase1Finished()
    {
        m_Phase = 0;
        m_GoesCurrNodeNo = 0;

        animator.SetInteger(customAnimationId, 1);
        Controller.OnGoingOutFinished(this);
        State = AttachedToState.None;
    }

    void OnGoInBoatPhase0Started()
    {
        m_fCurrTime = 0.0f;
        animator.SetInteger(customAnimationId, 48);
    }
    void OnGoInBoatPhase0Finished()
    {
        m_Phase = 1;
        m_GoesCurrNodeNo = InPathPart0.Length - 1;

        OnGoInBoatPhase1Started();
    }
    void OnGoInBoatPhase1Started()
    {
        animator.SetInteger(customAnimationId, 49);
    }
    /// <summary>
    /// State Idle makes Update pin Violett to TransformForViolett from now on.
    /// </summary>
    void OnGoInBoatPhase1Finished()
    {
        m_Phase = 0;
        m_GoesCurrNodeNo = InPathPart1.Length - 1;
        
        Controller.OnGoingInFinished(this);
        animator.SetInteger(customAnimationId, 87);
        State = AttachedToState.Idle;
    }

	
    /// <summary>
    /// Reorients the path node transforms in place. The rotations add to the scene transforms, so
    /// running this again would turn them further. Turns about up by 90 and then 180 total 270°
    /// about the same local axis. For the Grasshopper boat, the inner loops skip the first and last
    /// nodes of InPathPart1 and OutPathPart1. The last In node gets only a 180° turn, and
    /// OutPathPart0[0] gets only the 90° X turn.
    /// </summary>
    protected override void InitialModifyPaths()
    {
        base.InitialModifyPaths();

        if (boatType == BoatType.Grasshopper)
        {
            for (int i = 0; i < InPathPart0.Length; i++)
            {
                InPathPart0[i].Rotate(Vector3.right, 90);
                InPathPart0[i].Rotate(Vector3.up, 90);
                InPathPart0[i].Rotate(Vector3.up, 180);
            }
            for (int i = 1; i < InPathPart1.Length - 1; i++)
            {
                InPathPart1[i].Rotate(Vector3.right, 90);
                InPathPart1[i].Rotate(Vector3.up, 90);
                InPathPart1[i].Rotate(Vector3.up, 180);
            }
            InPathPart1[InPathPart1.Length - 1].Rotate(Vector3.up, 180);

            for (int i = 0; i < OutPathPart0.Length; i++)
            {
                OutPathPart0[i].Rotate(Vector3.right, 90);

                if (i > 0)
                {
                    OutPathPart0[i].Rotate(Vector3.up, 90);
                }
            }
            for (int i = 1; i < OutPathPart1.Length - 1; i++)
            {
                OutPathPart1[i].Rotate(Vector3.right, 90);
                OutPathPart1[i].Rotate(Vector3.up, 90);
            }
        }
        else if (boatType == BoatType.Small)
        {
            // The Small boat only flips its In nodes 180° about local Y, and InPathPart1[0] is
            // left as it is.
            for (int i = 0; i < InPathPart0.Length; i++)
            {
                InPathPart0[i].Rotate(Vector3.up, 180);
            }
            for (int i = 1; i < InPathPart1.Length; i++)
            {
                InPathPart1[i].Rotate(Vector3.up, 180);
            }
        }
    }
    /// <summary>
    /// The in walk counts down from InPathPart1's last index, and unlike the out sequence it has no
    /// standing or turning stage.
    /// </summary>
    public override void StartInSequence()
    {
        base.StartInSequence();

        State = AttachedToState.GoesIn;

        m_Phase = 0;
        m_fCurrTime = 0.0f;
        m_GoesCurrNodeNo = InPathPart1.Length - 1;

        OnGoInBoatPhase0Started();

        // GrasshopperBoatAnimations.Update starts the departure clip when its idle timer fires;
        // stopping the timer keeps that from happening during boarding.
        if (Type == AttachedToType.GrasshopperBoat)
        {
            GetComponent<GrasshopperBoatAnimations>().StopIdleTimer();
        }
    }
    /// <summary>
    /// Setting Idle makes Update keep Violett on TransformForViolett.
    /// </summary>
    public void SitDown()
    {
        animator.SetInteger(customAnimationId, 85);
        State = AttachedToState.Idle;
    }
    public override void StartOutSequence()
    {
        base.StartOutSequence();

        State = AttachedToState.GoesOut;

        m_Phase = 0;
        m_fCurrTime = 0.0f;
        m_GoesCurrNodeNo = 0;

        OnGoOutBoatPhase0Started();
    }

    /// <summary>
    /// Draws editor lines between consecutive nodes of both In path parts; the Out paths are not
    /// drawn.
    /// </summary>
    public void OnDrawGizmos()
    {
        if (InPathPart0 != null)
        {
            for (int i = 0; i < InPathPart0.Length - 1; i++)
            {
                Gizmos.DrawLine(InPathPart0[i].position, InPathPart0[i + 1].position);
            }
        }
        if (InPathPart1 != null)
        {
            for (int i = 0; i < InPathPart1.Length - 1; i++)
            {
                Gizmos.DrawLine(InPathPart1[i].position, InPathPart1[i + 1].position);
            }
        }
    }

   /// <summary>
   /// For the Small boat, ViolettController is snapped to the anchor and given an up normal after
   /// the base update.
   /// </summary>
   public override void OnObjectUpdateEvent()
   {
     base.OnObjectUpdateEvent();

        if (Type == AttachedToType.SmallBoat)
        {
            ViolettController.transform.position = TransformForViolett.position;
            ViolettController.transform.rotation = TransformForViolett.rotation;
            ViolettController.OverrideNormal(Vector3.up);
        }
   }
   public override void OnAnimatorMoveEvent()
   {
     base.OnAnimatorMoveEvent();


                // For any boat type, a pending custom request is cleared once the transition
                // toward it has started.
                if (animator.GetNextAnimatorStateInfo(0).IsTag("custom"))
                {
                    animator.SetInteger(customAnimationId, 0);
                }

            if(Type==AttachedToType.GrasshopperBoat)
            {
				// While layer 0 is in a turn-tagged state or blending toward one,
				// ViolettController is moved from the bridge's standBackTransform to its
				// sitTransform according to that state's progress.
				if((animator.IsInTransition(0) && animator.GetNextAnimatorStateInfo(0).IsTag("turn")) || animator.GetCurrentAnimatorStateInfo(0).IsTag("turn"))
                {
					AnimatorStateInfo cur=animator.GetCurrentAnimatorStateInfo(0);
					AnimatorStateInfo next=animator.GetNextAnimatorStateInfo(0);

					float t=0;

					if(cur.IsTag("turn"))
					{
						t=cur.normalizedTime;
					}

					// If both states carry the turn tag, the next state's time wins.
					if(next.IsTag("turn"))
					{
						t=next.normalizedTime;
					}				

					// normalizedTime goes past 1 after a state's first cycle, so clamping holds
					// Violett at sitTransform. Example: t = 0.5 puts her halfway between the two
					// transforms.
					if(t>1)
						t=1;


					ViolettController.transform.rotation=Quaternion.Slerp(JumpBridge.standBackTransform.rotation,JumpBridge.sitTransform.rotation,t);
					ViolettController.transform.position=Vector3.Lerp(JumpBridge.standBackTransform.position,JumpBridge.sitTransform.position,t);
                }
            }
   }
}
