/*
 * Waypoint operation that hides the cien object.
 */
using UnityEngine;

public class CzajnikShadowOffOperation : WayPointOperations 
{
	public GameObject cien;
	
	public override void ExecuteOperations ()
	{
		cien.SetActive(false);
	}
}
