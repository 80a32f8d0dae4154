/*
 * Moves Violett from her current spot onto the small boat, and from the boat to the elevator's
 * lower stop, by following the animator's tagged states. Her position is interpolated rather than
 * taken from root motion. A jump call sets the direction and the custom animation request, and
 * OnObjectUpdateEvent clears the request once the animator heads into the next state.
 * OnAnimatorMoveEvent interpolates her by the normalized time of the jump, turn or sit state.
 * Reaching the sit state, or the end of the outbound jump, raises a flag that Update turns into a
 * Controller call.
 */
using UnityEngine;

public class SmallboatJumpBridge : AttachedToObject
{
    public Transform jumpTargetTransform;
    public Transform sitTargetTransform;
    public Elevator Winda;

    Vector3 startPosition;

    bool AttachToSmallBoat = false;
    bool AttachToElevator = false;
    JumpDirection Direction = JumpDirection.DIRECTION_JUMP_IN;

    float currTime;

    Vector3 deltaPosition;

    /// <summary>
    /// Clears both pending handoffs so a flag left from an earlier jump cannot fire, and records
    /// where Violett starts so the jump lerp begins there.
    /// </summary>
    public void JumpToBoat()
    {
        AttachToSmallBoat = false;
        AttachToElevator = false;

        animator.SetInteger(customAnimationId, (int)CustomAnimationType.WYSPA_ZUK_PUNKT_A_JUMP);

        startPosition = ViolettController.transform.position;

        Direction = JumpDirection.DIRECTION_JUMP_IN;
    }

    public void JumpFromBoat()
    {
        AttachToSmallBoat = false;
        AttachToElevator = false;

        animator.SetInteger(customAnimationId, (int)CustomAnimationType.WYSPA_ZUK_PUNKT_B_JUMP);

        startPosition = ViolettController.transform.position;

        Direction = JumpDirection.DIRECTION_JUMP_OUT;
    }

    public override void OnObjectUpdateEvent()
    {
        base.OnObjectUpdateEvent();

        // The request is reset once the next state is tagged jump or stand.
        if (animator.GetNextAnimatorStateInfo(0).IsTag("jump"))
        {
            animator.SetInteger(customAnimationId, 0);
        }
        else if (animator.GetNextAnimatorStateInfo(0).IsTag("stand"))
        {
            animator.SetInteger(customAnimationId, 0);
        }
    }

    public override void OnAnimatorMoveEvent()
    {
        base.OnAnimatorMoveEvent();

        AnimatorStateInfo currStateInfo = animator.GetCurrentAnimatorStateInfo(0);
        AnimatorStateInfo nextStateInfo = animator.GetNextAnimatorStateInfo(0);

        // During a transition, the next state's time wins over the current one's when both are
        // tagged, and times above 1 are clamped. Example: a normalized time of 0.25 puts Violett a
        // quarter of the way to jumpTargetTransform.
        if (Direction == JumpDirection.DIRECTION_JUMP_IN)
        {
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
                ViolettController.transform.position = Vector3.Lerp(startPosition, jumpTargetTransform.position, time);
            }
            else if ((animator.IsInTransition(0) && animator.GetNextAnimatorStateInfo(0).IsTag("turn") || animator.GetCurrentAnimatorStateInfo(0).IsTag("turn")))
            {
                float time = 0.0f;

                if (currStateInfo.IsTag("turn"))
                    time = currStateInfo.normalizedTime;

                if (nextStateInfo.IsTag("turn"))
                    time = nextStateInfo.normalizedTime;

                if (time > 1.0f)
                    time = 1.0f;

                // The turn blends from the jump landing to the seat pose and forces an upward
                // normal.
                ViolettController.transform.rotation = Quaternion.Slerp(jumpTargetTransform.rotation, sitTargetTransform.rotation, time);
                ViolettController.transform.position = Vector3.Lerp(jumpTargetTransform.position, sitTargetTransform.position, time);    
                ViolettController.OverrideNormal(Vector3.up);
            }
            else if ((animator.IsInTransition(0) && animator.GetNextAnimatorStateInfo(0).IsTag("sit") || animator.GetCurrentAnimatorStateInfo(0).IsTag("sit")))
            {
                // The handoff to the boat is deferred to Update.
                AttachToSmallBoat = true;
            }
        }
        else if (Direction == JumpDirection.DIRECTION_JUMP_OUT)
        {
            // The outbound path starts at jumpTargetTransform, not at her recorded start, and ends
            // at Winda.downPosition.
            if ((animator.IsInTransition(0) && animator.GetNextAnimatorStateInfo(0).IsTag("jump") || animator.GetCurrentAnimatorStateInfo(0).IsTag("jump")))
            {
                float time = 0.0f;

                if (currStateInfo.IsTag("jump"))
                    time = currStateInfo.normalizedTime;

                if (nextStateInfo.IsTag("jump"))
                    time = nextStateInfo.normalizedTime;

                // Passing 1 marks the landing and queues the elevator attach.
                if (time > 1.0f)
                {
                    time = 1.0f;
                    AttachToElevator = true;
                }

                ViolettController.transform.rotation = animator.rootRotation;
                ViolettController.transform.position = Vector3.Lerp(jumpTargetTransform.position, Winda.downPosition, time);
                ViolettController.OverrideNormal(Vector3.up);
            }
        }
    }

    public void Update()
    {                
        // Each flag is cleared before the controller call, so one set gives one call.
        if (AttachToSmallBoat)
        {
            AttachToSmallBoat = false;
            Controller.AttachToSmallBoat();
        }

        if (AttachToElevator)
        {
            AttachToElevator = false;
            Controller.AttachToElevator();
        }
    }
}
