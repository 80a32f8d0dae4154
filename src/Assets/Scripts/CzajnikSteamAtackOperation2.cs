/*
 * Waypoint operation that knocks the hero off the stairs unless 30151 is 0 and 30150 is 1.
 */
using UnityEngine;

public class CzajnikSteamAtackOperation2 : WayPointOperations 
{
	public CzajnikSchody schody;
	
	public override void ExecuteOperations ()
	{
		base.ExecuteOperations ();
		if(AdventureManager.Instance.GetVariable(30151) !=0 || AdventureManager.Instance.GetVariable(30150) !=1)
		{
			schody.SteamFallDownOn();
		}
	}
}
