/*
 * Plays the door-opening clip and tells the parent Clock when it ends. Init adds an event at the
 * clip's end that calls OnDoorOpen and poses the door at the clip's first frame. OpenDoor rewinds
 * before playing, so it restarts from the beginning every time it is called.
 */
using UnityEngine;

public class DoorAnimations : MonoBehaviour
{
    private const string CLIP_OPEN = "OtwieranieDzwi";
    private Clock m_Parent;

    /// <summary>
    /// Must come before OpenDoor, since OnDoorOpen calls m_Parent. AddEvent appends, so repeated
    /// Init calls add repeated events.
    /// </summary>
    public void Init(Clock _Parent)
    {
        this.m_Parent = _Parent;
        Animation component = base.GetComponent<Animation>();
        AnimationClip clip = component.GetClip("OtwieranieDzwi");
        AnimationEvent event2 = new AnimationEvent();
        event2.functionName = "OnDoorOpen";
        event2.time = clip.length;
        clip.wrapMode = WrapMode.ClampForever;
        clip.AddEvent(event2);
        base.gameObject.SampleAnimation(component["OtwieranieDzwi"].clip, 0f);
    }

    public void OpenDoor()
    {
        Animation component = base.GetComponent<Animation>();
        component.Rewind();
        component.Play("OtwieranieDzwi");
    }

    private void OnDoorOpen()
    {
        this.m_Parent.OnCuckooDoorOpen();
    }
}
