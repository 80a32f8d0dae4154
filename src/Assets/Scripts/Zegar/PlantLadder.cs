/*
 * Moves Violett from DownPoint to UpPoint over 3 seconds through a VectorInterpolator while
 * updateEnabled is set. The endpoints are copied in Start, so moving those transforms later has no
 * effect.
 */
using UnityEngine;

public class PlantLadder : AttachedToObject
{
	public Transform DownPoint;

	public Transform UpPoint;

	private VectorInterpolator PositionInterpolator = new VectorInterpolator();

	public void Start()
	{
		PositionInterpolator.SetPeriod(3f);
		PositionInterpolator.StartValue = DownPoint.position;
		PositionInterpolator.EndValue = UpPoint.position;
	}

	public void Update()
	{
		if (updateEnabled)
		{
			PositionInterpolator.Update();
			Violett.transform.position = PositionInterpolator.Value;
		}
	}

	public override void StartInSequence()
	{
		base.StartInSequence();
	}

	public override void StartOutSequence()
	{
		base.StartOutSequence();
	}
}
