/*
 * Forwards PlayEvent calls to OnEvent subscribers, doing nothing when none are attached.
 */
using UnityEngine;

public class AvatarAnimationEvent : MonoBehaviour 
{
    public delegate void AvatarAnimationEventHandler();
    public event AvatarAnimationEventHandler OnEvent;

    public void PlayEvent()
    {
        if (OnEvent != null)
            OnEvent();
    }

}
