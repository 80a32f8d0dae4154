/*
 * Turns an eye toward the nearest of several target transforms. LateUpdate picks the target,
 * Update recomputes the aim only when that target has moved beyond refreshDistance, and the
 * Add/Remove methods change the candidates by scene item id.
 */
using UnityEngine;
using System.Collections.Generic;

public class CzajnikOko : AdventureItem 
{
	public List<Transform> targets;
	private Transform target;
	public Vector3 up;
	public float focus;
	public float refreshDistance = 0.1f;
	private Vector3 targetL;
	private Quaternion targetRotation;
	
	public override void  OnInitialize ()
	{
		base.OnInitialize ();
		// Requires targets to be non-empty at initialisation.
		target = targets[0];
	}
	
	public override void Update ()
	{
		base.Update ();
		
		// Caching the last target position skips recomputing the look rotation for small moves.
		if(Vector3.Distance(targetL,target.position)> refreshDistance)
		{
			// focus shifts the aim point along z; the rotation is then eased in at ten times
			// deltaTime per frame.
			targetRotation = Quaternion.LookRotation(new Vector3(target.position.x,target.position.y,target.position.z+focus)-transform.position,up);
			targetL = target.position;
		}
		
		transform.rotation = Quaternion.Slerp(transform.rotation,targetRotation,Time.deltaTime*10);
	}
	
	void LateUpdate()
	{
		// Runs after Update, so the target chosen here is used on the following frame.
		float minDist = 1000;
		
		foreach(Transform d in targets)
		{
			if(Vector3.Distance(transform.position,d.position) <minDist)
			{
				minDist = Vector2.Distance(new Vector2(transform.position.x,transform.position.y),new Vector2(d.position.x,d.position.y));
				target = d;
			}
		
		}
	}
	
	
	
	public void AddTargetViolett(string dumy,int i)
	{
		
		// The Contains check keeps the list free of duplicates, so one Remove clears the item.
		AdventureItem d = AdventureScene.Instance.GetAdventureItem<AdventureItem>(0);
		
		if(!targets.Contains(d.transform))
			targets.Add(d.transform);
	}
	
	public void RemoveTargetViolett(string dumy,int i)
	{
		AdventureItem d = AdventureScene.Instance.GetAdventureItem<AdventureItem>(0);
		targets.Remove(d.transform);
	}
	
	
	public void AddTargetMucha(string dumy,int i)
	{
		AdventureItem d = AdventureScene.Instance.GetAdventureItem<AdventureItem>(403);
		
		if(!targets.Contains(d.transform))
			targets.Add(d.transform);
	}
	public void RemoveTargetMucha(string dumy,int i)
	{
		AdventureItem d = AdventureScene.Instance.GetAdventureItem<AdventureItem>(403);
		targets.Remove(d.transform);
	}
	
	public void AddTargetSemafor(string dumy,int i)
	{
		AdventureItem d = AdventureScene.Instance.GetAdventureItem<AdventureItem>(1416);
		
		if(!targets.Contains(d.transform))
			targets.Add(d.transform);
	}
	
	public void RemoveTargetSemafor(string dumy,int i)
	{
		AdventureItem d = AdventureScene.Instance.GetAdventureItem<AdventureItem>(1416);
		targets.Remove(d.transform);
	}
	
	
	
}
