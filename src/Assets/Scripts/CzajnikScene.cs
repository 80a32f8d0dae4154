/*
 * Scripted entry for the hero: takes the hero controller off player input, moves it along one of
 * two curve paths with a custom animator value, and restores control when the path ends. The path
 * depends on whether the previous location was Labirynt.
 */
using UnityEngine;

public class CzajnikScene : AdventureScene 
{
	public CurvePaths curve;
	public CurvePaths curve_stairs;
	
	CurvePathMover mover;
	
	[System.NonSerialized]
	public bool macamLyche;
	
	
	int customAnimationId;
	int customAnimation;
	
	public override bool CanPlayCutscene
	{
		get
		{
			// Cutscenes are blocked while macamLyche is set.
			return base.CanPlayCutscene && !macamLyche;
		}
	}
	
	public override void Start()
	{
		base.Start();
	}
	
	public void StartScene(string s,int i)
	{
		// Variable 30154 stays 1 until BackToNormal resets it.
		AdventureManager.Instance.SetVariable(30154,1);
		
		CutsceneManager.Instance.PlayCutsceneChecked(3,true);
		
		mover = ctrl.GetComponent<CurvePathMover>();
		
		// The controller is reset and disabled so the mover, driven from AnimatorUpdated, takes
		// over motion.
		ctrl.Reset();
		ctrl.AnimatorUpdated+=OnAnimationUpdate;
		ctrl.ObjectUpdated+=OnObjectUpdate;
		
		ctrl.DisableController();
		
		if(AdventureManager.Instance.PreviousLocation != Location.Labirynt)
		{
			mover.Reached+=ReachedNode;
			
			mover.curvePaths.Add(curve);
			mover.looker.enabled = true;
			
			customAnimationId = Animator.StringToHash("CustomAnimation");
			customAnimation = 46;
			
			ctrl.Animator.SetInteger(customAnimationId,customAnimation);
		}
		else
		{
			mover.Reached+=ReachedNode2;
			
			mover.curvePaths.Add(curve_stairs);
			mover.looker.enabled = true;
			mover.looker.onlyY = true;
			mover.looker.reverse = true;
			
			customAnimationId = Animator.StringToHash("CustomAnimation");
			customAnimation = 49;
			
			ctrl.Animator.SetInteger(customAnimationId,customAnimation);
		}
	}
	
	public void SetCustomAnimToRollBackStand()
	{
		customAnimation = 47;	
	}
	public void SetCustomAnimToStand()
	{
		customAnimation = 1;
	}
	
	/// <summary>
	/// A null curvePath means the mover has finished all paths; the handler unsubscribes so a later
	/// path does not trigger it again.
	/// </summary>
	public void ReachedNode()
	{
		if(mover.curvePath ==null)
		{
			Invoke("BackToNormal",2.8f);
			mover.Reached-=ReachedNode;
		}
		
	}
	public void ReachedNode2()
	{
		if(mover.curvePath ==null)
		{
			// Coming from Labirynt, control returns immediately instead of after 2.8 seconds.
			BackToNormal();
			mover.Reached-=ReachedNode2;
		}
		
	}
	
	public void BackToNormal()
	{
		
		ctrl.EnableController();
		
		ctrl.AnimatorUpdated-=OnAnimationUpdate;
		ctrl.ObjectUpdated-=OnObjectUpdate;
		
		mover.looker.enabled = true;
		mover.looker.onlyY = false;
	
		AdventureManager.Instance.SetVariable(30154,0);
			
	}
	
	public void OnAnimationUpdate()
	{
		mover.MakeMove();
	}
	
	void OnObjectUpdate()
	{
		// Once the animator is entering a state tagged custom, the value is cleared so the custom
		// animation is not requested again.
		if(ctrl.Animator.GetNextAnimatorStateInfo(0).IsTag("custom"))
		{
			customAnimation = 0;
		}
		
		ctrl.Animator.SetInteger(customAnimationId,customAnimation);
	}
	
}
