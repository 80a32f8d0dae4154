/*
 * Adds start and end events to the "Kladka" release clip and forwards them to ZegarScene, so the
 * scene learns when the release clip begins and ends. Init must run once before the clip plays,
 * and the clip then holds its final pose.
 */
using UnityEngine;

public class FootbridgeAnimation : MonoBehaviour
{
	public const string CLIP_RELEASE = "Kladka";

	private ZegarScene m_Parent;

	public void Init(ZegarScene _Parent)
	{
		m_Parent = _Parent;
		Animation component = GetComponent<Animation>();
		AnimationClip clip = component.GetClip("Kladka");
		AnimationEvent animationEvent = new AnimationEvent();
		animationEvent.functionName = "OnFootbridgeReleaseFinished";
		animationEvent.time = clip.length;
		clip.wrapMode = WrapMode.ClampForever;
		clip.AddEvent(animationEvent);
		animationEvent = new AnimationEvent();
		animationEvent.functionName = "OnFootbridgeReleaseStarted";
		animationEvent.time = 0f;
		clip.wrapMode = WrapMode.ClampForever;
		clip.AddEvent(animationEvent);
	}

	private void OnFootbridgeReleaseFinished()
	{
		m_Parent.OnFootbridgeReleaseFinished();
	}

	private void OnFootbridgeReleaseStarted()
	{
		m_Parent.OnFootbridgeReleaseStarted();
	}
}
