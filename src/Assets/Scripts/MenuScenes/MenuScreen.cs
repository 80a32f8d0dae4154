/*
 * Base class for the menu screens of the menu scene. Initialize places the side planes at the
 * screen edges and hides the screen. OnEnter reapplies the language, fades in and resets the
 * button click animations. ChangeScreenAfter blocks input, then after waitTime either switches
 * screens or, for the screens that leave the menu, fades out with audio and sets the scene's
 * current screen. Subclasses override GoBack, which Update calls while Escape is held.
 */
using UnityEngine;
using System.Collections;


public class MenuScreen : MonoBehaviour
{
	public ViolettMenuScene menuScene;
	public Button[] button;
	public GameObject[] leftPlanes;
	public GameObject[] rightPlanes; 

	/// <summary>
	/// Stored by ChangeScreenAfter and read by the Wait coroutine once the delay ends.
	/// </summary>
	ViolettMenuScene.MenuScreens nextScreen;

	float screenWidth;
	/// <summary>
	/// Delay in seconds before a requested screen change is applied.
	/// </summary>
	protected float waitTime = 0.2f;
	
	// Use this for initialization
	public virtual void Initialize()
	{
		SetPosition();
		gameObject.SetActive( false );
	}
	
	public virtual void OnEnter()
	{
		Localization.Instance.ChangeLanguage( ViolettPlayerPrefs.LanguageID );	
		
		// Subscribed for one fade only; the handler removes itself when the fade finishes.
		menuScene.fade.FadeFinished += fade_FadeFinished;
		menuScene.Fade(FadeType.FadeIn, 2.0f);
		gameObject.SetActive(true);
		
		//Re-Pinto los sprites
		for(int i = 0 ; i < button.Length; i++){
			if(button[i].animation_click != null)
			{
				// Sampling the click clip at time 0 with full weight and then disabling it puts
				// each button back in its first frame, whatever state it was left in.
				button[i].animation_click[button[i].animation_click.clip.name].enabled = true;
				button[i].animation_click[button[i].animation_click.clip.name].time = 0.0f;
				button[i].animation_click[button[i].animation_click.clip.name].weight = 1.0f;
			
				// NOW MANUALLY SAMPLE THE CLIP AT TIME = 0.0
				button[i].animation_click.Sample();
				
				// AND DISABLE THE PLAYING OF THE ANIMATION AT THIS TIME
				button[i].animation_click[button[i].animation_click.clip.name].enabled = false;
			}
		}
	}

	void fade_FadeFinished (FadeType fadeType)
	{
		menuScene.fade.FadeFinished -= fade_FadeFinished;
		// Clears the flag that ChangeScreen sets for outgoing fades, so the next fade-in leaves
		// the volume alone.
		menuScene.fade.setVolumeWithFade = false;
	}
	
	public virtual void OnExit()
	{
		gameObject.SetActive( false );
	}
		
	public void ChangeScreenAfter( ViolettMenuScene.MenuScreens screen )
	{		
		// Input stays disabled until the new screen or the scene turns it back on.
		menuScene.DisableInput();
		
		this.nextScreen = screen;
		StopCoroutine("Wait");
		StartCoroutine( "Wait" );
	}
	
	protected void ChangeScreen( ViolettMenuScene.MenuScreens screen )
	{
		// Game log, loading and exiting leave the menu, so they fade picture and volume out over 1
		// s instead of switching screens directly.
		if(screen == ViolettMenuScene.MenuScreens.Bestie )
		{
			menuScene.fade.setVolumeWithFade = true;
			menuScene.Fade(FadeType.FadeOut, 1.0f);
			
			menuScene.CurrentScreen = ViolettMenuScene.MenuScreens.Bestie;
		}
		else if (screen == ViolettMenuScene.MenuScreens.Loading )
		{
			menuScene.fade.setVolumeWithFade = true;
			menuScene.Fade(FadeType.FadeOut, 1.0f);
			
			menuScene.CurrentScreen = ViolettMenuScene.MenuScreens.Loading;
		}
		else if (screen == ViolettMenuScene.MenuScreens.Exiting )
		{
			menuScene.fade.setVolumeWithFade = true;
			menuScene.Fade(FadeType.FadeOut, 1.0f);
			
			menuScene.CurrentScreen = ViolettMenuScene.MenuScreens.Exiting;
		}
		else
		{
			menuScene.SwitchScreen( screen );
		}
		
	}
	
	IEnumerator Wait()
	{
		yield return new WaitForSeconds( waitTime );
		ChangeScreen( nextScreen );
	}
	
	void SetPosition()
	{
		// Visible width of the orthographic camera; with size 5 and aspect 16/9 it is about 17.78,
		// so the planes sit at x = ±8.89.
		screenWidth = menuScene.Camera.orthographicSize * 2.0f * menuScene.Camera.aspect;
		for(int i = 0; i < leftPlanes.Length; i++)
		{
			leftPlanes[i].transform.localPosition = new Vector3( -screenWidth * 0.5f, 
																 leftPlanes[i].transform.localPosition.y,
																 leftPlanes[i].transform.localPosition.z );
		}
		for(int i = 0; i < rightPlanes.Length; i++)
		{
			rightPlanes[i].transform.localPosition = new Vector3( screenWidth * 0.5f, 
																 rightPlanes[i].transform.localPosition.y,
																 rightPlanes[i].transform.localPosition.z );
		}
	}
	
	protected virtual void Update () 
	{
		// GetKey stays true on every frame the key is held, so GoBack can be called many times;
		// overrides must cope with repeats.
		if(Input.GetKey(KeyCode.Escape))
		{
			GoBack();
		}
	}
	
	public virtual void GoBack()
	{
		
	}
}
