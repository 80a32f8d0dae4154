/*
 * One-shot SimpleTimer base for the interpolators; its Update returns false until a subclass
 * overrides it.
 */
using UnityEngine;

public class SimpleInterpolator : SimpleTimer
{
	public SimpleInterpolator(float fTime) : base(fTime, TimerType.ONCE)
	{
	}

	public virtual bool Update()
	{
		return false;
	}
}
