/*
 * Waypoint operation that fires the stair steam twice, 0.4 seconds apart, unless 30151 is 0 and
 * 30150 is 1.
 */
using UnityEngine;

public class CzajnikSteamAtackOperation : WayPointOperations 
{
	public CzajnikSchody schody;
	
	public override void ExecuteOperations ()
	{
		base.ExecuteOperations ();
		
		if(AdventureManager.Instance.GetVariable(30151) !=0 || AdventureManager.Instance.GetVariable(30150) !=1)
		{
			schody.SteamStreamOn();
			// The second burst goes through this class's own method because Invoke targets this
			// component.
			Invoke("SteamStreamOn",0.4f);
			
		}
	}
	
	private void SteamStreamOn()
	{
		schody.SteamStreamOn();
	}
}
