/*
 * Waypoint operation that turns off the mover's looker and hides cien.
 */
using UnityEngine;

public class CzajnikStartOperation : WayPointOperations 
{
	public CurvePathMover mover;
	public GameObject cien;
	
	public override void ExecuteOperations ()
	{
		base.ExecuteOperations ();
		
		mover.looker.enabled = false;
		cien.SetActive(false);
	}
}
