/*
 * Moves the hero up the stairs in steps, then switches to a fall-down path when steam hits, and
 * returns control after landing. StairsGoUp must run before the steam methods, since it saves the
 * mover's manualUpdate that SteamFallDownOn restores. Start must have run first to fetch the
 * mover.
 */
using UnityEngine;
using System.Collections;

public class CzajnikSchody : AdventureItem 
{
	public ParticleSystem[] particle;
	public NPCController ctrl;
	public CurvePaths curve;
	public CurvePaths curveUp;
	CurvePathMover mover;
	
	
	int customAnimationId;
	int customAnimation;
	
	public float stepSapce;
	bool prevState;
	
	public bool startStep;
	
	void Start()
	{
		mover = ctrl.GetComponent<CurvePathMover>();
	}
	
	public void StairsGoUp(string a,int val)
	{
		// Moving the first waypoint to the hero makes the climb start where the hero stands.
		curveUp.waypoints[0].transform.position = ctrl.transform.position;
		mover.curvePaths.Add(curveUp);
		mover.looker.reverse = true;
		mover.looker.onlyY = true;
		
		prevState = mover.manualUpdate;
		mover.manualUpdate = startStep;
		
		StartCoroutine("StepSpaces");
		
		
		ctrl.Reset();
		ctrl.DisableController();
		ctrl.AnimatorUpdated+=OnAnimationUpdate;
		ctrl.ObjectUpdated+=OnObjectUpdate;
		
		customAnimationId = Animator.StringToHash("CustomAnimation");
		customAnimation = 48;
		
		ctrl.Animator.SetInteger(customAnimationId,customAnimation);
		
	}
	
	
	/// <summary>
	/// Every stepSapce seconds flips manualUpdate, so the mover alternates between moving and
	/// pausing, which gives the climb its stepping rhythm. The loop never ends on its own;
	/// SteamFallDownOn stops it.
	/// </summary>
	IEnumerator StepSpaces()
	{
		var time = 0f;
		
		while(true)
		{
			time+= 1*Time.deltaTime;
			
			if(time>stepSapce)
			{
				time = 0;
				if(mover.manualUpdate)
				{
					mover.manualUpdate = false;
				}
				else 
				{
					mover.manualUpdate = true;
				}
			}
			
			yield return 0;
		}
	}
	
	/// <summary>
	/// Emission is switched off again 0.3 seconds later by SteamStreamOff.
	/// </summary>
	public void SteamStreamOn()
	{
		for(int k =0; k < particle.Length-1;k++)
		{
			particle[k].enableEmission=true;
		}
		
		Invoke("SteamStreamOff",0.3f);
	}
	
	public void SteamFallDownOn()
	{
		mover.looker.reverse = false;
		mover.looker.onlyY = false;
		mover.curvePaths.Add(curve);
		mover.Reached+=ReachedNode;
		
		
		StopCoroutine("StepSpaces");
		// Restores the manualUpdate value saved in StairsGoUp before the fall path runs.
		mover.manualUpdate = prevState;
		
		customAnimationId = Animator.StringToHash("CustomAnimation");
		customAnimation = 46;
		
		ctrl.Animator.SetInteger(customAnimationId,customAnimation);
		GetComponent<SoundPlayer>().Play();
	}
	
	void SteamStreamOff()
	{
		for(int k =0; k < particle.Length-1;k++)
		{
			particle[k].enableEmission=false;
		}
	}
	
	public void ReachedNode()
	{
		if(mover.curvePath ==null)
		{
			// After the fall path ends, value 47 is requested and control returns 2.8 seconds
			// later.
			customAnimation = 47;
			Invoke("BackToNormal",2.8f);
		}
		
	}
	
	
	
	public void BackToNormal()
	{
		ctrl.EnableController();
		ctrl.AnimatorUpdated-=OnAnimationUpdate;
		ctrl.ObjectUpdated-=OnObjectUpdate;
		
		// ReachedNode is unsubscribed here, not in ReachedNode itself.
		mover.Reached-=ReachedNode;
	}
	
	
	public void OnAnimationUpdate()
	{
		mover.MakeMove();
	}
	
	void OnObjectUpdate()
	{
		if(ctrl.Animator.GetNextAnimatorStateInfo(0).IsTag("custom"))
		{
			customAnimation = 0;
		}
		
		ctrl.Animator.SetInteger(customAnimationId,customAnimation);
	}
}
