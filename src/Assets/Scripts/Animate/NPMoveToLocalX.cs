/*
 * Real-time counterpart of the scaled local X move: elapsed is recomputed each Update as
 * realtimeSinceStartup minus the time stamped in Start, so the move runs at wall-clock speed even
 * when Time.timeScale is 0.
 */
using UnityEngine;

public class NPMoveToLocalX : IAnimateKeyFrame
{
	public int Id;
	
	protected EaseFloat easeFloatDelegate;
	protected Transform obj;
	protected float valueStart;
	protected float valueEnd;
	protected float duration;
	protected float elapsed;
	protected float delta;
	protected float startTime;

	public NPMoveToLocalX (int id, Transform obj, float end, float duration, Ease easeFunction)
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
		if (elapsed > duration)
		{
			Vector3 tempPos = obj.localPosition;
			tempPos.x = valueEnd;
			obj.localPosition = tempPos;
			return false; // done...
		}

		Vector3 pos = obj.localPosition;
		pos.x = easeFloatDelegate(elapsed, valueStart, delta, duration);
		obj.localPosition = pos;

		return true;
	}

	public void Start ()
	{
		startTime = Time.realtimeSinceStartup;
		elapsed = 0f;
		valueStart = obj.localPosition.x;
		// Delta is signed: x 2 to end 5 gives 3, x 5 to end 2 gives -3.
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
