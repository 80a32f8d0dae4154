/*
 * When the fly lands here, snaps it into a fixed pose and sets variable 30150 to 1.
 */
using UnityEngine;

public class CzajnikNodeDoButelki : CzajnikFlyNode 
{


	public override void Execute (CzajnikMucha fly)
	{
		fly.transform.position = transform.position;
		fly.transform.localEulerAngles = new Vector3(0,85,95);
		AdventureManager.Instance.SetVariable(30150,1);
	}
}
