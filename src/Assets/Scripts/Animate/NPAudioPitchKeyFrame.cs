/*
 * Eases an AudioSource's pitch toward a target using real time (Time.realtimeSinceStartup), so it
 * keeps running when Time.timeScale is zero; Start stamps the start time and captures the current
 * pitch.
 */
using UnityEngine;

public class NPAudioPitchKeyFrame : IAnimateKeyFrame
{
	public int Id;
	
	protected EaseFloat easeFloatDelegate;
	protected AudioSource obj;
	protected float valueStart;
	protected float valueEnd;
	protected float duration;
	protected float elapsed;
	protected float delta;
	protected float startTime;

	public NPAudioPitchKeyFrame (int id, AudioSource obj, float end, float duration, Ease easeFunction)
	{
		Id = id;
		this.obj = obj;
		this.duration = duration;
		this.valueEnd = end;
		this.easeFloatDelegate = Animate.FloatDelegates [(int)easeFunction];
	}

	public bool Update ()
	{
		elapsed = Time.realtimeSinceStartup - startTime;
		// A near-zero delta means the pitch already sits at the target, so the frame finishes on
		// its first Update, e.g. pitch 1 with end 1.
		if (elapsed > duration || Mathf.Approximately(delta, 0f))
		{
			obj.pitch = valueEnd;
			return false; // done...
		}

		obj.pitch = easeFloatDelegate(elapsed, valueStart, delta, duration);

		return true;
	}

	public void Start ()
	{
		startTime = Time.realtimeSinceStartup;
		elapsed = 0f;
		valueStart = obj.pitch;
		delta = valueEnd - valueStart;
	}

	public void Stop ()
	{
	}

	public bool IsEqual (object obj)
	{
		return false;
	}

	public int GetId ()
	{
		return Id;
	}
}
