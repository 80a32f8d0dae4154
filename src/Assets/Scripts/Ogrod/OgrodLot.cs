/*
 * Flies an NPC along one of two curve paths. PrepareToFly takes the NPC out of its controller,
 * hooks its animator and object updates, sets a custom animation and calls Fly shortly after. Fly
 * moves the chosen curve's start to the NPC and ramps the mover's speed in Update. A node on the
 * curve lowers the target speed, and when the mover runs out of paths the landing animation is set
 * and LandOnGround runs. EnableController hands control back and removes the update hooks.
 */
using UnityEngine;

public class OgrodLot : AdventureItem
{
    public NPCController npcController;

    public CurvePaths curveOn;
    public CurvePaths curveFrom;

    private CurvePathMover curveMover;

    private int customAnimationId;
    private int customAnimation;
    private int direction;

    private bool isFlying;

    private float targetSpeed;
    private float startSpeed;
    private float lerpTime;

    public override void OnInitialize()
    {
        base.OnInitialize();

        customAnimationId = Animator.StringToHash("CustomAnimation");
        curveMover = npcController.GetComponent<CurvePathMover>();
    }

    public void PrepareToFly(string s, int direction)
    {
        npcController.Reset();
        npcController.AnimatorUpdated += new NPCController.AnimatorUpdateEventHandler(OnAnimationUpdate);
        npcController.ObjectUpdated += new NPCController.GameObjectUpdateEventHandler(OnObjectUpdate);
        npcController.DisableController();
        curveMover.looker.enabled = false;
        this.direction = direction;

        customAnimation = 131;
        // OnObjectUpdate writes customAnimation on every object update until the animator moves
        // into a state tagged custom.
        npcController.Animator.SetInteger(customAnimationId, customAnimation);
        Invoke("Fly", 0.4f);
    }

    public override void Update()
    {
        base.Update();

        if (isFlying)
        {
            // lerpTime reaches 1 after one second, where Lerp clamps. With deltaTime 0.02, 25
            // frames give 0.005 + 0.5 × 0.095 = 0.0525.
            lerpTime += Time.deltaTime * 1F;
            curveMover.speedMult = Mathf.Lerp(startSpeed, targetSpeed, lerpTime);
        }
    }

    public void Fly()
    {
        // direction 0 takes curveFrom; any other value takes curveOn.
        if (direction == 0)
        {
            curveFrom.waypoints[0].transform.position = npcController.transform.position;
            curveFrom.waypoints[1].operations.ExecuteOperation += new WayPointOperations.OnExecuteOperation(NodeReached);
            curveMover.Reached += new CurvePathMover.ReachedEventHandler(EndReached);
            curveMover.curvePaths.Add(curveFrom);
        }
        else
        {
            curveOn.waypoints[0].transform.position = npcController.transform.position;
            curveOn.waypoints[1].operations.ExecuteOperation += new WayPointOperations.OnExecuteOperation(NodeReached);
            curveMover.Reached += new CurvePathMover.ReachedEventHandler(EndReached);
            curveMover.curvePaths.Add(curveOn);
        }

        curveMover.speedMult = 0.005f;
        targetSpeed = 0.1f;
        startSpeed = curveMover.speedMult;
        lerpTime = 0;
        isFlying = true;
    }

    /// <summary>
    /// Restarts the ramp from the current speed toward 0.05.
    /// </summary>
    void NodeReached()
    {
        targetSpeed = 0.05f;
        startSpeed = curveMover.speedMult;
        lerpTime = 0;
    }

    void EndReached()
    {
        // Ignores Reached while the mover still has a current path.
        if (curveMover.curvePath == null)
        {
            customAnimation = 132;
            Invoke("LandOnGround", 0.6f);
            isFlying = false;
        }
    }

    void LandOnGround()
    {
        curveMover.Reached -= new CurvePathMover.ReachedEventHandler(EndReached);
        curveMover.looker.enabled = true;
        AdventureManager.Instance.SetVariable(30394, 0);
    }

    public void EnableController(string s, int p)
    {        
        npcController.EnableController();
        npcController.AnimatorUpdated -= new NPCController.AnimatorUpdateEventHandler(OnAnimationUpdate);
        npcController.ObjectUpdated -= new NPCController.GameObjectUpdateEventHandler(OnObjectUpdate);
    }

    public void OnAnimationUpdate()
    {
        curveMover.MakeMove();
    }

    void OnObjectUpdate()
    {
        // Once the animator is moving into a custom-tagged state, the parameter is set back to 0.
        if (npcController.Animator.GetNextAnimatorStateInfo(0).IsTag("custom"))
        {
            customAnimation = 0;
        }
        npcController.Animator.SetInteger(customAnimationId, customAnimation);
    }
}
