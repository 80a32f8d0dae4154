/*
 * Evaluates a Catmull-Rom spline through the waypoint positions: GetPosition gives the point on
 * segment i (waypoint i to i+1) at t from 0 to 1, GetDirection its derivative, and
 * GetSegmentLength an approximate length that CurvePathMover uses to turn speed into a t step.
 */
using UnityEngine;
using System.Collections.Generic;

// A path through waypoints: straight between two of them, a Catmull-Rom curve through more.
public class CurvePaths : MonoBehaviour
{
	public List<WayPoint> waypoints = new List<WayPoint>();
	// rotation at each waypoint (parallel to waypoints), used by CurvePathLooker when set
	public Transform[] orientation = new Transform[0];

	Vector3 Point(int i)
	{
		// Clamping repeats each end waypoint as its own outer neighbour, so segment 0 uses
		// waypoint 0 for both p0 and p1.
		i = Mathf.Clamp(i, 0, waypoints.Count - 1);
		return waypoints[i].transform.position;
	}

	public Vector3 GetPosition(int segment, float t)
	{
		Vector3 p0 = Point(segment - 1), p1 = Point(segment), p2 = Point(segment + 1), p3 = Point(segment + 2);
		float t2 = t * t, t3 = t2 * t;
		return 0.5f * ((2f * p1) + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
	}

	public Vector3 GetDirection(int segment, float t)
	{
		Vector3 p0 = Point(segment - 1), p1 = Point(segment), p2 = Point(segment + 1), p3 = Point(segment + 2);
		float t2 = t * t;
		Vector3 d = 0.5f * ((p2 - p0) + 2f * (2f * p0 - 5f * p1 + 4f * p2 - p3) * t + 3f * (3f * p1 - p0 - 3f * p2 + p3) * t2);
		// Where the tangent vanishes, the chord from p1 to p2 is used instead.
		if (d.sqrMagnitude < 0.000001f)
			d = p2 - p1;
		return d;
	}

	public float GetSegmentLength(int segment)
	{
		// Sums 8 chords, so a curved segment comes out slightly shorter than its arc.
		const int samples = 8;
		float length = 0f;
		Vector3 last = GetPosition(segment, 0f);
		for (int i = 1; i <= samples; i++)
		{
			Vector3 p = GetPosition(segment, (float)i / samples);
			length += (p - last).magnitude;
			last = p;
		}
		return length;
	}
}
