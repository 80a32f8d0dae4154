/*
 * Loops the "Wachadlo" clip by hand: the event at its last frame calls OnFinished, which plays it
 * again, since ClampForever alone would hold the final pose.
 */
using UnityEngine;

public class WahadloAnimation : AnimationHandler
{
	public const string CLIP_WAHADLO = "Wachadlo";

	public override void Awake()
	{
		base.Awake();
		Animation component = GetComponent<Animation>();
		AnimationClip clip = component.GetClip("Wachadlo");
		AnimationEvent animationEvent = new AnimationEvent();
		animationEvent.functionName = "OnFinished";
		animationEvent.time = clip.length;
		clip.wrapMode = WrapMode.ClampForever;
		clip.AddEvent(animationEvent);
	}

	private void OnFinished()
	{
		PlayClip("Wachadlo");
	}
}
