/*
 * Drives a cone's Animation component for the clock. Init adds events to the release clip and the
 * move clip, then poses both clips at time 0. The move clip ping-pongs: events at its start and
 * end flip its speed sign and replay it, and ClipDirection tracks which way it is running. When
 * the release clip ends it reports Id to the parent Clock, and the two named release clips add
 * events that play cutscenes and change render queues. SetId, SetParent and Init must come before
 * any clip plays, because the handlers use Id, m_Parent and Scene.
 */
using UnityEngine;

public class ConeAnimations : MonoBehaviour
{
    private ConeId Id;
    private Clock m_Parent;
    public MaterialRenderQueue LeftCone;
    public MaterialRenderQueue RightCone;
    private MoveClipDirection ClipDirection;
    private ZegarScene Scene;
    private string m_MoveClipName;

    public void SetId(ConeId _id)
    {
        this.Id = _id;
    }

    public void SetParent(Clock _clock)
    {
        this.m_Parent = _clock;
    }

    /// <summary>
    /// AddEvent appends, so each call to Init adds another copy of every event.
    /// </summary>
    public void Init(ZegarScene _scene, string ReleaseClipName, string MoveClipName)
    {
        this.m_MoveClipName = MoveClipName;
        this.Scene = _scene;
        Animation component = base.GetComponent<Animation>();
        AnimationClip clip = component.GetClip(ReleaseClipName);
        if (ReleaseClipName == "WybicieSzyszka1")
        {
            AnimationEvent event2 = new AnimationEvent();
            event2.functionName = "OnLeftConePushed";
            // This event time is an absolute 1 s. The right cone's event is instead placed at 10%
            // of its clip, for example 0.3 s on a 3 s clip.
            event2.time = 1f;
            clip.wrapMode = WrapMode.ClampForever;
            clip.AddEvent(event2);
        }
        if (ReleaseClipName == "WybicieSzyszki2")
        {
            AnimationEvent event3 = new AnimationEvent();
            event3.functionName = "OnRightConePushed";
            event3.time = 0.1f * clip.length;
            clip.wrapMode = WrapMode.ClampForever;
            clip.AddEvent(event3);
        }
        AnimationEvent event4 = new AnimationEvent();
        event4.functionName = "OnReleaseClipFinished";
        event4.time = clip.length;
        clip.wrapMode = WrapMode.ClampForever;
        clip.AddEvent(event4);
        clip = component.GetClip(MoveClipName);
        AnimationEvent event5 = new AnimationEvent();
        // The start-of-clip event fires on forward playback too; OnMoveClipFinished_B ignores it
        // unless ClipDirection is BACKWARD.
        event5.functionName = "OnMoveClipFinished_B";
        event5.time = 0f;
        clip.wrapMode = WrapMode.ClampForever;
        clip.AddEvent(event5);
        clip = component.GetClip(MoveClipName);
        AnimationEvent event6 = new AnimationEvent();
        event6.functionName = "OnMoveClipFinished_F";
        event6.time = clip.length;
        clip.wrapMode = WrapMode.ClampForever;
        clip.AddEvent(event6);
        base.gameObject.SampleAnimation(component[MoveClipName].clip, 0f);
        base.gameObject.SampleAnimation(component[ReleaseClipName].clip, 0f);
    }

    private void OnLeftConePushed()
    {
        AdventureScene.Instance.PlayCutscene(0x41, true);
        this.Scene.OnLeftConePushed();
    }

    private void OnRightConePushed()
    {
        AdventureScene.Instance.PlayCutscene(0x42, true);
        this.RightCone.ChangeRenderQueue(0x128);
    }

    public void OnReleaseClipFinished()
    {
        this.m_Parent.OnReleaseClipFinished(this.Id);
        if (this.Id == ConeId.LEFT)
        {
            this.LeftCone.ChangeRenderQueue(0x128);
        }
    }

    /// <summary>
    /// Negating speed assumes its sign matches ClipDirection, which starts as FORWARD with the
    /// clip's positive speed. Sampling at the new time poses the end the clip now starts from.
    /// </summary>
    private void ChangeMoveClipDirection()
    {
        Animation component = base.GetComponent<Animation>();
        if (this.ClipDirection == MoveClipDirection.FORWARD)
        {
            AnimationClip clip = component.GetClip(this.m_MoveClipName);
            component[this.m_MoveClipName].time = clip.length;
            this.ClipDirection = MoveClipDirection.BACKWARD;
        }
        else if (this.ClipDirection == MoveClipDirection.BACKWARD)
        {
            component[this.m_MoveClipName].time = 0f;
            this.ClipDirection = MoveClipDirection.FORWARD;
        }
        component[this.m_MoveClipName].speed = component[this.m_MoveClipName].speed * -1f;
        component.gameObject.SampleAnimation(component[this.m_MoveClipName].clip, component[this.m_MoveClipName].time);
    }

    private void OnMoveClipFinished_B()
    {
        if (this.ClipDirection == MoveClipDirection.BACKWARD)
        {
            this.ChangeMoveClipDirection();
            this.PlayClip(this.m_MoveClipName);
        }
    }

    /// <summary>
    /// At the forward end the parent is told about the first pass only while IsFistTime holds; then
    /// the clip is sent back the other way.
    /// </summary>
    private void OnMoveClipFinished_F()
    {
        if (this.ClipDirection == MoveClipDirection.FORWARD)
        {
            if (this.m_Parent.IsFistTime())
            {
                this.m_Parent.OnFirstTimeMoveFinished(this.Id);
            }
            this.ChangeMoveClipDirection();
            this.PlayClip(this.m_MoveClipName);
        }
    }

    public void PlayClip(string ClipName)
    {
        Animation component = base.GetComponent<Animation>();
        component.Play(ClipName);
    }

    /// <summary>
    /// Poses the move clip at time 0 without playing the release clip. The right cone also gets the
    /// render queue that OnRightConePushed applies.
    /// </summary>
    public void ToReleased()
    {
        Animation component = base.GetComponent<Animation>();
        if (this.Id == ConeId.LEFT)
        {
            base.gameObject.SampleAnimation(component["RuchSzyszki1"].clip, 0f);
        }
        else if (this.Id == ConeId.RIGHT)
        {
            base.gameObject.SampleAnimation(component["RuchSzyszki2"].clip, 0f);
            this.RightCone.ChangeRenderQueue(0x128);
        }
    }

    private enum MoveClipDirection
    {
        FORWARD,
        BACKWARD
    }
}
