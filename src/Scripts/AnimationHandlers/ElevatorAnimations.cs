/*
 * Relays the start and finish events of the two elevator clips to Elevator, which turns them into
 * its moving and settled states. The events are wired in Awake after base setup.
 */
using UnityEngine;

public class ElevatorAnimations : AnimationHandler 
{
    public const string CLIP_WINDA_W_GORE = "Winda_w_gore";
    public const string CLIP_WINDA_W_DOL = "Winda_w_dol";
    public Elevator Elevator;

    public override void Awake()
    {
        base.Awake();

        // Start events sit at normalized time 0 and finish events at 1.
        BuildOnStartedEvent(CLIP_WINDA_W_GORE, "OnUpStarted", 0.0f);
        BuildOnFinishedEvent(CLIP_WINDA_W_GORE, "OnUpFinished", 1.0f);

        BuildOnStartedEvent(CLIP_WINDA_W_DOL, "OnDownStarted", 0.0f);
        BuildOnFinishedEvent(CLIP_WINDA_W_DOL, "OnDownFinished", 1.0f);
    }

    public void OnUpStarted()
    {
        Elevator.OnUpStarted();
    }

    public void OnUpFinished()
    {
        Elevator.OnUpFinished();
    }
    
    public void OnDownStarted()
    {
        Elevator.OnDownStarted();
    }
    
    public void OnDownFinished()
    {
        Elevator.OnDownFinished();
    }
}
