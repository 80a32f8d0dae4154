/*
 * Controls crossings between two sets of NavMesh layers. Start builds right and left masks and
 * listens for the hero's path searches. A path from one side to the other plays one of two
 * cutscenes and stores the walk destination. SetOnPath hands the hero to a curve mover driven by
 * the controller's update events. EnableController returns control, places the hero at the path's
 * third waypoint and resumes the walk a frame later, and AllowCutscene stays cleared until then.
 */
using UnityEngine;
using System.Collections;

public class OgrodScene : AdventureScene
{
    public CurvePaths[] paths;
    public string[] rightLayers;
    public string[] leftLayers;
    public CurvePathMover pathMover;

    private int animationId;
    private int customAnimationId;

    private int rightMask;
    private int leftMask;
    private Vector3 destination;
    private int pathId;
    private int direction = -1; 

    public override void Update()
    {
        // Developer-only keys 1 to 4 play cutscenes 60 to 63.
        if (AdventureManager.IsDeveloper)
        {
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                CutsceneManager.Instance.PlayCutscene(60);
            }
            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                CutsceneManager.Instance.PlayCutscene(61);
            }
            if (Input.GetKeyDown(KeyCode.Alpha3))
            {
                CutsceneManager.Instance.PlayCutscene(62);
            }
            if (Input.GetKeyDown(KeyCode.Alpha4))
            {
                CutsceneManager.Instance.PlayCutscene(63);
            }
        }

        base.Update();
    }

    public override void Start()
    {
        base.Start();

        customAnimationId = Animator.StringToHash("CustomAnimation");

        for (int i = 0; i < rightLayers.Length; i++)
        {
            // Each named layer sets its bit; for example, layers 3 and 5 give a mask of 0b101000.
            rightMask |= 1 << NavMesh.GetNavMeshLayerFromName(rightLayers[i]);
        }
        for (int i = 0; i < leftLayers.Length; i++)
        {
            leftMask |= 1 << NavMesh.GetNavMeshLayerFromName(leftLayers[i]);
        }

        CurrentHero.NPCController.PathFound += new NPCController.PathFoundEventHandler(FoundPath);

        IfPrzendzaVanished();
    }

    void IfPrzendzaVanished()
    {
        AdventureManager.InventoryItemData itemData;
        // Cutscene 7 is queued only when item 2005 is missing from the inventory; 48 is queued in
        // either case.
        if (!AdventureManager.Instance.inventoryItems.TryGetValue(2005, out itemData)) 
        {
            CutsceneManager.Instance.QueueCutscene(7);
        }
        CutsceneManager.Instance.QueueCutscene(48);
    }

    void FoundPath(LayerMask layerMask)
    {       
        if (CanPlayCutscene && CanPassBridge(layerMask.value))
        {
            destination = CurrentHero.NPCController.Agent.destination;
            // CanPassBridge sets direction before it returns true, so this plays 16 or 17.
            CutsceneManager.Instance.PlayCutscene(16 + direction);
        }
    }

    bool CanPassBridge(int layerMask)
    {
        if (AdventureManager.Instance.GetVariable(AdventureVariables.Mostek_ogrod_Ogrod) == 8)
        {
            return false;
        }

        // The right side is checked first: a hero on a right layer with a path touching a left
        // layer gives direction 1.
        if ((CurrentHero.LayerVariableValue & rightMask) != 0)
        {
            if ((layerMask & leftMask) != 0)
            {
                direction = 1;
                return true;
            }
        }
        if ((CurrentHero.LayerVariableValue & leftMask) != 0)
        {
            if ((layerMask & rightMask) != 0)
            {
                direction = 0;
                return true;
            }
        }
        return false;
    }
    public void SetOnPath(string s, int p)
    {        
        DisableController();
        // Moving the first waypoint to the hero makes the curve start where the hero stands;
        // pathId is kept for EnableController.
        paths[p].waypoints[0].transform.position = CurrentHero.transform.position;
        pathMover.speedMult = 0.011f;
        pathMover.curvePaths.Add(paths[p]);
        pathId = p;
    }

    public void OnObjectUpdateEvent()
    {
        UpdateAnimation();
    }

    public void OnObjectMoveEvent()
    {
        pathMover.MakeMove();
    }

    private void UpdateAnimation()
    {
        if (CurrentHero.NPCController.Animator.GetCurrentAnimatorStateInfo(0).IsTag("ladderHorizontal"))
        {
            // Once the ladder state is current, 73 is reset to 0, so the custom animation is
            // requested only until it starts.
            if (animationId == 73)
            {
                animationId = 0;
            }
        }
        CurrentHero.NPCController.Animator.SetInteger(customAnimationId, animationId);
    }

    public void DisableController()
    {
        AllowCutscene = false;
        CurrentHero.NPCController.Reset();
        CurrentHero.NPCController.DisableController();
        CurrentHero.NPCController.ObjectUpdated += new NPCController.GameObjectUpdateEventHandler(OnObjectUpdateEvent);
        CurrentHero.NPCController.AnimatorUpdated += new NPCController.AnimatorUpdateEventHandler(OnObjectMoveEvent); 
        animationId = 73;
    }

    public void EnableController()
    {
        CurrentHero.NPCController.EnableController();
        CurrentHero.NPCController.PlayAnimation(1);
        CurrentHero.NPCController.ObjectUpdated -= new NPCController.GameObjectUpdateEventHandler(OnObjectUpdateEvent);
        CurrentHero.NPCController.AnimatorUpdated -= new NPCController.AnimatorUpdateEventHandler(OnObjectMoveEvent); 
        Vector3 pos = paths[pathId].waypoints[2].transform.position;
        CurrentHero.SetPosition(ref pos, false);
        StartCoroutine("SetTarget");
    }

    IEnumerator SetTarget()
    {
        // Waits one frame after the position change before sending the hero on to the stored
        // destination.
        yield return null;
        CurrentHero.NPCController.SetTarget(destination, true, false);
        AllowCutscene = true;
    }
}
