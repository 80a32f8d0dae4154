/*
 * Scales a Transform along local Y from its size at Start to a fixed end, using frame time scaled
 * by Time.timeScale and an ease function chosen by the Ease index.
 */
using UnityEngine;

public class ScaleToLocalY : IAnimateKeyFrame
{
	public int Id;
	
	protected EaseFloat easeFloatDelegate;
protected Transform obj;
protected float valueStart;
protected float valueEnd;
protected float duration;
protected float elapsed;
protected float delta;

public ScaleToLocalY (int id, Transform obj, float end, float duration, Ease easeFunction)
{
	Id = id;
	this.obj = obj;
	this.duration = duration;
	this.valueEnd = end;
	this.easeFloatDelegate = Animate.FloatDelegates [(int)easeFunction];
}

public bool Update ()
{
	elapsed += Time.deltaTime;
	if(elapsed > duration)
	{
			Vector3 tempScale = obj.localScale;
			tempScale.y = valueEnd;
			obj.localScale = tempScale;
			return false; // done...
	}

	// Only the Y component is changed; X and Z are copied from the current local scale.
	Vector3 scale = obj.localScale;
	scale.y = easeFloatDelegate(elapsed, valueStart, delta, duration);
	obj.localScale = scale;

	return true;
}

public void Start ()
{
		elapsed = 0f;
		valueStart = obj.localScale.y;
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
