/*
 * Runs a fly as a per-frame state machine. It starts stuck in glue (lep), struggles after PullLep
 * switches it to pulling, and once freed cycles between flying to a random entry of nodes, staying
 * there and walking to one of that node's Childs. Node Execute calls and the bottle methods
 * replace the nodes list and set state directly, so the current list decides where GetNewFly sends
 * the fly next. The fly Transform is the moving body, while this object's collider and audio
 * belong to the item; each frame the audio volume follows the pause and volume settings.
 */
using UnityEngine;
using System.Collections.Generic;

public class CzajnikMucha : AdventureItem 
{
	public Transform parent;
	public Transform fly;
	public ButtonBase button;
	public List<CzajnikFlyNode> nodes;
	public AudioClip audiofly;
	public AudioClip audioflyBootle;
	public AnimationClip clipFight;
	public AnimationClip clipWalk;
	public AnimationClip clipFly;
	public AnimationClip clipStay;
	public GameObject lep;
	public Vector3 up;
	public CzajnikOko eye;
	
	public CzajnikFlyNode fly_Bootle_Escape_Path;
	
	 
	/// <summary>
	/// Update's switch handles each value; state is public because node scripts and
	/// CzajnikZaparzacz set it directly.
	/// </summary>
	public enum MuchaState{pulling,glue,fly,walk,stay}
	public MuchaState state;
	
	/// <summary>
	/// Index into nodes of the current flight target; code that replaces nodes calls GetNewFly
	/// right after, so the index points into the new list.
	/// </summary>
	private int landIndex;
	/// <summary>
	/// Index into the current landing node's Childs, chosen in stay just before switching to walk.
	/// </summary>
	private int walkIndex =-1;
	
	/// <summary>
	/// Frame counter for the stay pause, compared with rnd after multiplying by the frame's
	/// deltaTime.
	/// </summary>
	private int onex;
	private float rnd;
	
	public Transform violett;
	public float runAwayDist;
	
	public CzajnikKropla kropla;
	
	/// <summary>
	/// Within this distance of the target, MoveTo turns three times faster so the fly does not
	/// circle the node.
	/// </summary>
	public float antiBlockDist=0.3f;
	
	
	public override void OnInitialize ()
	{
		base.OnInitialize ();
		button.OnClick+=Click;
		state = MuchaState.glue;
		
		fly.parent = parent;
		
	}
	
	
	public override void Update ()
	{
		base.Update ();
		
		if(AdventureScene.Instance.gameUI.pause.IsPaused)
			audio.volume = 0;
		else
			audio.volume = SoundSystem.Instance.MasterVolume *SoundSystem.Instance.SfxVolume;
		
		switch(state)
		{
			case MuchaState.pulling:{
				
				if(!animation.isPlaying)
				{
					if(!audio.isPlaying)
					PlayFlyAudio(audiofly);
					animation.Play(clipFight.name);
				}
				
				if(!lep.animation.isPlaying)
				{
					StopFlyAudio();
					state = MuchaState.glue;
				}
				
				break;
			}
			case MuchaState.glue:{
				if(!lep.animation.isPlaying)
				{
					lep.animation.Play("LepIdle2");
				}
				
				// Integer Random.Range gives a 1-in-100 chance per frame of a short struggle; the
				// 0.3 stop time cuts the buzz after 0.3 seconds.
				if(Random.Range(0,100)==0)
				{
					PlayFlyAudio(audiofly,0.3f);
					animation.Play(clipFight.name);
					lep.animation.Play("LepIdle1");
				}
				
				
				break;
			}
			case MuchaState.fly:{
				
				// 0.03 is the arrival radius; the node's Execute may itself replace nodes and
				// state.
				if(Vector3.Distance(fly.position,nodes[landIndex].transform.position)<0.03f)
				{
					nodes[landIndex].Execute(this);
					
					// Re-enables clicks, which GetNewFly turned off for the flight.
					collider.enabled = true;
					
					if(nodes[landIndex].Childs.Length>0)
					{
						// Integer overload, so the pause is a whole number from 1 to 4 seconds.
						rnd = Random.Range(1,5);
						state = MuchaState.stay;
						onex = 0;
					}
					else
					{
						GetNewFly();
					}
				}
				else
				{
					if(!audio.isPlaying)
					{
						if(AdventureManager.Instance.GetVariable(30150) ==1 && AdventureManager.Instance.GetVariable(30155) ==0)
						{
							PlayFlyAudio(audioflyBootle);
						}
						else
						{
							PlayFlyAudio(audiofly);
						}
					}
					animation.Play(clipFly.name);
					MoveTo(nodes[landIndex],1,10);
				}
				
				break;
			}
			case MuchaState.stay:{
				if(audio.isPlaying)
					StopFlyAudio();
						
				
				animation.Play(clipStay.name);
				
				// Takes off when the hero (violett) is within runAwayDist and not idle.
				if(Vector3.Distance(violett.position,transform.position)<runAwayDist &&
					AdventureScene.Instance.CurrentHero.NPCController.state != NPCController.State.Idle)
				{
					GetNewFly();
					state = MuchaState.fly;
				}
				else
				{
					// At a steady frame rate this approximates elapsed seconds: at 60 fps with rnd
					// 3 it trips after about 180 frames.
					if(onex*Time.deltaTime>rnd)
					{
						walkIndex = Random.Range(0,nodes[landIndex].Childs.Length);
						state = MuchaState.walk;
						onex = 0;
					}
					
					onex++;
				}
				break;
			}
			case MuchaState.walk:{
				
				if(Vector3.Distance(fly.position,nodes[landIndex].Childs[walkIndex].transform.position)<0.03f)
				{
					state = MuchaState.stay;
					nodes[landIndex].Childs[walkIndex].Execute(this);
				}
				else
				{
					animation.Play(clipWalk.name);
					MoveTo(nodes[landIndex].Childs[walkIndex],0.5f,25);
				}
				
				break;
			}
			
		}
		
	}
	
