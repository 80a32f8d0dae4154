/*
 * Runs a scripted jump for ctrl's character along curve. JumpOver sets variable 30293 to 1,
 * disables the controller, hooks animator and object updates, queues curve on the CurvePathMover
 * and requests CustomAnimation 27. Each animator update advances the mover. OnObjectUpdate clears
 * the request to 0 once the next state is tagged custom. When the mover has no path left,
 * ReachedNode requests animation 1, and BackToNormal, 0.3 s later, unhooks everything and sets
 * 30293 back to 0.
 */
using UnityEngine;

public class WulkanGoToLayer : AdventureItem {
	
	public NPCController ctrl;
    public CurvePaths curve;
    private CurvePathMover mover;

    private int customAnimationId;
    private int customAnimation;
    
    public override void OnInitialize()
    {
        base.OnInitialize();
	}
    
    public void JumpOver(string s,int i)
    {
        mover = ctrl.GetComponent<CurvePathMover>();
        // Pins the first waypoint to where the character stands, so the path starts from its
        // current position.
        curve.waypoints[0].transform.position = ctrl.transform.position;
        
        AdventureManager.Instance.SetVariable(30293,1);
        // PORUSZANIE
        ctrl.DisableController();
        ctrl.AnimatorUpdated += OnAnimationUpdate;
        ctrl.ObjectUpdated += OnObjectUpdate;
        mover.Reached += ReachedNode;
        mover.curvePaths.Add(curve);
        
        customAnimationId = Animator.StringToHash("CustomAnimation");
        customAnimation = 27;
        ctrl.Animator.SetInteger(customAnimationId, customAnimation); 
    }
    public void ReachedNode()
    {
        if (mover.curvePath == null)
        {
            customAnimation = 1;
            ctrl.Animator.SetInteger(customAnimationId, customAnimation); 
            Invoke("BackToNormal",0.3f);
        }
    }
    public void BackToNormal()
    {
        ctrl.EnableController();
        ctrl.AnimatorUpdated -= OnAnimationUpdate;
        ctrl.ObjectUpdated -= OnObjectUpdate;
        mover.Reached -= ReachedNode;
        AdventureManager.Instance.SetVariable(30293,0);
    }
    public void OnAnimationUpdate()
    {
        mover.MakeMove();
    }
    private void OnObjectUpdate()
    {
          // Once the animator is entering a state tagged custom, the request drops to 0 so later
          // frames stop asking for it.
          if (ctrl.Animator.GetNextAnimatorStateInfo(0).IsTag("custom"))
          {
            customAnimation = 0;
          }
          ctrl.Animator.SetInteger(customAnimationId, customAnimation);
    }
}
