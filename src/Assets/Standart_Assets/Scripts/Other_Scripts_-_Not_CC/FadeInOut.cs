/*
 * Fade overlay component: StartFade sets the overlay's starting color, then plays a fade
 * animation, through AnimationPlayer when time is paused or through the legacy animation
 * otherwise. While it is enabled, Update ties the master volume to the overlay's transparency.
 * OnFinished hides the overlay after a fade in, sets the final volume, raises FadeFinished and
 * disables the component.
 */
using UnityEngine;

public class Fade : MonoBehaviour
{
	public event FadeFinishedEventHandler FadeFinished;
	
	public bool setVolumeWithFade = true;
	
	private AnimationPlayer animPlayer;
	private AnimationState animationState;
	
	/// <summary>
	/// Index 0 is the fade in and 1 the fade out, an order shared with preFadeColor and OnFinished:
	/// a fade in starts opaque black, a fade out fully clear.
	/// </summary>
	private static string[] animationNames = {"fadeIn", "fadeOut"};
	public static readonly Color[] preFadeColor = new Color[2]
	{
	new Color(0,0,0,1),
	new Color(0,0,0,0)
	};
	
	private float masterVolume;
	
	private void Start()
	{
		animPlayer = GetComponent<AnimationPlayer>();

		HideFade();
	}
	
	private bool isGamePaused
	{
		get { return Time.timeScale <= 0f; }	
	}
	
	public void FadeIn(float fadeSpeed)
	{
		StartFade(FadeType.FadeIn, fadeSpeed);
	}
	
	public void FadeOut(float fadeSpeed)
	{
		StartFade(FadeType.FadeOut, fadeSpeed);
	}

	public void StartFade(FadeType fadeType, float fadeSpeed)
	{
		if (DebuggerLog.AdventureScene)
			Debug.Log("Fade " + fadeType);
		
		enabled = true;
		
		PrepareToFade((int)fadeType);

		if (animationState != null)
		{
			if (isGamePaused)
			{
				if (animPlayer != null)
				{
					// Completion comes back by name through OnFinishedStr, which then unsubscribes
					// itself.
					animPlayer.Play(animationState.name, 0, fadeSpeed);
					animPlayer.onAnimationEnded += OnFinishedStr;
				}
			}
			else
			{
				animationState.speed = fadeSpeed;
				animation.Rewind(animationNames[(int)fadeType]);
				animation.Play(animationNames[(int)fadeType]);
			}
		}
		else
		{
			if (DebuggerLog.AdventureScene)
				Debug.Log("NO STATE");
		}
	}
	
	private void PrepareToFade(int fadeType)
	{
		renderer.material.color = preFadeColor[fadeType];
		renderer.enabled = true;
		
		masterVolume = .95f;

		animationState = null;
		animationState = animation[animationNames[fadeType]];
	}
	
	public void HideFade()
	{
		renderer.enabled = false;
	}
	
	public void OnFinished(int fadeType)
	{
		if (DebuggerLog.AdventureScene)
			Debug.Log("Fade finished " + fadeType);
		
		if (fadeType == 0)
		{
			//Fade In
			HideFade ();
			
			if(setVolumeWithFade)
			{
				AdjustVolume(1);
			}
		}
		else
		{
			//Fade Out
			if(setVolumeWithFade)
			{
				AdjustVolume(0);
			}
		}
		
		if (FadeFinished != null) FadeFinished((FadeType)fadeType);

		// Stops Update from changing the volume until the next StartFade.
		enabled = false;
		
		animationState = null;
	}
	
	public void OnFinishedStr(string fadeType)
	{
		// Any name other than fadeIn is handled as a fade out.
		if(fadeType == animationNames[0])
			OnFinished(0);				
		else
			OnFinished(1);
		
		animPlayer.onAnimationEnded -= OnFinishedStr;
	}
	
	private void Update()
	{
		if(setVolumeWithFade)
		{
			// The volume is (1 - alpha) * masterVolume, so alpha 0.4 gives 0.6 * 0.95 = 0.57.
			AdjustVolume(1 - renderer.material.color.a);	
		}
	}
	
	private void AdjustVolume(float t)
	{
		float targetVolume = t * masterVolume;
		SoundSystem.Instance.MasterVolume = targetVolume;
	}
}
