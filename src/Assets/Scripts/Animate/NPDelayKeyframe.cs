/*
 * Waits a fixed number of real-time seconds, unaffected by Time.timeScale; Update returns true
 * until Delay has passed since Start.
 */
using UnityEngine;

public class NPDelayKeyframe : IAnimateKeyFrame
{
	public int Id;
	public float Delay;
	private float elapsed;
	protected float startTime;

	public NPDelayKeyframe (int id, float delay)
	{
		Id = id;
		Delay = delay;
	}

	public bool Update ()
	{
		elapsed = Time.realtimeSinceStartup - startTime;
		if (elapsed < Delay)
			return true;
		return false; // done...
	}

	public void Start ()
	{
		startTime = Time.realtimeSinceStartup;
		elapsed = 0f;
	}

	public void Stop ()
	{
	}

	public int GetId ()
	{
		return Id;
	}
}
