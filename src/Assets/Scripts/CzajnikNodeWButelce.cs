/*
 * Landing node that swaps the fly's routes for this node's additionalFlyPaths, narrows its x scale
 * and sends it flying again.
 */
using UnityEngine;

public class CzajnikNodeWButelce : CzajnikWalkNode 
{
	public CzajnikFlyNode[] additionalFlyPaths;
	public CzajnikZaparzacz zaparzacz;
	
	public override void Execute (CzajnikMucha fly)
	{
		fly.nodes.Clear();
		
		fly.transform.localScale = new Vector3(0.8f,fly.transform.localScale.y,fly.transform.localScale.z);
		
		foreach(CzajnikFlyNode d in additionalFlyPaths)
		{
			fly.nodes.Add(d);
		}
		
		// Must follow the list rebuild so landIndex points into the new nodes.
		fly.GetNewFly();
		
		fly.state = CzajnikMucha.MuchaState.fly;
		
		AdventureManager.Instance.SetVariable(30155,0);
		
		Invoke("LetBlockerOff",0.5f);
	}
	
	private void LetBlockerOff()
	{
	}
	 
	
}
