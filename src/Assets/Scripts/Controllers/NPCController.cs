/*
 * Drives a humanoid character with an Animator and a NavMeshAgent by using the agent only for path
 * planning while root motion, applied by hand in OnAnimatorMove, moves the transform. Callers
 * start movement through SetTarget, SetPath, RotateTo or PlayAnimation, which pick a State. Each
 * Update then runs that state's step, writes animator parameters through UpdateAnimation and
 * reports progress through the events. Ladders run as a sub-machine of LadderState stages that is
 * entered from off-mesh links or ladder paths. LateUpdate tilts the rendered rotation to a surface
 * normal, and the next Update restores the upright rotation before any logic runs.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(NavMeshAgent))]
public class NPCController : MonoBehaviour
{
    /// <summary>
    /// Each event below is raised only through the matching private On helper, which checks for
    /// subscribers first, so raising one with no listeners does nothing.
    /// </summary>
    public delegate void WalkFinishedEventHandler();
    public delegate void PointReachedEventHandler(int i);
    public delegate void AnimationFinishedEventHandler(int i);
    public delegate void AnimatorUpdateEventHandler();
    public delegate void GameObjectUpdateEventHandler();
    public delegate void LadderEnteredEventHandler();
    public delegate void LadderExitedEventHandler();
    public delegate void PathFoundEventHandler(LayerMask mask);
    public delegate void PathNotFoundEventHandler();
    public delegate void ItemPickedEventHandler();
    public delegate void UnblockCutsceneEventHandler();

    public event WalkFinishedEventHandler WalkFinished;
    /// <summary>
    /// The int is the index of the waypoint just reached on a path; during ladder cutscenes it is
    /// the ladder stage instead: 0 when the pre-climb alignment ends, 1 when climbing starts, 2 at
    /// the exit point and 3 after the exit animation.
    /// </summary>
    public event PointReachedEventHandler PointReached;
    public event AnimationFinishedEventHandler AnimationFinished;
    public event AnimatorUpdateEventHandler AnimatorUpdated;
    public event GameObjectUpdateEventHandler ObjectUpdated;
    public event LadderEnteredEventHandler LadderEntered;
    public event LadderExitedEventHandler LadderExited;
    public event PathFoundEventHandler PathFound;
    public event PathNotFoundEventHandler PathNotFound;
    public event ItemPickedEventHandler ItemPicked;
    public event UnblockCutsceneEventHandler UnblockCutscene;

    /// <summary>
    /// ToTarget shares the value of NavmeshWalk, so the switch in Update treats the two as one
    /// state. Deffered is a lock state: SetState refuses to leave it unless forced.
    /// </summary>
    public enum State
    {
        NavmeshWalk,
        PathWalk,
        Rotating,
        Ladder,
        Custom,
        Deffered,
        Idle,
        ToTarget = NavmeshWalk,
    };

    /// <summary>
    /// These are the stages of one ladder traversal, advanced by UpdateLadderWalk mostly by
    /// watching animator state tags; Wait has no handling in the shown switch.
    /// </summary>
    public enum LadderState
    {
        Rotate, 
        Enter, 
        Climb, 
        Exit,
        Wait,
        Pick
    }

    public State state = State.Idle;

    /// <summary>
    /// Up vector the rendered rotation is tilted toward in LateUpdate; it is refreshed from the
    /// adventure NPC in UpdateProperties or set by OverrideNormal.
    /// </summary>
    private Vector3 normal = Vector3.up;

    public Vector3 disp = new Vector3(0.0f, 4.76f, 0.0f);

    /// <summary>
    /// When false, UpdateProperties leaves scale and normal untouched, so external code can drive
    /// them.
    /// </summary>
    public bool ShouldUpdateProperties = true;

    /// <summary>
    /// Update sets this and CanSave back to true every frame, and the Ladder, Deffered and
    /// off-mesh-link branches clear them again, so each value holds for the current frame only.
    /// </summary>
    public bool CanPlayCutscene = true;

    public void SetBlankState()
    {
        UpdateAnimation(0f, 0f, 0, false, 0, 0);
    }

    public float startRadius = -1;
    public float finishRadius = -1;

    /// <summary>
    /// Radius used by SetTarget when snapping a requested point onto the navmesh; a click farther
    /// than this from any enabled area reports PathNotFound.
    /// </summary>
    public float TargetSampleDistance = 1.0f;

    private NavMeshAgent agent;
    public NavMeshAgent Agent
    {
        get
        {
            return agent;
        }
    }
    private Animator animator;
    public Animator Animator
    {
        get
        {
            return animator;
        }
    }
    public Avatar Avatar
    {
        get
        {
            if (animator != null)
                return animator.avatar;
            return null;
        }
    }

    private AdventureNPC adventureNPC;

    private int speedId;
    private int turnId;
    private int customAnimationId;
    private int rotateToId;
    private int ladderId;
    private int ladderTypeId;

    /// <summary>
    /// customAnimation is the value currently written to the CustomAnimation parameter and is
    /// cleared once the animator has reacted; currentlyPlaying keeps the requested id for the
    /// AnimationFinished event.
    /// </summary>
    private int customAnimation;
    private int currentlyPlaying;

    /// <summary>
    /// With zero damping, SetFloat applies Speed immediately; smoothing of speed is done in
    /// UpdateNavmeshWalk instead.
    /// </summary>
    private const float speedDampTime = 0;
    private const float turnDampTime = 0;

    private Vector3 ladderNormal = new Vector3(0.0f, 1.0f, 0.0f);
    private float telekinesisTime = 3f;

    /// <summary>
    /// Waypoints of the active path and the index of the one being walked to; null when the NPC
    /// walks to a single clicked point.
    /// </summary>
    private Vector3[] targets;
    public int currentTarget = 0;

    private float turn;

    private GameObject rotationTarget;
    private Ladder ladder;

    private bool isInitialized = false;

    private bool isValid = false;
    /// <summary>
    /// Setting this also enables or disables the component, so an invalid setup stops Update,
    /// FixedUpdate and LateUpdate from running.
    /// </summary>
    public bool IsValid
    {
        set
        {
            isValid = value;
            this.enabled = value;
        }
        get
        {
            return isValid;
        }
    }

    /// <summary>
    /// Shared movement direction: the walk updates and OnAnimatorMove overwrite it, and in the
    /// ladder Climb stage it is the direction OnAnimatorMove moves along.
    /// </summary>
    private Vector3 offset = new Vector3();
    public bool CanSave = false;
    public bool TeleportOnLink;

    /// <summary>
    /// Runs once; repeat calls return at once. The agent is told not to move or rotate the
    /// transform, so it only plans paths and OnAnimatorMove does the actual movement. The walkable
    /// mask starts at 1, which allows navmesh area 0 only. The parameter hashes are cached so
    /// UpdateAnimation avoids string lookups.
    /// </summary>
    public void Initialize()
    {
        if (isInitialized)
        {
            return;
        }

        isInitialized = true;
        agent = GetComponent<NavMeshAgent>();
        agent.updateRotation = false;
        agent.updatePosition = false;
        agent.walkableMask = 1;

        speedId = Animator.StringToHash("Speed");
        turnId = Animator.StringToHash("Turn");
        customAnimationId = Animator.StringToHash("CustomAnimation");
        rotateToId = Animator.StringToHash("RotateTo");
        ladderId = Animator.StringToHash("Ladder");
        ladderTypeId = Animator.StringToHash("LadderType");

        // Validate runs after the agent is fetched because it checks that field, and it also
        // assigns the animator used on the next line.
        Validate();

        animator.stabilizeFeet = true;
    }

    /// <summary>
    /// Checks avatar and agent, then marks the controller valid or invalid through IsValid. If it
    /// is called before Initialize has fetched the agent, it reports no agent and disables the
    /// component. A zero or negative stopping distance only warns, although NavmeshWalkFinished
    /// needs it above zero to ever report arrival.
    /// </summary>
    public bool Validate()
    {
        animator = GetComponent<Animator>();

        if (animator.avatar == null)
        {
            Debug.LogError("no avatar");
            IsValid = false;
            return false;
        }
        if (!animator.avatar.isValid)
        {
            Debug.LogError("avatar invalid");
            IsValid = false;
            return false;
        }

        if (agent == null)
        {
            Debug.LogError("no agent");
            IsValid = false;
            return false;
        }
        if (Mathf.Approximately(0.0f, agent.stoppingDistance) || agent.stoppingDistance < 0.0f)
        {
            Debug.LogWarning("npc navmesh agent component must have stopping distance set value bigger then 0");
        }

        adventureNPC = GetComponent<AdventureNPC>();
        if(adventureNPC == null)
        {
            Debug.LogWarning("Adventure npc is missing from npc " + name);
        }

        IsValid = true;
        return true;
    }


    void Start()
    {
        Initialize();
    }

    /// <summary>
    /// Last requested destination, kept only for the red gizmo sphere.
    /// </summary>
    private Vector3 lastTarget = new Vector3();

    private ViolettNavmeshPath currentPath;

    /// <summary>
    /// True while the current path belongs to a Ladder object, so reaching its end starts climbing
    /// and the ladder stages report PointReached.
    /// </summary>
    private bool ladderCutscene = false;

    /// <summary>
    /// Set when SetPath enables path triggers; NavmeshWalk updates are skipped until the next
    /// FixedUpdate clears it.
    /// </summary>
    bool waitForFixedUpdate = false;
    /// <summary>
    /// When set, SetPath refuses a path whose last point lies on a disabled area, and an invalid
    /// agent path raises PathNotFound.
    /// </summary>
    public bool CheckTargetLayer;

    /// <summary>
    /// Editor drawing only: red sphere for the last request, magenta cube for the steering target,
    /// green cube for the agent destination, blue lines and yellow cubes for the path corners.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(lastTarget, transform.localScale.y / 3.0f);

        if (agent != null)
        {
            Gizmos.color = Color.magenta;
            Gizmos.DrawCube(agent.steeringTarget, transform.localScale / 2.0f);
            Gizmos.color = Color.green;
            Gizmos.DrawCube(agent.destination, transform.localScale / 2.0f);
        }

        if (agent != null && agent.hasPath)
        {
            Gizmos.color = Color.blue;
            for (int i = 0; i < agent.path.corners.Length - 1; ++i)
            {
                Gizmos.DrawLine(agent.path.corners[i], agent.path.corners[i + 1]);
            }

            Gizmos.color = Color.yellow;
            for (int i = 0; i < agent.path.corners.Length; ++i)
            {
                Gizmos.DrawCube(agent.path.corners[i], transform.localScale / 8.0f);
            }
        }
    }


    /// <summary>
    /// Stop must run before the state is set to Deffered, because Stop's own non-forced
    /// SetState(Idle) would be refused once the lock is in place.
    /// </summary>
    public void DisableController() {
       
        Stop();
       
        SetState(State.Deffered, false);
        agent.enabled = false;
    }

    /// <summary>
    /// The agent is enabled before SetPosition because that method warps and resets the agent. The
    /// forced Idle is what releases the Deffered lock.
    /// </summary>
    public void EnableController()
    {
        agent.enabled = true;
        SetPosition(transform.position);
        UpdateProperties();
        SetState(State.Idle, true);
    }
    /// <summary>
    /// Same as EnableController except that it leaves agent.enabled as it is.
    /// </summary>
    public void EnableControllerBawialnia() {
        SetPosition(transform.position);
        UpdateProperties();
        SetState(State.Idle, true);
    }

    /// <summary>
    /// Any running custom animation is reported finished first. With sampling, the point is snapped
    /// within TargetSampleDistance to an enabled area, and PathFound receives the area mask that
    /// was hit. Without sampling, the raw point goes to the agent and PathFound is not raised. If
    /// the controller is Deffered, the destination is still set but the state stays locked.
    /// </summary>
    public void SetTarget(Vector3 target, bool sampleDestination = true, bool showFootsteps = false)
    {
        if (state == State.Custom)
        {
            OnAnimationFinished(currentlyPlaying);
        }

        lastTarget = target;
        if (!sampleDestination)
        {
            if (agent.SetDestination(target))
            {
                if (showFootsteps)
                {
                    GuiFootsteps.SetPosition(agent.destination);
                }

                SetState(State.NavmeshWalk);
            }
            else
            {
                if (DebuggerLog.NPCController)
                    Debug.LogWarning("Setting destination for navmesh agent failed");
                OnPathNotFound();
            }
        }
        else
        {
            NavMeshHit navHit;
            if (NavMesh.SamplePosition(target, out navHit, TargetSampleDistance, agent.walkableMask))
            {
                if (agent.SetDestination(navHit.position))
                {
                    if (showFootsteps)
                    {
                        GuiFootsteps.SetPosition(agent.destination);
                    }

                    SetState(State.NavmeshWalk);
                    OnPathFound(navHit.mask);
                }
                else
                {
                    if (DebuggerLog.NPCController)
                        Debug.LogWarning("Setting destination for navmesh agent failed");

                    OnPathNotFound();
                }
            }
            else
            {
                if (DebuggerLog.NPCController)
                    Debug.Log("Path not found");

                OnPathNotFound();
            }
        }
    }

    /// <summary>
    /// Clears one area bit in the walk mask; for example a mask of 9 (areas 0 and 3) with layer 3
    /// disabled becomes 1.
    /// </summary>
    public void DisableLayer(int layer)
    {
        agent.walkableMask &= ~(1 << layer);
    }

    /// <summary>
    /// Sets one area bit; for example a mask of 1 with layer 3 enabled becomes 9.
    /// </summary>
    public void EnableLayer(int layer)
    {
        agent.walkableMask |= (1 << layer);
    }

    public int GetWalkMask()
    {
        return agent.walkableMask;
    }

    public void SetWalkMask(int walkMask)
    {
        agent.walkableMask = walkMask;
    }

    private void OnWalkFinished()
    {
        if (WalkFinished != null)
        {
            WalkFinished.Invoke();
        }
    }

    private void OnPointReached(int i)
    {
        if (PointReached != null)
        {
            PointReached.Invoke(i);
        }
    }

    private void OnAnimationFinished(int i)
    {
        if (AnimationFinished != null)
        {
            AnimationFinished.Invoke(i);
        }
    }

    private void OnLadderEnter()
    {
        if (LadderEntered != null)
        {
            LadderEntered.Invoke();
        }
    }

    private void OnLadderExit()
    {
        if (LadderExited != null)
        {
            LadderExited.Invoke();
        }
    }

    private void OnPathFound(LayerMask mask)
    {
        if (PathFound != null)
        {
            PathFound.Invoke(mask);
        }
    }

    private void OnPathNotFound()
    {
        if (PathNotFound != null)
        {
            PathNotFound.Invoke();
        }
    }

    private void OnItemPicked()
    {
        if (ItemPicked != null)
        {
            ItemPicked.Invoke();
        }
    }

    public void OnUnblockCutscene()
    {
        if (UnblockCutscene != null)
        {
            UnblockCutscene.Invoke();
        }
    }

    /// <summary>
    /// Ends any walk, rotation or ladder path. WalkFinished fires only when sendSignal is true and
    /// a waypoint list or rotation target was active. A custom animation gets CustomAnimation 1 and
    /// every other state gets 0. The final non-forced SetState leaves a Deffered controller locked.
    /// </summary>
    public void Stop(bool sendSignal = false)
    {
        if (currentPath != null)
        {
            currentPath.SetTriggersEnabled(false);
            currentPath = null;
        }

        if (targets != null || rotationTarget != null)
        {
            if (sendSignal)
            {
                OnWalkFinished();
            }
        }

        targets = null;
        rotationTarget = null;
        currentTarget = 0;
        ladderCutscene = false;

        agent.ResetPath();

        if (state == State.Custom)
        {
            if (sendSignal)
            {
                OnAnimationFinished(currentlyPlaying);
            }
            UpdateAnimation(0f, 0f, 1, false, 0, 0);
        }
        else
        {
            UpdateAnimation(0f, 0f, 0, false, 0, 0);
        }

        SetState(State.Idle);
    }

    /// <summary>
    /// Does nothing unless a custom animation is running; otherwise it reports it finished and
    /// returns to Idle.
    /// </summary>
    public void StopAnimation()
    {
        if (state == State.Custom)
        {
            OnAnimationFinished(currentlyPlaying);
            UpdateAnimation(0f, 0f, 1, false, 0, 0);
            SetState(State.Idle);
        }
    }

    /// <summary>
    /// Feet stabilization is switched off for the frame of the warp and switched back on by
    /// OnAnimatorMove one frame later. For example, a warp on frame 100 is re-stabilized on frame
    /// 101.
    /// </summary>
    public bool SetPosition(Vector3 position)
    {
        if (DebuggerLog.NPCController)
            Debug.Log("Setting new position " + position);

        bool result = agent.Warp(position);
        agent.ResetPath();
        animator.stabilizeFeet = false;
        stabilizeFeetFrame = Time.frameCount;

        return result;
    }

    /// <summary>
    /// Jumps straight to the far end of the current off-mesh link instead of walking it.
    /// </summary>
    void TeleportToFinish()
    {
        transform.position = agent.currentOffMeshLinkData.endPos;
        agent.CompleteOffMeshLink();
    }

    void FixedUpdate()
    {
        waitForFixedUpdate = false;
    }

    /// <summary>
    /// Path setup flags are reset and invalidPathSignal is re-armed before the Deffered check, so
    /// they change even when the call returns false. A Ladder on the same object turns the path
    /// into a ladder cutscene. The previous path's triggers are disabled before the new path
    /// replaces it. Returns true only when walking to the first waypoint has been started.
    /// </summary>
    public bool SetPath(GameObject pathObject, GameObject rotationTarget, float inPlaceRadius, float targetRadius)
    {
        if (DebuggerLog.NPCController)
            Debug.Log("Setting path: " + pathObject.name, pathObject);

        ladder = null;
        ladderCutscene = false;
        invalidPathSignal = true;

        if (state == State.Deffered)
        {
            return false;
        }

        this.rotationTarget = rotationTarget;
        ViolettNavmeshPath vnp = pathObject.GetComponent(typeof(ViolettNavmeshPath)) as ViolettNavmeshPath;

        if (vnp != null)
        {
            ladder = pathObject.GetComponent(typeof(Ladder)) as Ladder;

            if (ladder != null)
            {
                ladderCutscene = true;
            }

            if (currentPath != null)
            {
                currentPath.SetTriggersEnabled(false);
            }

            currentPath = vnp;
            targets = vnp.GetPath();
            currentTarget = 0;

            if (targets != null)
            {
                // Ladder paths without an off-mesh link are walked from the nearer end: an NPC 2
                // units from the first point and 10 from the last keeps the order, the opposite
                // case reverses it.
                if (ladderCutscene && ladder.NoOffMeshLink)
                {
                    if (Vector3.Distance(transform.position, targets[0]) > Vector3.Distance(transform.position, targets[targets.Length - 1]))
                    {
                        System.Array.Reverse(targets);
                    }
                }

                GuiFootsteps.SetPosition(targets[targets.Length - 1]);
                // The return value of SetTriggersEnabled decides whether NavmeshWalk must wait for
                // a FixedUpdate before it starts.
                waitForFixedUpdate = currentPath.SetTriggersEnabled(true);

                if(CheckTargetLayer)
                {
                    // On this refusal the new path, its waypoints and its enabled triggers stay
                    // assigned while no destination is set.
                    if (!TargetAvailable(targets[targets.Length - 1]))
                    {
                        return false;
                    }
                }

                SetTarget(targets[currentTarget]);
                return true;
            }
            else
            {
                if (DebuggerLog.NPCController)
                {
                    Debug.LogWarning(string.Format("Path {0} has no targets", pathObject.name));
                }
            }
        }
        else
        {
            if (DebuggerLog.NPCController)
                Debug.LogWarning("Object " + pathObject + " passed to NPCController SetPath Method does not have ViolettNavmeshPath Component", pathObject);
        }

        return false;
    }

    /// <summary>
    /// Samples within half the NPC height on all areas (-1), then checks whether the area found
    /// overlaps the agent's walkable mask.
    /// </summary>
    private bool TargetAvailable(Vector3 target)
    {
        NavMeshHit navHit;
        NavMesh.SamplePosition(target, out navHit, transform.localScale.y / 2, -1);
        return (navHit.mask & agent.walkableMask) != 0;
    }

    /// <summary>
    /// Pass needStop false to turn toward a target while keeping the current waypoints. Otherwise
    /// Stop clears everything first, and the rotation target is set after it because Stop nulls
    /// that field.
    /// </summary>
    public void RotateTo(GameObject rotateTo, bool needStop = true)
    {
        if (state == State.Custom)
        {
            OnAnimationFinished(currentlyPlaying);
        }

        if (needStop)
            Stop();
        rotationTarget = rotateTo;
        SetState(State.Rotating);
    }

    /// <summary>
    /// Height is dropped from both points so only yaw changes. The slerp factor is deltaTime times
    /// speed, so at speed 10 and 0.016 s per frame each frame closes about 16 % of the remaining
    /// angle. A zero direction is skipped because it has no look rotation.
    /// </summary>
    private void LerpRotation(Vector3 target, float rotationSpeed)
    {
        target.y = 0.0f;
        Vector3 myPosition = new Vector3(transform.position.x, 0, transform.position.z);
        var targetVector = target - myPosition;

        if (targetVector != Vector3.zero)
        {
            Quaternion lookAtRotation = Quaternion.LookRotation(targetVector.normalized);
            transform.rotation = Quaternion.Slerp(transform.rotation, lookAtRotation, Time.deltaTime * rotationSpeed);
        }
    }

    /// <summary>
    /// Clicks are ignored while the controller is locked, climbing or playing a custom animation;
    /// otherwise any current movement is dropped and the NPC walks to the sampled point with
    /// footsteps shown.
    /// </summary>
    public void OnUnderClicked(Vector3 point)
    {
        waitForFixedUpdate = false;
        if (state != State.Deffered && state != State.Ladder && state != State.Custom)
        {
            Stop();
            SetTarget(point, true, true);
        }
    }

    public void OnNavMeshClicked(Vector3 point)
    {
        waitForFixedUpdate = false;
        if (state != State.Deffered && state != State.Ladder && state != State.Custom)
        {
            Stop();
            SetTarget(point, true, true);
        }
    }

    /// <summary>
    /// Every call clears shouldPlayTelekinesis, which ends the loop in TelekinesisSound. Outside
    /// Deffered the new state is always taken; inside it, only a forced call gets through.
    /// </summary>
    private void SetState(State state, bool force = false)
    {
        shouldPlayTelekinesis = false;
        if (this.state != State.Deffered || force)
        {
            this.state = state;
        }
        else
        {
            if(DebuggerLog.NPCController)
                Debug.LogWarning("Cannot change state while controller is disabled threw \"Disable Controller\"\n Call EnableController before changing state"); 
        }
    }

    void Update()
    {
        // LateUpdate left the rotation tilted to the surface normal; restoring the cached upright
        // rotation here keeps all steering and ladder maths in upright space.
        if (updateNormal)
        {
            transform.rotation = rotationCache;
        }
        CanSave = true;
        CanPlayCutscene = true;

        switch (state)
        {
            case State.NavmeshWalk:
                // Holds the state without moving until a FixedUpdate has run since SetPath enabled
                // the path triggers.
                if (waitForFixedUpdate)
                {
                    break;
                }
                // Arrival finishes a normal walk; on a ladder cutscene path it starts climbing
                // instead. If the ladder reference is missing, nothing happens and the check
                // repeats next frame.
                if (NavmeshWalkFinished() && !ladderCutscene)
                {
                    OnNavmeshWalkFinished();
                }
                else if (NavmeshWalkFinished() && ladderCutscene)
                {
                    if (ladder != null)
                    {
                        SetState(State.Ladder);
                        InitializeClimbing(ladder);
                    }
                }
                else
                {
                    // On an off-mesh link, a Ladder on the link's object starts climbing.
                    // Otherwise TeleportOnLink jumps to the link end, and without it PathWalk
                    // walks the link by hand.
                    if (agent.isOnOffMeshLink)
                    {
                        CanSave = false;
                        CanPlayCutscene = false;
                        ladder = agent.currentOffMeshLinkData.offMeshLink.gameObject.GetComponent<Ladder>();

                        if (ladder != null)
                        {
                            SetState(State.Ladder);
                            InitializeClimbing(ladder);
                        }
                        else if(TeleportOnLink)
                        {
                            TeleportToFinish();
                        }
                        else
                        {
                            SetState(State.PathWalk);
                            UpdatePathWalk();
                        }
                    }
                    else
                    {
                        UpdateNavmeshWalk();
                    }
                }
                break;

            case State.Rotating:
                UpdateRotation();
                break;

            case State.PathWalk:
                UpdatePathWalk();
                break;

            case State.Ladder:
                UpdateLadderWalk();
                CanPlayCutscene = false;
                CanSave = false;
                break;

            case State.Custom:
                UpdateCustomAnimation();
                CanSave = false;
                break;

            case State.Deffered:
                if (ObjectUpdated != null)
                {
                    ObjectUpdated.Invoke();
                }
                CanSave = false;
                CanPlayCutscene = false;
                break;

            case State.Idle:
            {
                // CustomAnimation 1 is sent only while neither the current nor the next animator
                // state is tagged idle, and 0 once the animator is heading into idle.
                if (!animator.GetCurrentAnimatorStateInfo(0).IsTag("idle") && !animator.GetNextAnimatorStateInfo(0).IsTag("idle"))
                {
                    UpdateAnimation(0f, 0f, 1, false, 0, 0);
                }
                else
                {
                    UpdateAnimation(0f, 0f, 0, false, 0, 0);
                }
            }
            break;

            default:
                {
                    if(state == State.Idle && agent.isOnOffMeshLink)
                    {
                        SetState(State.PathWalk);
                    }

                    UpdateAnimation(0f, 0f, 0, false, 0, 0);
                }
                break;
        }
        // Runs after the state step every frame, so scale and normal track the adventure NPC's
        // values.
        UpdateProperties();
    }

    private void ClearPathData()
    {
        currentTarget = 0;
        targets = null;
    }

    bool ignoreRootBone = false;
    bool alignWithLadder;
    private bool alreadyAligned;
    private bool goingDown;
    bool exitRotating = false;

    private Transform ladderEntry;
    private Transform ladderBottom;
    private Transform ladderTop;

    private Quaternion defaultRotation;

    private Quaternion startRotation;
    private Quaternion targetRotation;
    private Vector3 startPosition;
    private Vector3 targetPosition;

    private int ladderSide;
    bool pickOnTop;

    private float ladderAlignFactor = 0.0f;

    public LadderState ladderState = LadderState.Rotate;

    /// <summary>
    /// Runs when a ladder is first met. Ladders without an off-mesh link disable the agent for the
    /// climb. The ladder side maps to 0, 1 or 2, and that number is sent as LadderType during the
    /// Pick stage. Climbing goes up when the NPC is nearer the entry than the exit. Otherwise
    /// bottom and top are swapped so that ladderBottom is always the end the NPC starts from.
    /// </summary>
    void InitializeClimbing(Ladder ladder, bool pause = false)
    {
        if (ladder.NoOffMeshLink)
        {
            agent.enabled = false;
        }

        this.ladder = ladder;

        ladderState = LadderState.Rotate;

        switch (ladder.PickSide)
        {
            case Ladder.Side.Left:
                ladderSide = 0;
                break;
            case Ladder.Side.Right:
                ladderSide = 1;
                break;
            case Ladder.Side.Telekinesis:
                ladderSide = 2;
                break;
        }

        this.telekinesisTime = ladder.TelekinesisTime;

        this.alignWithLadder = ladder.align;
        this.ladderNormal = (ladder.top.position - ladder.bottom.position).normalized;
        transform.rotation = Quaternion.FromToRotation(Vector3.up, ladderNormal) * transform.rotation;

        
        if (Vector3.Distance(transform.position, ladder.entry.position) < Vector3.Distance(transform.position, ladder.exit.position))
        {
            goingDown = false;
            ladderEntry = ladder.entry;
            ladderBottom = ladder.bottom;
            ladderTop = ladder.top;
        }
        else
        {
            goingDown = true;
            ladderEntry = ladder.exit;
            ladderBottom = ladder.top;
            ladderTop = ladder.bottom;
        }

        // The rotation cached before the normal tilt is used as the start, so the blend toward the
        // ladder rotation begins from the upright rotation.
        this.startRotation = this.rotationCache;
        this.targetRotation = ladderBottom.rotation;

        this.startPosition = transform.position;
        // The Rotate stage then moves the NPC from where it stands to the entry point while
        // ladderAlignFactor runs from 0 to 1.
        this.targetPosition = ladderEntry.position;

        ladderAlignFactor = 0f;

        pickOnTop = ladder.pickAtTop;

        // A non-zero area from the ladder is added to the walk mask so the agent can path onto the
        // ladder's far side.
        if(ladder.layerToActvate != 0)
        {
            EnableLayer(ladder.layerToActvate);        
        }

        OnLadderEnter();

        alreadyAligned = false;
    }

    /// <summary>
    /// During ladder stages the Speed parameter carries the direction instead of a speed: 1 when
    /// going down, 0 when going up.
    /// </summary>
    void UpdateLadderWalk()
    {
        float goingDownInt = goingDown ? 1.0f : 0.0f;
        switch (ladderState)
        {
            case LadderState.Rotate:
                UpdatePreLadderRotation();
                break;

            case LadderState.Enter:
                    ignoreRootBone = false;
                    // Stage 1 is requested with the matching entry type until the animator reports
                    // LadderEnter, LadderClimb or LadderExit. Root motion is ignored while waiting
                    // so the NPC does not drift before the entry animation starts.
                    if (animator.GetCurrentAnimatorStateInfo(0).IsTag("LadderEnter"))
                    {
                        UpdateAnimation(goingDownInt, 0f, 0, false, 0, 0);
                    }
                    else if (animator.GetCurrentAnimatorStateInfo(0).IsTag("LadderClimb"))
                    {
                        if (alreadyAligned)
                            startRotation = transform.rotation;

                        UpdateAnimation(goingDownInt, 0f, 0, false, 0, 0);
                        ladderState = LadderState.Climb;

                        if (ladderCutscene)
                        {
                            OnPointReached(1);
                        }
                    }
                    else if (animator.GetCurrentAnimatorStateInfo(0).IsTag("LadderExit"))
                    {
                        UpdateAnimation(goingDownInt, 0f, 0, false, 0, 0);
                        ladderState = LadderState.Exit;

                        if (ladderCutscene)
                        {
                            OnPointReached(1);
                            OnPointReached(2);
                        }
                    }
                    else
                    {
                        ignoreRootBone = true;
                        UpdateAnimation(0f, 0f, 0, false, 1, goingDown ? ladder.TopEntryType : ladder.BottomEntryType);
                    }
                    break;

            case LadderState.Climb:
                    // The climb direction points at the top end itself, or along the ladder axis
                    // when aligning, so OnAnimatorMove follows the ladder even when it is tilted.
                    if (!alignWithLadder)
                    {
                        this.offset = (ladderTop.position - transform.position).normalized;
                    }
                    else
                    {
                        this.offset = (ladderTop.position - ladderBottom.position).normalized;
                    }

                    // Climbing ends within 10 % of the NPC height of the far end, or as soon as
                    // the animator is already in LadderExit. For example, at scale 1 going up with
                    // the top at y 5, reaching y 4.95 ends the climb.
                    if ((!goingDown && ladderTop.position.y - transform.position.y < 0.1f * transform.localScale.y) || (goingDown && ladderTop.position.y - transform.position.y > -0.1f * transform.localScale.y || animator.GetCurrentAnimatorStateInfo(0).IsTag("LadderExit")))
                    {
                        // A ladder with an item at the top goes to Pick once, and the flag is
                        // cleared so the return climb ends normally.
                        if (!pickOnTop)
                        {
                            startRotation = transform.rotation;
                            targetRotation = defaultRotation;
                            ladderAlignFactor = 0.0f;
                            this.ladderState = LadderState.Exit;

                            if (ladderCutscene)
                            {
                                OnPointReached(2);
                            }
                        }
                        else
                        {
                            pickOnTop = false;
                            ladderState = LadderState.Pick;
                        }
                    }

                    UpdateAnimation(goingDownInt, 0f, 0, false, 0, 0);
                    break;

            case LadderState.Exit:
                    UpdateAnimation(goingDownInt, 0f, 0, false, 2, goingDown ? ladder.BottomExitType : ladder.TopExitType);
                    // The exit is complete once the animator reaches an idle or move state. An
                    // aligned NPC first rotates back to its pre-ladder rotation, with the factor
                    // rising by 15 per second, for example 0.3 per frame at 0.02 s. It then clears
                    // alignWithLadder and takes the non-aligned branch on a later frame.
                    if (animator.GetCurrentAnimatorStateInfo(0).IsTag("idle") || animator.GetCurrentAnimatorStateInfo(0).IsTag("move"))
                    {
                        if (!alignWithLadder)
                        {
                            if (agent.isOnOffMeshLink)
                            {
                                agent.CompleteOffMeshLink();
                            }

                            OnLadderExit();

                            if (ladderCutscene)
                            {
                                OnPointReached(3);
                            }

                            // A ladder cutscene path ends here: the agent is re-enabled, the
                            // waypoints are dropped and WalkFinished is raised. The state is then
                            // set to NavmeshWalk in either case.
                            if (targets != null && ladderCutscene)
                            {
                                agent.enabled = true;
                                this.ladder = null;
                                targets = null;
                                this.ladderCutscene = false;
                                currentTarget = 0;
                                OnWalkFinished();
                                Stop();
                            }
                            SetState(State.NavmeshWalk);
                        }
                        else
                        {
                            UpdateAnimation(0f, 0f, 0, false, 2, goingDown ? ladder.BottomExitType : ladder.TopExitType);
                            exitRotating = true;
                            if (ladderAlignFactor >= 1f)
                            {
                                ladderAlignFactor = 1f;
                                alignWithLadder = false;
                                exitRotating = false;
                            }
                            this.ladderAlignFactor += Time.deltaTime * 15f;
                        }
                    }
                    break;

            case LadderState.Pick:
                    // The Pick stage requests stage 3 with the side until the LadderPick animation
                    // is playing. Left or right picks reverse the climb at once, while telekinesis
                    // keeps going until the ladder's TelekinesisTime runs out. For example, 3 s at
                    // 60 frames per second is about 180 frames.
                    if (animator.GetCurrentAnimatorStateInfo(0).IsTag("LadderPick"))
                    {
                        if (ladderSide != 2)
                        {
                            SwapLadderDirection();
                            ladderState = LadderState.Climb;
                            OnItemPicked();
                        }
                        else
                        {
                            telekinesisTime -= Time.deltaTime;
                            if (telekinesisTime <= 0f)
                            {
                                SwapLadderDirection();
                                ladderState = LadderState.Climb;
                                OnItemPicked();
                            }
                            else
                            {
                                UpdateAnimation(0f, 0f, 0, false, 3, 0);
                            }
                        }
                    }
                    else
                    {
                        UpdateAnimation(0f, 0f, 0, false, 3, ladderSide);
                    }

                    break;

        }
    }

    /// <summary>
    /// Swaps the ends and the direction so the Climb stage takes the NPC back the way it came after
    /// picking up an item.
    /// </summary>
    void SwapLadderDirection()
    {
        Transform tmp = ladderBottom;
        ladderBottom = ladderTop;
        ladderTop = tmp;
        goingDown = !goingDown;
    }

    /// <summary>
    /// Raises the alignment factor by 10 per second, so at 0.02 s per frame the walk to the entry
    /// and the turn take about 5 frames, interpolated in OnAnimatorMove. When aligning, the start
    /// and default rotations are recorded and the target rotation is tilted by the ladder axis for
    /// the Enter and Climb stages.
    /// </summary>
    private void UpdatePreLadderRotation()
    {
        ladderAlignFactor += Time.deltaTime * 10f;

        if (ladderAlignFactor >= 1f)
        {
            if (ladderCutscene)
            {
                OnPointReached(0);
            }

            ladderState = LadderState.Enter;

            ladderAlignFactor = 1f;

            if (alignWithLadder)
            {
                startRotation = transform.rotation;
                defaultRotation = transform.rotation;

                Vector3 alignNormal = (ladder.top.position - ladder.bottom.position).normalized;
                targetRotation = Quaternion.FromToRotation(Vector3.up, alignNormal) * targetRotation;
            }
        }

        UpdateAnimation(0f, 0f, 0, false, 0, 0);
    }

    /// <summary>
    /// Arrival means being closer to the destination than the stopping distance scaled by NPC
    /// height; for example, 0.5 at scale 2 arrives within 1 unit.
    /// </summary>
    private bool NavmeshWalkFinished()
    {
        return Vector3.Distance(agent.destination, transform.position) < agent.stoppingDistance * transform.localScale.y;
    }

    /// <summary>
    /// Advances through the waypoints. With 3 points, reaching the first sets currentTarget to 1,
    /// reports 0 and heads to point 1. Reaching the third makes currentTarget 3, equal to the
    /// length, so it reports 2, clears the list and either rotates toward the rotation target or
    /// goes Idle and raises WalkFinished.
    /// </summary>
    private void OnNavmeshWalkFinished()
    {
        if (targets != null)
        {
             currentTarget ++;
            if (currentTarget == targets.Length)
            {
                OnPointReached(currentTarget - 1);

                currentTarget = 0;
                targets = null;

                if (rotationTarget != null)
                {
                    SetState(State.Rotating);
                }
                else
                {
                    SetState(State.Idle);
                    OnWalkFinished();
                }
            }
            else
            {
                OnPointReached(currentTarget - 1);
                SetTarget(targets[currentTarget]);
            }
        }
        else
        {
            SetState(State.Idle);
        }
    }

    int pathpending = 0;

    float prevSpeed = 0.0f;

    bool invalidPathSignal = true;

    private void UpdateNavmeshWalk()
    {
        // If the agent is still computing after 20 frames, it is toggled off and on and given the
        // same destination again to restart path planning.
        if (agent.pathPending)
        {
            UpdateAnimation(0f, 0f, 0, false, 0, 0);
            pathpending++;
            if (pathpending > 20)
            {
                Vector3 target = agent.destination;
                agent.ResetPath();
                agent.enabled = false;
                agent.enabled = true;
                agent.SetDestination(target);
                pathpending = 0;
            }
            return;
        }
        else
        {
            // A partial path while following waypoints is reported once per SetPath through
            // invalidPathSignal. An invalid path under CheckTargetLayer is checked on every frame
            // it stays invalid.
            if (targets != null && invalidPathSignal && agent.pathStatus == NavMeshPathStatus.PathPartial || CheckTargetLayer && agent.pathStatus == NavMeshPathStatus.PathInvalid)
            {
                invalidPathSignal = false;
                OnPathNotFound();
            }
        }
        pathpending = 0;
        turn = NormalizedAngle(agent.steeringTarget);

        offset = agent.steeringTarget - transform.position;
        offset.Normalize();

        float desiredSpeed = 1.0f;
        // Speed halves within walkDistance times NPC height of the destination, for example 6
        // units at scale 1. An infinite remaining distance, which the agent reports when the
        // length is unknown, keeps full speed.
        if (!float.IsInfinity(agent.remainingDistance))
        {
            if (agent.remainingDistance < walkDistance * transform.localScale.y)
            {
                desiredSpeed = 0.5f;
            }
        }

        // The velocity restarts at zero on every call, so each frame moves part of the way from
        // the previous speed toward the new one, with a 0.1 s smoothing time.
        float dampVelocity = 0.0f;
        desiredSpeed = Mathf.SmoothDamp(prevSpeed, desiredSpeed, ref dampVelocity, 0.1f);


        // While a custom-tagged animator state is still playing, CustomAnimation 4 is sent with no
        // turn instead of the normal steering values.
        if (animator.GetCurrentAnimatorStateInfo(0).IsTag("custom"))
        {
            UpdateAnimation(desiredSpeed, 0f, 4);
        }
        else
        {
            UpdateAnimation(desiredSpeed, turn, 0, false, 0, 0);
        }

        prevSpeed = desiredSpeed;
    }

    /// <summary>
    /// The turn value from NormalizedAngle drives the in-place turn animation, and the rotation
    /// itself is done by LerpRotation in OnAnimatorMove. Below 0.05, which is about 6 degrees off
    /// straight ahead, the rotation finishes and WalkFinished fires.
    /// </summary>
    private void UpdateRotation()
    {
        turn = NormalizedAngle(rotationTarget.transform.position);

        if (Mathf.Abs(turn) < 0.05f)
        {
            rotationTarget = null;
            SetState(State.Idle);
            OnWalkFinished();
            UpdateAnimation(0f, 0f, 0, false, 0, 0);
        }
        else
        {
            UpdateAnimation(0f, turn, 0, true, 0, 0);
        }
    }

    private float walkDistance = 6.0f;

    /// <summary>
    /// Walks the current off-mesh link at full speed. Within the scaled stopping distance of its
    /// end, the NPC snaps there and completes the link, and control returns to NavmeshWalk once the
    /// agent is off links.
    /// </summary>
    private void UpdatePathWalk()
    {
        offset = agent.currentOffMeshLinkData.endPos - transform.position;

        float desiredSpeed = 1.0f;
        if (offset.magnitude < agent.stoppingDistance * transform.localScale.y)
        {
            transform.position = agent.currentOffMeshLinkData.endPos;
            agent.CompleteOffMeshLink();

            if (!agent.isOnOffMeshLink)
            {
                SetState(State.NavmeshWalk);
                return;
            }
        }

        offset.Normalize();

        UpdateAnimation(desiredSpeed, NormalizedAngle(agent.currentOffMeshLinkData.endPos), 0, false, 0, 0);
    }

    /// <summary>
    /// Frame of the last SetPosition; OnAnimatorMove compares it with the current frame to
    /// re-enable feet stabilization.
    /// </summary>
    int stabilizeFeetFrame = 0;
    int lastNameHash = 0;


    /// <summary>
    /// The requested id stays in CustomAnimation until the animator shows it has reacted. That is
    /// either a custom state different from the one recorded in PlayAnimation, outside a
    /// transition, or a transition whose current and next states share a hash. Clearing it to 0
    /// keeps the animation from starting again. Once the animator is back in an idle state with the
    /// request cleared, the controller returns to Idle and reports the animation finished.
    /// </summary>
    private void UpdateCustomAnimation()
    {
        if (animator.GetCurrentAnimatorStateInfo(0).IsTag("custom"))
        {
            if (lastNameHash != animator.GetCurrentAnimatorStateInfo(0).nameHash)
            {
                if (!animator.IsInTransition(0))
                {
                    customAnimation = 0;
                }
            }
        }

        if (animator.GetCurrentAnimatorStateInfo(0).IsTag("idle") && customAnimation == 0)
        {
            SetState(State.Idle);
            if (currentlyPlaying != 0)
            {
                OnAnimationFinished(currentlyPlaying);
            }
        }
        else
        {
            if (animator.GetCurrentAnimatorStateInfo(0).nameHash == animator.GetNextAnimatorStateInfo(0).nameHash)
            {
                if (animator.IsInTransition(0))
                {
                    customAnimation = 0;
                }
            }
        }

        UpdateAnimation(0f, 0f, customAnimation, false, 0, 0);
    }

    /// <summary>
    /// The Animator calls this instead of applying root motion itself, so every position and
    /// rotation change from animation passes through here and is handled per state.
    /// </summary>
    void OnAnimatorMove()
    {
        if (state != State.Deffered)
        {
            if (!animator.stabilizeFeet && Time.frameCount - stabilizeFeetFrame >= 1)
            {
                animator.stabilizeFeet = true;
            }
        }

        if (state == State.NavmeshWalk || state == State.PathWalk)
        {
            offset = (agent.steeringTarget - transform.position);
            offset.Normalize();

            // Root motion is projected onto the direction of the steering target, backward motion
            // is dropped and the step is clamped to the distance left. For example, a 0.3 step
            // with 0.2 to the corner moves 0.2, so the NPC never overshoots a corner.
            float forward = Vector3.Dot(offset, animator.deltaPosition);
            LerpRotation(agent.steeringTarget, RunRotationSpeed);

            if (forward > 0)
            {
                float remainingDistance = Vector3.Distance(agent.steeringTarget, transform.position);

                transform.position += offset * (forward < remainingDistance ? forward : remainingDistance);
            }

            NavMeshHit navHit;
            // Height is snapped to the navmesh within half the NPC height, and the area bits found
            // there are passed to the adventure NPC. Off the mesh, the first path corner's height
            // is used instead.
            if (NavMesh.SamplePosition(transform.position, out navHit, transform.localScale.y / 2.0f, agent.walkableMask))
            {
                if (adventureNPC != null)
                {
                    adventureNPC.LayerVariableValue = (navHit.mask & agent.walkableMask);
                }
                transform.position = new Vector3(transform.position.x, navHit.position.y, transform.position.z);
            }
            else
            {
                if (agent.path != null)
                {
                    if (agent.path.corners != null)
                    {
                        if (agent.path.corners.Length > 0)
                        {
                            transform.position = new Vector3(transform.position.x, agent.path.corners[0].y, transform.position.z);
                        }
                    }
                }
            }
        }
        else if (state == State.Idle)
        {
            NavMeshHit navHit;
            if (NavMesh.SamplePosition(transform.position, out navHit, transform.localScale.y / 2.0f, agent.walkableMask))
            {
                if (adventureNPC != null)
                {
                    adventureNPC.LayerVariableValue = (navHit.mask & agent.walkableMask);
                }
                // Idle snaps the whole position onto the navmesh, not just the height.
                transform.position = new Vector3(navHit.position.x, navHit.position.y, navHit.position.z);
            }
        }
        else if (state == State.Rotating)
        {
            LerpRotation(rotationTarget.transform.position, InPlaceRotationSpeed);
        }
        else if (state == State.Deffered)
        {
            if (AnimatorUpdated != null)
            {
                AnimatorUpdated.Invoke();
            }
        }
        else if (state == State.Ladder)
        {
            if (ladderState == LadderState.Climb)
            {
                if (alignWithLadder)
                {
                    transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 6f);
                }
                // Only the size of the vertical root motion is used, applied along the climb
                // direction, so ladder animations move the NPC up or down the ladder's slope.
                transform.position += offset.normalized * Mathf.Abs(animator.deltaPosition.y);
            }
            else if (ladderState == LadderState.Rotate)
            {
                transform.rotation = Quaternion.Slerp(startRotation, targetRotation, ladderAlignFactor);
                transform.position = Vector3.Lerp(startPosition, targetPosition, ladderAlignFactor);
            }
            else
            {
                // Outside Climb and Rotate, the Enter animation's normalized time drives an
                // aligned turn. Otherwise the animator's root rotation is used, or while exiting
                // with alignment, the blend back to the default rotation. Root motion moves the
                // NPC unless the Enter stage is still waiting.
                if (animator.GetCurrentAnimatorStateInfo(0).IsTag("LadderEnter") && alignWithLadder)
                {
                    transform.rotation = Quaternion.Slerp(startRotation, targetRotation, animator.GetCurrentAnimatorStateInfo(0).normalizedTime);
                }
                else if (!exitRotating)
                {
                    transform.rotation = animator.rootRotation;
                }
                else if (ladderState != LadderState.Enter)
                {
                    transform.rotation = Quaternion.Slerp(startRotation, defaultRotation, ladderAlignFactor);
                }

                if (!ignoreRootBone)
                {
                    transform.position += animator.deltaPosition;
                }
            }
        }
        else if (state == State.Custom)
        {
            // Custom animations move the NPC by root motion except while a move-tagged state
            // plays.
            if (!animator.GetCurrentAnimatorStateInfo(0).IsTag("move"))
            {
                transform.rotation = animator.rootRotation;
                transform.position += animator.deltaPosition;
            }
        }
    }

    /// <summary>
    /// Returns a signed value in [-1, 1] for where the target lies on the horizontal plane: 0
    /// straight ahead, 0.5 directly right, -0.5 directly left and 1 directly behind. Ahead, it is
    /// half the sine of the angle. Behind, it is the sign minus half the sine, so 135 degrees to
    /// the right gives 1 − 0.354 = 0.646. A target at the NPC's own position gives 0.
    /// </summary>
    private float NormalizedAngle(Vector3 target)
    {
        target -= transform.position;
        target.y = 0;

        Vector3 forwardVector = transform.forward;
        forwardVector.y = 0;

        float crossY = Vector3.Cross(forwardVector, target.normalized).y;
        if (Vector3.Dot(forwardVector, target.normalized) < 0)
        {
            return ((crossY < 0 ? -1 : 1)) - crossY / 2.0f;
        }
        return crossY / 2.0f;
    }

    /// <summary>
    /// Upright rotation saved by LateUpdate before the normal tilt and restored in Update;
    /// InitializeClimbing also starts from it.
    /// </summary>
    private Quaternion rotationCache = new Quaternion();
    public Quaternion RotationCache
    {
        get { return rotationCache; }
        set { rotationCache = value; }
    }

    public Vector3 RotNormal
    {
        get { return normal; }
    }

    private bool updateNormal = true;

    public float RunRotationSpeed = 10.0f;
    public float InPlaceRotationSpeed = 10.0f;

    public bool UpdateNormal
    {
        get { return updateNormal; }
        set { updateNormal = value; }
    }

    public void OverrideNormal(Vector3 normal)
    {
        this.normal = normal;
    }

    void UpdateProperties()
    {
        if (adventureNPC != null && ShouldUpdateProperties)
        {
            // Scale is always uniform, taken from the adventure NPC's single value; the stored
            // normal is normalized so LateUpdate's rotation is well formed.
            transform.localScale = new Vector3(adventureNPC.Scale, adventureNPC.Scale, adventureNPC.Scale);
            normal = adventureNPC.Normal.normalized;
        }
    }

    /// <summary>
    /// Reports the current index before advancing, then either heads to the next waypoint or raises
    /// WalkFinished and clears the list when the last one is passed.
    /// </summary>
    private void FinishPath()
    {
        OnPointReached(currentTarget);

        if (targets != null)
        {
            currentTarget++;
            if (currentTarget != targets.Length)
            {
                SetTarget(targets[currentTarget]);
            }
            else
            {
                OnWalkFinished();
                currentTarget = 0;
                targets = null;
            }
        }
    }

    public void Reset()
    {
        turn = 0.0f;
        customAnimation = 0;

        UpdateAnimation(0f, 0f, 0, false, 0, 0);
    }

    /// <summary>
    /// All six parameters are written on every call, so any argument left at its default resets
    /// that parameter. For example, a plain walk call also clears the ladder stage and custom id.
    /// </summary>
    public void UpdateAnimation(float speed, float turn, int custom, bool rotating = false, int ladderStage = 0, int ladderType = 0)
    {
        animator.SetFloat(speedId, speed, speedDampTime, Time.deltaTime);
        animator.SetFloat(turnId, turn);
        animator.SetInteger(customAnimationId, custom);
        animator.SetBool(rotateToId, rotating);
        animator.SetInteger(ladderId, ladderStage);
        animator.SetInteger(ladderTypeId, ladderType);
    }

    /// <summary>
    /// Sends CustomAnimation 1 without changing the controller state.
    /// </summary>
    public void AnimationStop(bool sendSignal = false)
    {
        if (sendSignal)
        {
            OnAnimationFinished(currentlyPlaying);
        }

        UpdateAnimation(0f, 0f, 1, false, 0, 0);
    }

    /// <summary>
    /// Any running animation is reported finished, and all movement stops first. Id 1 is reported
    /// finished at once and never enters Custom. For other ids, the hash of the current state, or
    /// of the state being transitioned to, is saved so UpdateCustomAnimation can tell when the
    /// animator has moved on.
    /// </summary>
    public void PlayAnimation(int id)
    {
        if (state == State.Custom)
        {
            OnAnimationFinished(currentlyPlaying);
        }

        Stop();

        if (id == 1)
        {
            OnAnimationFinished(1);
            SetState(State.Idle);
            return;
        }

        SetState(State.Custom);

        if (!animator.IsInTransition(0))
        {
            lastNameHash = animator.GetCurrentAnimatorStateInfo(0).nameHash;
        }
        else
        {
            lastNameHash = animator.GetNextAnimatorStateInfo(0).nameHash;
        }

        customAnimation = id;
        currentlyPlaying = id;
    }

    /// <summary>
    /// Caches the upright rotation, then tilts the transform so its up axis matches the normal; for
    /// example, a normal of (0, 1, 0) leaves the rotation unchanged.
    /// </summary>
    void LateUpdate()
    {
        if (updateNormal)
        {
            rotationCache = transform.rotation;
            transform.rotation = Quaternion.FromToRotation(Vector3.up, normal) * transform.rotation;
        }
    }

    /// <summary>
    /// The animator's root rotation is set as well so that OnAnimatorMove, which reads it, does not
    /// undo the change.
    /// </summary>
    public void SetRotation(Quaternion rotation)
    {
        transform.rotation = rotation;
        animator.rootRotation = rotation;
    }

    /// <summary>
    /// A trigger on the path that stops the NPC turns it toward a pending rotation target, or
    /// otherwise stops with the WalkFinished signal. A trigger that does not stop it only detaches
    /// the path triggers and raises WalkFinished while walking continues.
    /// </summary>
    public void OnNavmeshTrigger(ViolettNavmeshTrigger violettNavmeshTrigger, bool stopNpc)
    {
        if (stopNpc)
        {
            if (rotationTarget != null)
            {
                if (currentPath != null)
                {
                    currentPath.SetTriggersEnabled(false);
                    currentPath = null;
                }
                SetState(State.Rotating);
            }
            else
            {
                Stop(true);
            }
        }
        else
        {
            if (currentPath != null)
            {
                currentPath.SetTriggersEnabled(false);
                currentPath = null;
            }

            OnWalkFinished();
        }
    }

    void PlayFootstepSound()
    {
        // Random.Range with int arguments excludes the upper bound, so the clip index is 0 to 4.
        SoundPlayer sp = SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx | SoundSystem.SoundPlayFlags.Custom, string.Format("kroki/krok{0}", Random.Range(0, 5)));

        if (sp != null)
        {
            sp.Volume = 0.5f;
            sp.AdjustCustomVolume(1f);
        }
    }

    /// <summary>
    /// The coroutine is started by name and keeps its clip playing until the next SetState call
    /// clears the flag.
    /// </summary>
    private void PlayTelekinesisSound()
    {
        shouldPlayTelekinesis = true;
        StartCoroutine("TelekinesisSound");
    }

    private void PlayNo()
    {
        SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "nope");
    }

    private void PlayLevitationSound()
    {
        SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "lewitacja");
    }

    private SoundPlayer telekinesisPlayer;

    private bool shouldPlayTelekinesis = false;

    /// <summary>
    /// Yields once per frame while the flag is set, then stops the player that was started at the
    /// beginning.
    /// </summary>
    private IEnumerator TelekinesisSound()
    {
        SoundPlayer sp = SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx | SoundSystem.SoundPlayFlags.Custom, "Telekineza");

        while (shouldPlayTelekinesis)
        {
            yield return 0;
        }

        sp.Stop(false);
    }
}
