/*
 * Carries Violett across a force jump between EntryA and EntryB. The animator request is kept in
 * customAnimation and written to the animator on each object update. It is cleared once a
 * jump_start state is next. The CurveMover is switched on when jump_idle is current, and the jump
 * ends when the enabled mover has a null curvePath. Ending disables updates and reports to
 * Controller with the direction set through SetJumpDirection.
 */
using UnityEngine;

public enum ForceJumpDirection
{
    DIRECTION_AB = 0,
    DIRECTION_BA
}

public class ForceJumpBridge : AttachedToObject
{
    public Transform EntryA;
    public Transform EntryB;

    ForceJumpDirection Direction = ForceJumpDirection.DIRECTION_AB;

    VectorInterpolator FlyPosition = new VectorInterpolator();

    public void SetJumpDirection(ForceJumpDirection direction)
    {
        Direction = direction;
    }

    public override void Awake()
    {
        Type = AttachedToType.ForceJumpBridge;

        base.Awake();
    }

    public void Start()
    {
        // The interpolator runs over a 2-second period.
        FlyPosition.SetPeriod(2.0f);
    }

    public void Update()
    {
    }

    void OnForceJumpFinished()
    {
        // Updates are disabled first. The controller then hears that the going-out phase ended,
        // before it gets the force-jump result with its direction.
        EnableUpdate(false);
        Controller.OnGoingOutFinished(this);
        Controller.OnForceJumpFinished(Direction);
    }

    void OnForceJumpStarted()
    {
        // Direction picks which entry is the start and which is the end; DIRECTION_BA swaps them.
        if (Direction == ForceJumpDirection.DIRECTION_AB)
        {
            FlyPosition.StartValue = EntryA.position;
            FlyPosition.EndValue = EntryB.position;
        }
        else if (Direction == ForceJumpDirection.DIRECTION_BA)
        {
            FlyPosition.StartValue = EntryB.position;
            FlyPosition.EndValue = EntryA.position;
        }
    }

    public override void StartInSequence()
    {
        base.StartInSequence();

        // The value is stored rather than sent, so the next OnObjectUpdateEvent pushes it to the
        // animator.
        customAnimation = (int)CustomAnimationType.PUNKT_B_JUMP_START;
    }

    public override void StartOutSequence()
    {
        base.StartOutSequence();
        animator.SetInteger(customAnimationId, (int)CustomAnimationType.PUNKT_A_JUMP_START);
    }

    public override void OnAnimatorMoveEvent()
    {
        base.OnAnimatorMoveEvent();
    }

    public override void OnObjectUpdateEvent()
    {
        base.OnObjectUpdateEvent();

        if (animator.GetNextAnimatorStateInfo(0).IsTag("jump_start"))
            customAnimation = 0;

        if (animator.GetCurrentAnimatorStateInfo(0).IsTag("jump_idle"))
            CurveMover.enabled = true;

        if (CurveMover.enabled && CurveMover.curvePath == null)
            OnForceJumpFinished();

        animator.SetInteger(customAnimationId, customAnimation);
    }
}
