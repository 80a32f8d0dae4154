/*
 * Fades a material's colour alpha to a target over real time, leaving RGB untouched; Start reads
 * the current alpha as the start value and stamps realtimeSinceStartup, and each Update writes the
 * eased alpha back through the color property.
 */
using UnityEngine;

public class NPFadeMaterialKeyFrame : IAnimateKeyFrame
{
	public int Id;
	
	protected EaseFloat easeFloatDelegate;
	protected Material fadeMat;
	protected float valueStart;
	protected float valueEnd;
	protected float duration;
	protected float elapsed;
	protected float delta;
	protected float startTime;

	public NPFadeMaterialKeyFrame (int id, Material fadeMat, float target, float duration, Ease easeFunction)
	{
		Id = id;
		this.fadeMat = fadeMat;
		this.duration = duration;
		this.easeFloatDelegate = Animate.FloatDelegates [(int)easeFunction];
		this.valueEnd = target;
	}

	public bool Update ()
	{
		elapsed = Time.realtimeSinceStartup - startTime;
		// With delta near zero the alpha is already at target, so it is set and the frame ends at
		// once, e.g. alpha 0.5 to target 0.5.
		if (elapsed > duration || Mathf.Approximately(delta, 0f))
		{
			Color matCol = fadeMat.color;
			matCol.a = valueEnd;
			fadeMat.color = matCol;
			return false; // done...
		}

		Color color = fadeMat.color;
		color.a = easeFloatDelegate(elapsed, valueStart, delta, duration);
		fadeMat.color = color;

		return true;
	}

	public void Start ()
	{
		startTime = Time.realtimeSinceStartup;
		elapsed = 0f;
		valueStart = fadeMat.color.a;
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
