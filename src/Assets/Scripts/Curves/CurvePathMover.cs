using UnityEngine;
using System.Collections.Generic;

// Moves its object along the waypoints of its current path (smooth through the inner
// waypoints), taking the next path from the queue when the current one ends.
public class CurvePathMover : MonoBehaviour
{
	public delegate void ReachedEventHandler();

	// raised at each reached waypoint; after the last one curvePath is null
	public event ReachedEventHandler Reached;

	/// <summary>
	/// This is a queue. When no path is active, MakeMove takes the front entry as curvePath and
	/// removes it from the list.
	/// </summary>
	public List<CurvePaths> curvePaths = new List<CurvePaths>();
	public CurvePathLooker looker;

	public float speedMult = 0.01f;

	// moves only when MakeMove is called
	public bool manualUpdate;

	/// <summary>
	/// index is the waypoint that starts the current segment, and procent is the 0..1 progress
	/// along that segment.
	/// </summary>
	[HideInInspector]
	public int index;
	[HideInInspector]
	public float procent;

	CurvePaths path;

	public CurvePaths curvePath
	{
		get { return path; }
		set
		{
			// Assigning a path restarts it from its first waypoint.
			path = value;
			index = 0;
			procent = 0f;
		}
	}

	public WayPoint GetCurentWaypoint
	{
		get
		{
			if (path == null || index >= path.waypoints.Count)
				return null;
			return path.waypoints[index];
		}
	}

	void Awake()
	{
		if (looker == null)
			looker = GetComponent<CurvePathLooker>();
	}

	void Update()
	{
		if (!manualUpdate)
			MakeMove();
	}

	public void MakeMove()
	{
		if (path == null)
		{
			if (curvePaths.Count == 0)
				return;
			curvePath = curvePaths[0];
			curvePaths.RemoveAt(0);
		}

		List<WayPoint> points = path.waypoints;
		// Paths with fewer than two waypoints finish at once. One waypoint snaps the object to it.
		// Zero waypoints raise Reached with index -1 and run no operations.
		if (points.Count < 2)
		{
			if (points.Count == 1)
				transform.position = points[0].transform.position;
			WaypointReached(points.Count - 1);
			return;
		}

		WayPoint from = points[index];
		float length = path.GetSegmentLength(index);
		float step = from.speed * speedMult;
		// The step is a distance per call and is not scaled by Time.deltaTime. With speed 1 and
		// speedMult 0.01 on a 2-unit segment, procent grows by 0.005 per call, so the segment
		// takes 200 calls. A zero-length segment finishes in one call.
		procent = (length > 0.0001f) ? procent + step / length : 1f;
		if (procent > 1f)
			procent = 1f;

		transform.position = path.GetPosition(index, procent);
		if (looker != null && looker.enabled)
			transform.rotation = looker.GetRotation(path, index, procent, transform.rotation);

		if (procent >= 1f)
			WaypointReached(index + 1);
	}

	void WaypointReached(int waypoint)
	{
		// The reached path is kept because path may be cleared next, and the operations still need
		// it.
		CurvePaths reachedPath = path;
		index = Mathf.Max(waypoint, 0);
		procent = 0f;
		// Reaching the last waypoint ends the path. The next MakeMove then takes the next queued
		// path.
		if (waypoint >= reachedPath.waypoints.Count - 1)
			path = null;

		if (waypoint >= 0)
		{
			WayPoint wp = reachedPath.waypoints[waypoint];
			if (wp.operations != null)
				wp.operations.ExecuteOperations(this);
		}

		if (Reached != null)
			Reached();
	}
}
