/*
 * An NPC that plays a clip when WalkAway is called, then after a fixed delay follows a curve path
 * with its speed easing in from zero. It hides itself when the path's fourth waypoint runs its
 * operation.
 */
using UnityEngine;

public class StalagnatZolw : AdventureNPC {
	
	public float speedLimit=0.02f;
	
	public float speedAcc=0.5f;
	
	private float speed;	
	private float lerpTime;
	public CurvePathMover curveMover;
	public CurvePaths path;
	private UnityEngine.AnimationState walk;
	private bool isMoving;
	
	public override void OnInitialize()
	{
		base.OnInitialize();
		walk=animation["Walk"];
	}
	
	public override void Update()
	{
		base.Update();
		// lerpTime rises at speedAcc per second, so with 0.5 the ease-in takes two seconds.
		// SmoothStep clamps, so the last pass leaves speed at speedLimit.
		if(isMoving && lerpTime<1.0f)
		{
			lerpTime+=Time.deltaTime*speedAcc;
			speed=Mathf.SmoothStep(0,speedLimit,lerpTime);
			walk.speed=Mathf.SmoothStep(0.05f,1.0f,lerpTime);
			curveMover.speedMult=speed;
		}
	}
	
	public void WalkAway(string s, int p)
	{
		animation.Play("Odbieranie");
		Invoke("StartWalk",10.56f);
	}
	
	public void StartWalk()
	{
		animation.CrossFade("Walk",1.4f);
		walk.speed=0.04f;
		// Moving the first waypoint here makes the path begin where the NPC stands.
		path.waypoints[0].transform.position=transform.position;
		path.waypoints[3].operations.ExecuteOperation+=WalkEnded;
		curveMover.curvePaths.Add(path);
		lerpTime=0;
		speed=0;
		isMoving=true;
		curveMover.speedMult=0;
	}
	
	public void WalkEnded()
	{
		path.waypoints[3].operations.ExecuteOperation-=WalkEnded;
		AdventureManager.Instance.SetVariable(30392,0);
		gameObject.SetActive(false);
	}
	
}
