using UnityEngine;

// Receives the animation events of the clips on its object and passes them on as onAnimationEvent.
public class OnAnimationEvent : MonoBehaviour 
{
    public event OnEvent onAnimationEvent;

    // called by the clips' animation events, with the event's int parameter
    public void PlayEvent(int eventId)
    {
        if (onAnimationEvent != null)
            onAnimationEvent(eventId);
    }
}
