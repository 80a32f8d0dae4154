/*
 * Simulates a damped bounce: time stays in 0 to 1 and picks the frame of the Przewracanie
 * animation.
 */
using UnityEngine;

public class test : MonoBehaviour 
{

	public float time;
	public float force;
	bool right;
	public bool now;
	public float velocity=0.0005f;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Setting now adds a one-off push of 0.015.
		if(now)
		{
			force += 0.015f	;
			
			now = false;
		}
		
			// Above 0.1 force is pulled down, below it pulled up; each side change multiplies by
			// 0.8. From 0.015 and time 0.5: 0.0145 * 0.8 = 0.0116.
			if(time >0.1f)
			{
				force -= velocity;
				
				if(!right)
				{
					force *= 0.8f;
					right = true;
				}
				
			}
			if(time <0.1f)
			{
				force += velocity;
				if(right)
				{
					force *= 0.8f;
					right = false;
				}
			}
			// At either bound time is clamped and force reversed and halved.
			if(time <0)
			{
				time = 0;
				force = -force/2;
			}
			if(time >1)
			{
				time = 1;
				force = -force/2;
			}
			
		
		time +=force;
		
	
		animation["Przewracanie"].time = animation["Przewracanie"].length *time;
		// Speed 0 freezes playback, so only time picks the pose.
		animation["Przewracanie"].speed = 0;
		animation.Play("Przewracanie");
	}
}
