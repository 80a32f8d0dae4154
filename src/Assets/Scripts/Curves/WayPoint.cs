using UnityEngine;

public class WayPoint : MonoBehaviour
{
	// speed on the segment that starts here (times CurvePathMover.speedMult)
	public float speed = 1f;
	// run when a mover reaches this waypoint
	public WayPointOperations operations;

	void Awake()
	{
		// Falls back to a WayPointOperations on the same object when none is assigned.
		if (operations == null)
			operations = GetComponent<WayPointOperations>();
	}
}
