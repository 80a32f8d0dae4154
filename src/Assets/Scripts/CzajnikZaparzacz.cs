/*
 * Item that holds or releases a bottle, depending on how far the bottle has turned (butelka.time).
 * Holding is seeded from variable 30151 and kept in step with it. Dropping while the fly is in the
 * bottle either ends the puzzle or frees the fly. Render queue changes and the korek and szyjka
 * objects follow the hold state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CzajnikZaparzacz : AdventureItem 
{

	public MaterialRenderQueue materialQueue;
	public CzajnikButla butelka;
	public CzajnikMucha fly;
	
	public CzajnikOko oko;
	
	public bool Holding;
	
	public AnimationClip clipChomp;
	public AnimationClip clipChompGrab;
	public AnimationClip clipChompDrop;
	
	public AnimationClip[] Idles;
	
	public MaterialRenderQueue matRenderQ;
	
	public bool dropBlock;

	public GameObject korek;
	public GameObject szyjka;	
	public float butelkaUnStuckForce = 0.009f;
	public override void OnInitialize ()
	{
		base.OnInitialize ();
		if(AdventureManager.Instance.GetVariable(30151)==1)
		{
			Holding = true;
		}
		else
		{
			Holding = false;
		}
	}
	
	public override void Update ()
	{
		base.Update ();
		
		// While not holding, picks a random idle clip each time the previous one ends.
		if(!Holding && !Graphics[0].animation.isPlaying)
			Graphics[0].animation.CrossFade(Idles[Random.Range(0,Idles.Length)].name,0.3f);
	}
	public void Grab(string s, int i)
	{
		if(!Holding)
		{	
			// Grabbing needs time at least 0.65; at 0.5 or below the cutscenes 6, 7 and then 8
			// play instead, and between the two thresholds a click does nothing.
			if(butelka.time>=0.65f)
			{
				
				CutsceneManager.Instance.PlayCutsceneChecked(5,true);
				
				Invoke("SoundGrab",0.4f);
			
				Graphics[0].animation.Play(clipChompGrab.name);
			
				// The 0.3-second delay lets the grab animation start before the render queue moves
				// forward.
				Invoke("SetRenderQFront",0.3f);
				Holding = true;
				AdventureManager.Instance.SetVariable(30151,1);
				oko.AddTargetViolett(string.Empty,0);
			}
			
			if(butelka.time<=0.5f)
			{
				CutsceneManager.Instance.PlayCutsceneChecked(6,true);
				CutsceneManager.Instance.QueueCutscene(7);
				
				Invoke("HelperCut",1f);
			}
		}
		else
			DropFunction();
	}
	void HelperCut()
	{
		CutsceneManager.Instance.QueueCutscene(8);
	}
	void SoundGrab()
	{
		AdventureScene.Instance.soundSystem.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx,"2/podw butel lyzka");
	}
	void DropFunction()
	{
		Graphics[0].animation.Play(clipChompDrop.name);
			
		Invoke("SetRenderQBack",0.6f);
		// The force gives the bottle a push so it leaves the held position.
		butelka.force = butelkaUnStuckForce;
		Holding = false;
		AdventureManager.Instance.SetVariable(30151,0);
		
		if(AdventureManager.Instance.GetVariable(30150) ==1)
		{
			
			
			// With 402 at 12 the achievement is granted; otherwise 30150 becomes 2 and the fly
			// leaves once DelayOfLeave sees 30155 clear.
			if(AdventureManager.Instance.GetVariable(402)==12)
			{	
				oko.RemoveTargetViolett(string.Empty,0);
				AdventureScene.Instance.SetAchievement(string.Empty,1);
			
			}
			else
			{	
				AdventureManager.Instance.SetVariable(30150,2);
				
				StopCoroutine("DelayOfLeave");
				StartCoroutine("DelayOfLeave");
			}
			
			
		}	
		else
			oko.AddTargetViolett(string.Empty,0);
	}
	
	IEnumerator DelayOfLeave()
	{
		// Waits frame by frame while 30155 is 1 before rerouting the fly.
		while(AdventureManager.Instance.GetVariable(30155)==1)
			yield return 0;
		
		fly.nodes.Clear();
		fly.nodes.Add(fly.fly_Bootle_Escape_Path);
		// Must follow the list change so landIndex points at the escape path.
		fly.GetNewFly();
		fly.state = CzajnikMucha.MuchaState.fly;
		    
		oko.AddTargetViolett(string.Empty,0);
	}
	
	void SetRenderQFront()
	{
		matRenderQ.ChangeRenderQueue(24);
		korek.SetActive(true);
		szyjka.SetActive(true);
		// The input hint is off while holding and back on after release.
		allowInputHint = false;
	}
	
	void SetRenderQBack()
	{
		matRenderQ.ChangeRenderQueue(18);
		korek.SetActive(false);
		szyjka.SetActive(false);
		allowInputHint = true;
	}
	
	public void SetHolding(string s, int i)
	{
		// 0 moves back, 1 moves forward, any other value does nothing.
		if(i ==0)
		{
			SetRenderQBack();
		}
		else
		if(i==1)
		{
			SetRenderQFront();
		}
	}
	
}
