/*
 * A lazily found or created singleton that advances every started IAnimateKeyFrame once per frame.
 * A keyframe whose Update returns false is removed and stopped, and its id is raised through
 * Finished. The class also holds a static table of easing functions, built once in the order of
 * Ease.
 */
using UnityEngine;
using System.Collections.Generic;

// Runs the keyframe tweens (IAnimateKeyFrame) each frame and tells when they finish.
public class Animate : MonoBehaviour
{
	// one easing function per Ease member, indexed by (int)Ease; called as (time, start, change, duration)
	public static EaseFloat[] FloatDelegates = CreateFloatDelegates();

	static Animate instance;

	public static Animate Instance
	{
		get
		{
			if (instance == null)
			{
				// An Animate already in the scene is used before a new GameObject is created;
				// Awake also takes the first instance.
				instance = FindObjectOfType(typeof(Animate)) as Animate;
				if (instance == null)
					instance = new GameObject("Animate").AddComponent<Animate>();
			}
			return instance;
		}
	}

	// raised with the id of each finished keyframe (ids below 0 are anonymous and not reported)
	public event AnimateEventHandler Finished;

	List<IAnimateKeyFrame> keyFrames = new List<IAnimateKeyFrame>();

	void Awake()
	{
		if (instance == null)
			instance = this;
	}

	public void StartKeyFrame(IAnimateKeyFrame keyFrame)
	{
		// Removing first means a restarted keyframe appears in the list only once, at the end.
		keyFrames.Remove(keyFrame);
		keyFrame.Start();
		keyFrames.Add(keyFrame);
	}

	public void OnFinished(int id)
	{
		if (id >= 0 && Finished != null)
			Finished(id);
	}

	void Update()
	{
		// Iterating over a copy lets Update, Stop and the Finished handlers change the list
		// safely. The Contains check skips keyframes that were removed earlier in this same pass.
		IAnimateKeyFrame[] playing = keyFrames.ToArray();
		for (int i = 0; i < playing.Length; i++)
		{
			if (!keyFrames.Contains(playing[i]) || playing[i].Update())
				continue;
			keyFrames.Remove(playing[i]);
			playing[i].Stop();
			OnFinished(playing[i].GetId());
		}
	}

	delegate float EaseIn(float x);

	static EaseFloat[] CreateFloatDelegates()
	{
		// in the order of Ease: Linear, then In, Out, InOut, OutIn of each family
		EaseIn[] families = new EaseIn[] {
			x => x * x,
			x => x * x * x,
			x => x * x * x * x,
			x => x * x * x * x * x,
			x => 1f - Mathf.Cos(x * Mathf.PI * 0.5f),
			x => (x <= 0f) ? 0f : Mathf.Pow(2f, 10f * (x - 1f)),
			x => 1f - Mathf.Sqrt(1f - x * x),
			ElasticIn,
			x => x * x * (2.70158f * x - 1.70158f),
			x => 1f - BounceOut(1f - x)
		};

		// Index 0 is linear; then each family adds In, Out, InOut and OutIn in turn. With 10
		// families that makes 41 entries, family k using indices 1+4k to 4+4k. Linear (t=1, b=0,
		// c=10, d=4) gives 2.5.
		List<EaseFloat> delegates = new List<EaseFloat>();
		delegates.Add((t, b, c, d) => b + c * Progress(t, d));
		foreach (EaseIn f in families)
		{
			// Each lambda below captures its own local copy of the family function.
			EaseIn easeIn = f;
			EaseIn easeOut = x => 1f - easeIn(1f - x);
			// The curve is run at double speed on each half and scaled to half height. For quad
			// InOut at x = 0.25 this gives easeIn(0.5) * 0.5 = 0.125.
			EaseIn inOut = x => (x < 0.5f) ? easeIn(x * 2f) * 0.5f : 0.5f + easeOut(x * 2f - 1f) * 0.5f;
			EaseIn outIn = x => (x < 0.5f) ? easeOut(x * 2f) * 0.5f : 0.5f + easeIn(x * 2f - 1f) * 0.5f;
			foreach (EaseIn e in new EaseIn[] { easeIn, easeOut, inOut, outIn })
			{
				EaseIn ease = e;
				delegates.Add((t, b, c, d) => b + c * ease(Progress(t, d)));
			}
		}
		return delegates.ToArray();
	}

	static float Progress(float time, float duration)
	{
		// A duration of 0 or less jumps straight to the end value. Otherwise time/duration is
		// clamped to 0..1, so t=1 with d=4 gives 0.25.
		return (duration <= 0f) ? 1f : Mathf.Clamp01(time / duration);
	}

	static float ElasticIn(float x)
	{
		// The endpoints 0 and 1 are returned as they are, so the curve starts and ends exactly.
		if (x <= 0f || x >= 1f)
			return x;
		const float period = 0.3f;
		x -= 1f;
		return -Mathf.Pow(2f, 10f * x) * Mathf.Sin((x - period / 4f) * (2f * Mathf.PI) / period);
	}

	static float BounceOut(float x)
	{
		if (x < 1f / 2.75f)
			return 7.5625f * x * x;
		if (x < 2f / 2.75f)
		{
			x -= 1.5f / 2.75f;
			return 7.5625f * x * x + 0.75f;
		}
		if (x < 2.5f / 2.75f)
		{
			x -= 2.25f / 2.75f;
			return 7.5625f * x * x + 0.9375f;
		}
		x -= 2.625f / 2.75f;
		return 7.5625f * x * x + 0.984375f;
	}
}