	/// <summary>
	/// The look rotation uses d.Up unless it is zero, otherwise the up field. The fly only moves
	/// along its own forward axis, so it reaches the node by turning toward it rather than by
	/// direct translation.
	/// </summary>
	private void MoveTo(CzajnikBasicNode d, float m_speed,float r_speed)
	{
		Quaternion newRotation;
		
		//determine look rotation
		if(d.Up ==Vector3.zero)
			newRotation = Quaternion.LookRotation(d.transform.position - fly.position,up);
		else
			newRotation = Quaternion.LookRotation(d.transform.position - fly.position,d.Up);
		
		//if fly should be in node - makes it more precise
		if(Vector3.Distance(d.transform.position,fly.position)<antiBlockDist)
			fly.rotation = Quaternion.Slerp(fly.transform.rotation, newRotation, Time.deltaTime *r_speed*3);
		else
			fly.rotation = Quaternion.Slerp(fly.transform.rotation, newRotation, Time.deltaTime *r_speed);
		
		//move to node
		fly.Translate(Vector3.forward * Time.deltaTime*m_speed);
		
	}
	
	
	
	
	public void Click(InputPhase inputPhase, ButtonBase button)
	{
		if(inputPhase==InputPhase.InputBegan)
		{	
			// Clicks during flight are ignored; otherwise the fly takes off 0.8 seconds later.
			if(state!= MuchaState.fly){
		
				Invoke("TouchFlyInvoke",0.8f);
			}
			
			
			button.OnFocusOff();
		}
		if (inputPhase == InputPhase.InputEnded) 
		{
			button.OnFocusOff();
		}
	}
	
	private void TouchFlyInvoke()
	{
		GetNewFly();
		state = MuchaState.fly;
	}
	/// <summary>
	/// With more than one node, kropla's additionalFlyPath wins with a 1-in-3 chance when present
	/// and not already the target. Otherwise indices are drawn until one lies at least 0.1 from
	/// this object's transform. With fewer nodes landIndex is 0. The collider stays off until
	/// arrival.
	/// </summary>
	public void GetNewFly()
	{
		collider.enabled = false;
		
		if(nodes.Count>1)
		{
			int prevIndex = landIndex;
			
			if(nodes.Contains(kropla.additionalFlyPath)&&prevIndex!= nodes.IndexOf(kropla.additionalFlyPath)&& Random.Range(0,3)==0 )
			{
				landIndex = nodes.IndexOf(kropla.additionalFlyPath);
				
			}
			else
			{
				do{landIndex = Random.Range(0,nodes.Count);
				}while(Vector3.Distance(nodes[landIndex].transform.position,transform.position)<0.1f);
			}
			
			
		}
		else
			landIndex=0;
		
	}
		
	
	public void PullLep(string a, int w)
	{
		// Only acts while glued; Update returns to glue once the lep animation stops.
		if(state ==MuchaState.glue)
		{
			lep.animation.CrossFade("Lep_Pull");
			state = MuchaState.pulling;
		}
	}
	
	/// <summary>
	/// w 1 hands the fly to the scene's CzajnikNodeWButelce and reparents it there; w 2 frees the
	/// fly body, makes the eye track it and sends it flying.
	/// </summary>
	public void PlaceMuchaInBottle(string abc, int w)
	{
		if(w==1)
		{
			CzajnikOko k = (CzajnikOko) GameObject.FindObjectOfType(typeof(CzajnikOko));
			k.RemoveTargetViolett(string.Empty,0);
			CzajnikNodeWButelce d = (CzajnikNodeWButelce) GameObject.FindObjectOfType(typeof(CzajnikNodeWButelce));
			
			d.Execute(this);
			
			transform.parent = d.additionalFlyPaths[0].transform.parent.parent;
			transform.position =d.additionalFlyPaths[0].transform.position;
		}
		
		if(w==2)
		{
			eye.targets.Add(fly.transform);
			fly.parent  = null;
			fly.localScale = Vector3.one;
			GetNewFly();
			state = MuchaState.fly;
		}
		
	}
	
	public void PlayFlyAudio(AudioClip clip,float stopTime=-1)
	{
		audio.clip = clip;
		// Starting at a random offset keeps repeated buzzes from sounding identical.
		audio.time = Random.Range(0,audio.clip.length);
		audio.Play();
		
		if(stopTime>0)
			Invoke("StopFlyAudio",stopTime);
	}
	public void StopFlyAudio()
	{
		audio.Stop();
	}
	
	
}
