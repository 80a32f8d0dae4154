/*
 * Landing node where the fly clears a splash before its next route is decided. It either moves
 * into the bottle path with new parenting and game variables, or drops this node's extra path and
 * flies on.
 */
using UnityEngine;
using System.Collections;

public class CzajnikNodeDrinking : CzajnikWalkNode 
{
	public CzajnikFlyNode additionalFlyPath;
	public CzajnikFlyNode additionalFlyPath_B;
	public Transform bootleParent;
	public Transform splash;
	public CzajnikZaparzacz zaparzacz;
	
	public float speed = 2;
	
	public override void Execute (CzajnikMucha fly)
	{
		// Stopping the named coroutine first means a repeated landing restarts the half-second
		// drink rather than running two at once.
		StopCoroutine("DrinkStep");
		StartCoroutine("DrinkStep",fly);
	}
	
	IEnumerator DrinkStep(CzajnikMucha fly)
	{
		float k = 0.5f;
		
		while(k>0)
		{
			// The lerp factor grows as the splash shrinks: with speed 2 it is 2*dt at scale 1 and
			// 2.5*dt at scale 0.5.
			splash.localScale = Vector3.Lerp(splash.localScale,Vector3.zero,(1+speed-splash.localScale.x)*Time.deltaTime);
			k-= Time.deltaTime;
			yield return 0;
		}
		
		// If the splash is still 0.1 or larger after half a second, nothing further happens until
		// the next Execute.
		if(splash.localScale.x<0.1f)
		{
			splash.renderer.enabled = false;
			FlyDecision(fly);
		}
		yield return 0;
	}
	
	private void FlyDecision(CzajnikMucha fly)
	{
	
	
		// Only this route sends the fly to additionalFlyPath_B under bootleParent and sets 30150
		// and 30155; the other route removes additionalFlyPath so it is not picked again.
		if(AdventureManager.Instance.GetVariable(402) ==4 && AdventureManager.Instance.GetVariable(30151) == 1)
		{
			fly.nodes.Clear();
			fly.nodes.Add(additionalFlyPath_B);
			fly.GetNewFly();
			fly.state = CzajnikMucha.MuchaState.fly;
			
			fly.transform.parent = bootleParent;
			fly.transform.localScale = new Vector3(0.01f,fly.transform.localScale.y,fly.transform.localScale.z);
			fly.transform.localEulerAngles = new Vector3(0,90,90);
			
			AdventureManager.Instance.SetVariable(30150,1);
			AdventureManager.Instance.SetVariable(30155,1);
			zaparzacz.dropBlock = true;
			
		}
		else
		{
			fly.enabled = false;
			fly.nodes.Remove(additionalFlyPath);
			fly.GetNewFly();
			fly.enabled = true;
			fly.state = CzajnikMucha.MuchaState.fly;
		}
		
		
		AdventureManager.Instance.SetVariable(30152,0);
			
	}
}
