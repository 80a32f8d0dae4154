/*
 * Abstract component contract for NPC look control: subclasses implement SetTarget and Target, and
 * share a public state field that starts at Forward.
 */
using UnityEngine;

public abstract class BaseNPCLookController : MonoBehaviour {
    public ControllerState state = ControllerState.Forward;

    public enum ControllerState {
        Forward,
        LookingAtTarget,
        TransitionLookAtTarget1ToTarget2,
        TransitionForwardToLookingAt,
        TransitionLookingAtToForward,
    }

    public abstract void SetTarget(Transform tr, bool now = false);
    public abstract Transform Target { get; }
}
