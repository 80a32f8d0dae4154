using UnityEngine;

// Turns the object of a CurvePathMover along its path: between the path's orientation
// transforms when it has them, else toward the direction of movement.
public class CurvePathLooker : MonoBehaviour
{
	// keep the object upright, turning it only around Y
	public bool onlyY;
	// face against the direction of movement
	public bool reverse;

	/// <summary>
	/// Gives the facing at the start of the mover's path: the current path, else the first queued
	/// one. Without a path of at least two waypoints, the current rotation is kept.
	/// </summary>
	public Quaternion GetStartRotation(CurvePathMover mover)
	{
		CurvePaths path = mover.curvePath;
		if (path == null && mover.curvePaths.Count > 0)
			path = mover.curvePaths[0];
		if (path == null || path.waypoints.Count < 2)
			return mover.transform.rotation;
		return GetRotation(path, 0, 0f, mover.transform.rotation);
	}

	public Quaternion GetRotation(CurvePaths path, int segment, float t, Quaternion current)
	{
		Transform[] orientation = path.orientation;
		// The orientation transforms are used only when both ends of the segment have one.
		if (orientation != null && segment + 1 < orientation.Length && orientation[segment] != null && orientation[segment + 1] != null)
			return Quaternion.Slerp(orientation[segment].rotation, orientation[segment + 1].rotation, t);

		Vector3 direction = path.GetDirection(segment, t);
		if (reverse)
			direction = -direction;
		if (onlyY)
			direction.y = 0f;
		// A near-zero direction, such as straight up with onlyY, keeps the current rotation,
		// because LookRotation needs a non-zero vector.
		if (direction.sqrMagnitude < 0.000001f)
			return current;
		return Quaternion.LookRotation(direction.normalized);
	}
}
