/*
 * Scripts a ladder climb for ctrl's character. MoveToLadder resets and disables the controller,
 * turns off the Scale properties channel, queues curve and requests CustomAnimation 120. When
 * curve ends, ReachedNode plays cutscene 23 and animation 52. MoveDown runs 0.8 s later: it swaps
 * the Reached handler to ReachedNode2, queues curve2 and requests 121. When that path ends,
 * BackToNormal, 0.8 s later, restores the controller, the Scale channel and the handlers, while
 * animator updates drive mover.MakeMove throughout.
 */
using UnityEngine;

public class WulkanLadder : AdventureItem
{
    public NPCController ctrl;
    public CurvePaths curve;
    public CurvePaths curve2;
    
    private CurvePathMover mover;
    
    private int customAnimationId;
    private int customAnimation;
    private AdventureNPC advNPC;
    
    public override void OnInitialize()
    {
        base.OnInitialize();
        advNPC = ctrl.gameObject.GetComponent<AdventureNPC>();
    }
      
    public void MoveToLadder(string s,int i)
    {
        mover = ctrl.GetComponent<CurvePathMover>();
        // The first waypoint of curve and the last of curve2 are pinned to the current position,
        // so the climb starts and ends where the character stands.
        curve.waypoints[0].transform.position = ctrl.transform.position;
        curve2.waypoints[curve2.waypoints.Count-1].transform.position = ctrl.transform.position;
        
        ctrl.Reset();
        
        ctrl.AnimatorUpdated += OnAnimationUpdate;
        ctrl.ObjectUpdated += OnObjectUpdate;
        ctrl.DisableController();
        advNPC.EnablePropertiesChannel(ChannelType.Scale, false);
        mover.Reached += ReachedNode;
        mover.curvePaths.Add(curve);
        
        customAnimationId = Animator.StringToHash("CustomAnimation");
        customAnimation = 120;
        ctrl.Animator.SetInteger(customAnimationId, customAnimation);
    }
    
    public void ReachedNode()
    {
        if (mover.curvePath == null)
        {
            CutsceneManager.Instance.PlayCutsceneChecked(23);
            
            customAnimation = 52;
            ctrl.Animator.SetInteger(customAnimationId, customAnimation);
            
            Invoke("MoveDown",0.8f);
        }
    }
    public void MoveDown()
    {
        // The swap makes the end of curve2 reach ReachedNode2 instead of repeating the
        // top-of-ladder step.
        mover.Reached -= ReachedNode;
        mover.Reached += ReachedNode2;
        mover.curvePaths.Add(curve2);
        
        customAnimation = 121;
        ctrl.Animator.SetInteger(customAnimationId, customAnimation);
    }
    
    public void ReachedNode2()
    {
        if (mover.curvePath == null)
        {
            // OnObjectUpdate writes this value to the animator while it is still subscribed, until
            // BackToNormal.
            customAnimation = 1;
            Invoke("BackToNormal",0.8f);
        }
    }
    public void BackToNormal()
    {
        ctrl.EnableController();
        ctrl.AnimatorUpdated -= OnAnimationUpdate;
        ctrl.ObjectUpdated -= OnObjectUpdate;
        advNPC.EnablePropertiesChannel(ChannelType.Scale, true);
        mover.Reached -= ReachedNode2; 
    }
    public void OnAnimationUpdate()
    {
        mover.MakeMove();
    }
    private void OnObjectUpdate()
    {
          if (ctrl.Animator.GetNextAnimatorStateInfo(0).IsTag("custom"))
          {
            customAnimation = 0;
          }
          ctrl.Animator.SetInteger(customAnimationId, customAnimation);
    }
}
