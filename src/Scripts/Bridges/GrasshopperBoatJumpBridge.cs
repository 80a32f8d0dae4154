/*
 * Moves Violett onto and off the grasshopper boat by reading animator state tags. It also defines
 * JumpDirection, which SmallboatJumpBridge uses too. A jump call sets the direction and the custom
 * animation request, and OnObjectUpdateEvent resets the request once the expected next state
 * appears. Boarding lerps her from her start to standTransform during the jump, and a turn state
 * queues the attach to the boat. Leaving blends sit to stand, follows doubled root motion through
 * the jump, and an idle state queues the return to the walkmesh, which Update carries out through
 * ControllerWyspa. Neither override calls its base method.
 */
using UnityEngine;

public enum JumpDirection
{
    DIRECTION_JUMP_IN = 0,
    DIRECTION_JUMP_OUT
}

public class GrasshopperBoatJumpBridge : AttachedToObject
{
    public Transform jumpTargetTransform;
    public Transform sitTargetTransform;
    public Elevator Winda;
    public Transform sitTransform;
    public Transform standTransform;
    public Transform standBackTransform;

    JumpDirection Direction = JumpDirection.DIRECTION_JUMP_IN;
    bool AttachToGrasshopper = false;
    bool AttachToWalkmesh = false;

    float currTime;

    Vector3 deltaPosition;
    Vector3 startPosition;
    public WyspaController ControllerWyspa;

    public void JumpToBoat()
    {
        AttachToGrasshopper = false;
        AttachToWalkmesh = false;
        Direction = JumpDirection.DIRECTION_JUMP_IN;
        startPosition = ViolettController.transform.position;
        // startPosition is recorded only when boarding; leaving starts from sitTransform.
        animator.SetInteger(customAnimationId, (int)CustomAnimationType.WYSPA_ZUK_PUNKT_A_JUMP);
    }

    public void JumpFromBoat()
    {
        AttachToGrasshopper = false;
        AttachToWalkmesh = false;
        Direction = JumpDirection.DIRECTION_JUMP_OUT;
        animator.SetInteger(customAnimationId, (int)CustomAnimationType.WYSPA_ZUK_PUNKT_B_JUMP);
    }

    public override void OnObjectUpdateEvent()
    {
        // Which tags clear the request depends on direction: jump or stand when leaving, jump or
        // sit when boarding.
        if (Direction == JumpDirection.DIRECTION_JUMP_OUT)
        {
            if (animator.GetNextAnimatorStateInfo(0).IsTag("jump"))
                animator.SetInteger(customAnimationId, 0);
            else if (animator.GetNextAnimatorStateInfo(0).IsTag("stand"))
                animator.SetInteger(customAnimationId, 0);
        }

        if (Direction == JumpDirection.DIRECTION_JUMP_IN)
        {
            if (animator.GetNextAnimatorStateInfo(0).IsTag("jump"))
                animator.SetInteger(customAnimationId, 0);

            if (animator.GetNextAnimatorStateInfo(0).IsTag("sit"))
                animator.SetInteger(customAnimationId, 0);
        }
    }

    public override void OnAnimatorMoveEvent()
    {
        AnimatorStateInfo currStateInfo = animator.GetCurrentAnimatorStateInfo(0);
        AnimatorStateInfo nextStateInfo = animator.GetNextAnimatorStateInfo(0);

        if (Direction == JumpDirection.DIRECTION_JUMP_IN)
        {
            // During a transition the next state's time overrides the current one, clamped to 1.
            // At 0.5 she is halfway from startPosition to standTransform.
            if ((animator.IsInTransition(0) && animator.GetNextAnimatorStateInfo(0).IsTag("jump")) || animator.GetCurrentAnimatorStateInfo(0).IsTag("jump"))
            {
                float time = 0.0f;

                if (currStateInfo.IsTag("jump"))
                    time = currStateInfo.normalizedTime;

                if (nextStateInfo.IsTag("jump"))
                    time = nextStateInfo.normalizedTime;

                if (time > 1.0f)
                    time = 1.0f;

                ViolettController.transform.rotation = animator.rootRotation;
                ViolettController.transform.position = Vector3.Lerp(startPosition, standTransform.position, time);
            }
            else if ((animator.IsInTransition(0) && animator.GetNextAnimatorStateInfo(0).IsTag("turn") || animator.GetCurrentAnimatorStateInfo(0).IsTag("turn")))
            {
                // Reaching the turn state ends this bridge's part of boarding, and the boat takes
                // over from Update.
                AttachToGrasshopper = true;
            }
        }
        else if (Direction == JumpDirection.DIRECTION_JUMP_OUT)
        {
            if ((animator.IsInTransition(0) && animator.GetNextAnimatorStateInfo(0).IsTag("stand") || animator.GetCurrentAnimatorStateInfo(0).IsTag("stand")))
            {
                float time = 0.0f;

                if (currStateInfo.IsTag("stand"))
                    time = currStateInfo.normalizedTime;

                if (nextStateInfo.IsTag("stand"))
                    time = nextStateInfo.normalizedTime;

                if (time > 1.0f)
                    time = 1.0f;

                // Rotation and position blend together from the sit pose to the stand pose over
                // the stand state.
                ViolettController.transform.rotation = Quaternion.Slerp(sitTransform.rotation, standTransform.rotation, time);
                ViolettController.transform.position = Vector3.Lerp(sitTransform.position, standTransform.position, time);
            }
            else if ((animator.IsInTransition(0) && animator.GetNextAnimatorStateInfo(0).IsTag("jump") || animator.GetCurrentAnimatorStateInfo(0).IsTag("jump")))
            {
                ViolettController.transform.rotation = animator.rootRotation;
                // Root motion is applied at twice its size, so an animator step of 0.01 moves her
                // 0.02.
                ViolettController.transform.position += animator.deltaPosition * 2;
            }
            else if (animator.GetCurrentAnimatorStateInfo(0).IsTag("idle"))
            {
                // Only the current state is checked, so the walkmesh attach waits until the
                // transition into idle has finished.
                AttachToWalkmesh = true;
            }
        }
    }

    public void Update()
    {
        if (AttachToGrasshopper)
        {
            // Flags are cleared before the controller call, so each queued attach runs once.
            AttachToGrasshopper = false;
            ControllerWyspa.AttachToGrasshopperBoat();
        }

        if (AttachToWalkmesh)
        {
            AttachToWalkmesh = false;
            ControllerWyspa.AttachToWalkmesh();
        }
    }
}
