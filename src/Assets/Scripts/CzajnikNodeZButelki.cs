/*
 * Landing node that releases the fly from its parent onto this node's paths, with
 * additionalFlyPathEat added only when variable 30152 is 1.
 */
using UnityEngine;

public class CzajnikNodeZButelki : CzajnikWalkNode 
{
	
	public CzajnikFlyNode[] additionalFlyPaths;
	public CzajnikFlyNode additionalFlyPathEat;
	 
	public override void Execute (CzajnikMucha fly)
	{
		fly.nodes.Clear();
	
		foreach(CzajnikFlyNode d in additionalFlyPaths)
		{
			fly.nodes.Add(d);
		}
		
		if(AdventureManager.Instance.GetVariable(30152) ==1) 
			fly.nodes.Add(additionalFlyPathEat);
		
		fly.GetNewFly();
		fly.state = CzajnikMucha.MuchaState.fly;
		fly.transform.parent = null;
		AdventureManager.Instance.SetVariable(30150,2);
	}
}
