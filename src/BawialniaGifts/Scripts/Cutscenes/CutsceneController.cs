/*
 * Plays a list of takes in order and loops back to the first after the last. Each take has a root
 * object, a legacy Animation clip, a camera and materials. NextTake makes a hard cut. Update
 * starts the next take once the current clip enters its last blendMargin seconds, fades the
 * outgoing materials' alpha, and swaps state when the old clip stops. globalTime adds up the
 * finished takes minus their overlap, so the music position and the timer follow the whole
 * sequence. totalTime counts raw frame time alongside it.
 */
using UnityEngine;

public class CutsceneController : MonoBehaviour
{
	/// <summary>
	/// Array order is playback order; each take needs root, animtionObject, animationName, cam and
	/// materials filled in.
	/// </summary>
	public Take[] takes;
	public int startTake;
	[System.NonSerialized]
	public AnimationState state;
	[System.NonSerialized]
	public float globalTime;
	
	private AudioSource musicAudio;
	public TapToSkip tapToSkip;
	
	[System.NonSerialized]
	public int currentTake = -1;
	private int nextTake;
	public float blendMargin = 0.2f;
	/// <summary>
	/// 0 until the current clip enters the blend window, then 1, so the next take is started only
	/// once per transition.
	/// </summary>
	private int blendState;
	private float lastStateLen;
	
	private Color clr_white = new Color(1, 1, 1, 1);
	private Color color = new Color(1, 1, 1, 1);
	private Color nextColor = new Color(1, 1, 1, 1);
	private AnimationState nextState;
	
	private float totalTime;
	
	void Start()
	{
		musicAudio = GetComponent<AudioSource>();
		if (musicAudio != null)
			musicAudio.Play();
		
		rcTimer = new Rect(Screen.width - 80, 10, 80, 30);
		
		globalTime = 0;
		
		DeactivateAll();
		currentTake = startTake - 1;
		NextTake();
		// Subtracts this frame's delta because Update adds Time.deltaTime straight away.
		totalTime = state.time - Time.deltaTime;
	}
	
	void DeactivateAll()
	{
		for (int i = 0; i < takes.Length; i++)
		{
			takes[i].animtionObject.playAutomatically = false;
			takes[i].root.SetActive(false);
		}
	}
	
	void Activate(int take)
	{
		Debug.Log("Activate " + take);
		takes[take].root.SetActive(true);
		
		for (int i = 0; i < takes[take].materials.Length; i++)
			takes[take].materials[i].color = clr_white;
	}
	
	void Deactivate(int take)
	{
		Debug.Log("Deactivate " + take);
		takes[take].root.SetActive(false);
	}
	
	public void NextTake()
	{
		if (currentTake >= 0 && state != null)
		{
			// The overlap is subtracted: with a 5 s take and blendMargin 0.2, the next take starts
			// at globalTime 4.8.
			globalTime += state.length - blendMargin;
			
			Deactivate(currentTake);
			
			if (musicAudio != null)
				musicAudio.time = globalTime;
		}
		
		currentTake++;
		// Stepping past the last take restarts the music and resets globalTime to 0.
		if (currentTake == takes.Length)
		{
			if (musicAudio != null)
			{
				musicAudio.Stop();
				musicAudio.Play();
			}
			
			globalTime = 0;
			currentTake = 0;
		}
			
		Activate(currentTake);
		
		state = takes[currentTake].animtionObject[takes[currentTake].animationName];
			
		takes[currentTake].animtionObject.Play(takes[currentTake].animationName);
	}
	
	void Update()
	{
		totalTime += Time.deltaTime;
		if (state != null)
		{
			if (state.enabled)
			{
				if (state.time > state.length - blendMargin)
				{
					if (blendState == 0)
					{
						blendState = 1;
						nextTake = (currentTake + 1) % takes.Length;
						Activate(nextTake);
						
						lastStateLen = state.length;
						nextState = takes[nextTake].animtionObject[takes[nextTake].animationName];
						takes[nextTake].animtionObject.Play(takes[nextTake].animationName);
						// Starts the new clip at how far totalTime has run past the point where
						// the outgoing clip reaches state.time, keeping the incoming take in step
						// with elapsed time.
						float add = totalTime - (globalTime + state.time);
						Debug.Log(add);
						nextState.time = add;
						// The outgoing camera gets the higher depth so it draws over the incoming
						// one while its materials fade.
						takes[currentTake].cam.depth = 1;
						takes[nextTake].cam.depth = -1;
					}
					
					// Alpha falls linearly from 1 to 0 across the window; for example length 5,
					// margin 0.2 and time 4.9 give 0.5.
					color.a = (state.length - state.time) / blendMargin; 
					nextColor.a = 1 - color.a;
					
					for (int i = 0; i < takes[currentTake].materials.Length; i++)
					{
						takes[currentTake].materials[i].color = color;
					}
				}
				else
				{
					blendState = 0;
				}
			}
			else
			{
				// Runs once the state is no longer enabled, as after its clip ends, and hands over
				// to the take started during the blend.
				if (nextTake == 0)
				{
					if (musicAudio != null)
					{
						musicAudio.Stop();
						musicAudio.Play();
					}
					globalTime = 0;
				}
				else
				{
					globalTime += lastStateLen - blendMargin;
				}
				blendState = 0;
					
				Deactivate(currentTake);
				currentTake = nextTake;
				state = nextState;
				
				for (int i = 0; i < takes[currentTake].materials.Length; i++)
				{
					takes[currentTake].materials[i].color = clr_white;
				}
			}
		}
		
		 
		if (Input.GetKeyDown(KeyCode.Tab))
		{
			if (state != null && state.enabled)
				takes[currentTake].animtionObject.Stop();
			NextTake();
			// After a manual skip, totalTime is realigned to the new globalTime.
			totalTime = globalTime;
		}
		
		if (Input.GetKeyDown(KeyCode.S))
		{
			Time.timeScale = 0.1f;
		}
		else if (Input.GetKeyDown(KeyCode.S))
		{
			Time.timeScale = 1;
		}
		
		// Each press or release of Space switches between speed 10 and normal speed.
		if (Input.GetKeyUp(KeyCode.Space) || Input.GetKeyDown(KeyCode.Space))
		{
			if (Time.timeScale > 9)
				Time.timeScale = 1;
			else
				Time.timeScale = 10f;
		}
	}
	
	[System.NonSerialized]
	public float currentTime;
	private Rect rcTimer;
	private string timeStr = string.Empty;
	
	void OnGUI()
	{
		rcTimer.Set(Screen.width - 120, 10, 120, 50);
		if (state != null && state.enabled)
		{
			// While no state is playing, currentTime keeps its last value.
			currentTime = globalTime + state.time;

		}
		timeStr = "Time: " + currentTime.ToString("0.0000") 
					   + "\nTotal: " + totalTime.ToString("0.0000");
		GUI.color = Color.blue;
		GUI.Label(rcTimer, timeStr);
		// A second copy of the label is drawn 2 px lower right in gray, over the blue one.
		rcTimer.x += 2;
		rcTimer.y += 2;
		GUI.color = Color.gray;
		GUI.Label(rcTimer, timeStr);
	}
}
