/*
 * At the last way point, plays cutscene 19 and sets variable 30291 to 1 on the first run, plays
 * cutscene 25 on later runs, and then destroys the moving object.
 */
using UnityEngine;

public class WulkanBallFinishOperation : WayPointOperations 
{	
	public override void ExecuteOperations( CurvePathMover mover )
	{
		base.ExecuteOperations();

		if (AdventureManager.Instance.GetVariable(30291) == 0)
		{
			CutsceneManager.Instance.PlayCutsceneChecked(19, true);
			AdventureManager.Instance.SetVariable(30291, 1);
		}
		else
		{
			CutsceneManager.Instance.PlayCutsceneChecked(25, true);
		}

		// destroy after the last way point
		GameObject.Destroy (mover.gameObject);
	}
}
