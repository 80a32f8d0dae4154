/*
 * Ends a mover's run by destroying its game object when this way point executes.
 */
using UnityEngine;

public class WulkanResetFall : WayPointOperations 
{	
	public CurvePaths startPath;

	public override void ExecuteOperations( CurvePathMover mover )
	{
		base.ExecuteOperations( mover );
		GameObject.Destroy(mover.gameObject);
	}
}
