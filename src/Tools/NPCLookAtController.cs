/*
 * Each LateUpdate rotates the head bone by a turn toward the target, scaled by a weight from 0 to
 * 1, on top of the rotation the animation gave the head. SetTarget only picks a state; LateUpdate
 * moves the weight by speed per second and the turn toward the target, and ends each transition in
 * LookingAtTarget or Forward.
 */
using UnityEngine;

// Turns the NPC's head bone toward its target, blending in and out (see ControllerState).
public class NPCLookAtController : BaseNPCLookController {
    public Transform head;
    // how fast the look blends in, out or over to a new target (per second)
    public float speed = 3.0f;
    // farthest turn of the head from the NPC's forward
    public float maxAngle = 70.0f;

    Transform target;
    Quaternion turn = Quaternion.identity;
    float weight;
    Quaternion animatedHead;
    /// <summary>
    /// The rotation last written to the head, used to tell whether an animation has set the head
    /// since.
    /// </summary>
    Quaternion appliedHead;
    bool applied;

    public override Transform Target {
        get { return target; }
    }

    public override void SetTarget(Transform tr, bool now = false) {
        if (now) {
            target = tr;
            // With now set the blend is skipped: the weight jumps straight to 1 or 0.
            weight = (tr != null) ? 1.0f : 0.0f;
            turn = (tr != null) ? TurnTo(tr) : Quaternion.identity;
            state = (tr != null) ? ControllerState.LookingAtTarget : ControllerState.Forward;
            return;
        }
        if (tr == null) {
            // Clearing the target fades out only when a look is in progress; the target is kept
            // during the fade so the turn keeps tracking it.
            state = (target != null && weight > 0.0f) ? ControllerState.TransitionLookingAtToForward : ControllerState.Forward;
            if (state == ControllerState.Forward)
                target = null;
        } else if (target == null || state == ControllerState.Forward || state == ControllerState.TransitionLookingAtToForward) {
            // When no weight remains the turn is set at once; a look still fading out keeps its
            // weight and blends back in from there.
            if (target == null || weight <= 0.0f)
                turn = TurnTo(tr);
            target = tr;
            state = ControllerState.TransitionForwardToLookingAt;
        } else if (tr != target) {
            target = tr;
            state = ControllerState.TransitionLookAtTarget1ToTarget2;
        }
    }

    Quaternion TurnTo(Transform tr) {
        Vector3 from = (head != null) ? head.position : transform.position;
        Vector3 direction = tr.position - from;
        if (direction.sqrMagnitude < 0.000001f)
            return Quaternion.identity;
        Vector3 forward = transform.forward;
        Quaternion full = Quaternion.FromToRotation(forward, direction);
        float angle = Vector3.Angle(forward, direction);
        // Beyond maxAngle the full rotation is cut to that angle: for 140 degrees with maxAngle
        // 70, Slerp takes half of it.
        if (angle > maxAngle)
            full = Quaternion.Slerp(Quaternion.identity, full, maxAngle / angle);
        return full;
    }

    protected virtual void LateUpdate() {
        if (head == null)
            return;

        // the head as the animation left it (our own last result when nothing animates it)
        if (!applied || head.rotation != appliedHead)
            animatedHead = head.rotation;

        float step = Time.deltaTime * speed;
        Quaternion wanted = (target != null) ? TurnTo(target) : turn;

        switch (state) {
            case ControllerState.Forward:
                weight = 0.0f;
                break;
            case ControllerState.LookingAtTarget:
                weight = 1.0f;
                turn = wanted;
                break;
            case ControllerState.TransitionForwardToLookingAt:
                turn = wanted;
                weight = Mathf.Min(1.0f, weight + step);
                if (weight >= 1.0f)
                    state = ControllerState.LookingAtTarget;
                break;
            case ControllerState.TransitionLookAtTarget1ToTarget2:
                weight = Mathf.Min(1.0f, weight + step);
                // The turn moves at up to 90 degrees per second times speed; with speed 3 that is
                // 270 degrees a second.
                turn = Quaternion.RotateTowards(turn, wanted, step * 90.0f);
                if (Quaternion.Angle(turn, wanted) < 0.5f && weight >= 1.0f) {
                    turn = wanted;
                    state = ControllerState.LookingAtTarget;
                }
                break;
            case ControllerState.TransitionLookingAtToForward:
                if (target != null)
                    turn = wanted;
                weight = Mathf.Max(0.0f, weight - step);
                if (weight <= 0.0f) {
                    target = null;
                    state = ControllerState.Forward;
                }
                break;
        }

        // Slerp from identity scales the turn by the weight before it is applied over the animated
        // rotation: weight 0.5 gives half the turn.
        appliedHead = Quaternion.Slerp(Quaternion.identity, turn, weight) * animatedHead;
        head.rotation = appliedHead;
        applied = true;
    }
}
