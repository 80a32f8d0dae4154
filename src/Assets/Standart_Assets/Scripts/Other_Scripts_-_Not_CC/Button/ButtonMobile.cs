/*
 * Mobile button that eases its background every frame toward a scale and color chosen by
 * ButtonState: the Enabled states grow it toward scale, Disabled fades it, and the Normal states
 * shrink it toward 9 and set alpha from the enabled flag. Glow children under the background are
 * shown with an additive shader only in EnabledWithGlow. SetEnable sets colors, text alpha and
 * idle animation speed directly, and initializes first if Start has not run yet.
 */
using UnityEngine;

public class ButtonMobile : ButtonBase
{
	public float scale = 15;
	public float scaleSpeed = 10f;
	public Renderer background;
	public SpriteText text;
	public Animation animation_idle;
	public Animation animation_click;
	public GameObject[] hintUseBar;
	private Color backgroundColor = new Color();
	/// <summary>
	/// Starting background color with alpha forced to 1; the Disabled and Normal easing overwrite
	/// its alpha every frame.
	/// </summary>
	private Color normalColor;
	private Color focusColor;
	private Color textColor = new Color();
	private ButtonState buttonState = ButtonState.Normal;
	private Shader glowShader;

	private bool readyForClick = false;
	public ButtonState ButtonState
	{
		get
		{
			return buttonState;
		}
		
		set
		{
			buttonState = value;
		}
	}
	
	public bool ReadyForClick
	{
		get
		{
			return readyForClick;
		}
		
		set
		{
			readyForClick = value;
		}
	}
	
	private bool initialized = false;
	public override void Start ()
	{
		
		base.Start ();
		Initialize();
		glowShader = Shader.Find("Particles/Additive");
	}
	
	public override void Initialize()
	{
		SetStarterColors();
		
		if(animation_idle != null)
		{
			animation_idle.Play();
			// Starts the idle loop at a random point in the clip, and Sample applies that pose
			// immediately.
			animation_idle[animation_idle.clip.name].time = Random.value * animation_idle.clip.length;
			animation_idle[animation_idle.clip.name].speed = 1f;
			animation_idle.Sample();
		}
		initialized = true;
	}
	
	void Update ()
	{
		if (this.ButtonState == ButtonState.Enabled ||
			this.ButtonState == ButtonState.EnabledWithGlow){
			LerpToEnabled ();
		}

		if (this.ButtonState == ButtonState.Disabled){
			LerpToDisabled ();
		}
		if (this.ButtonState == ButtonState.Normal ||
			this.ButtonState == ButtonState.NormalWithoutScale){

			LerpToNormal();
		}
		
	}

	void Lerp (ButtonState bs){
		ButtonState = bs;
	}
	
	void LerpToEnabled ()
	{		
		if(ButtonState == ButtonState.EnabledWithGlow){
			foreach (Transform trans in background.transform) {
				// Every background child switches to the additive shader and is shown, and its own
				// children get white at 0.7 alpha.
				trans.renderer.material.shader = glowShader;
				trans.gameObject.SetActive (true);
				foreach (Transform transSec in trans.transform) {
					transSec.renderer.material.color = new Color (1,1,1,0.7f);
				}
			}
		}
		foreach (GameObject gms in hintUseBar) {
			// With t = scaleSpeed * deltaTime, a speed of 10 and a 0.016 s frame close 16% of the
			// remaining gap each frame, and Lerp clamps t at 1.
			gms.transform.localScale = Vector3.Lerp (from: background.transform.localScale, to: new Vector3 (scale, scale, scale), t: scaleSpeed * Time.deltaTime);
		}
		background.transform.localScale = Vector3.Lerp (from: background.transform.localScale, to: new Vector3 (scale, scale, scale), t: scaleSpeed * Time.deltaTime);
	}

	void LerpToDisabled ()
	{
		foreach (Transform trans in background.transform) {
			trans.renderer.material.shader = glowShader;
			trans.gameObject.SetActive (false);
		}
		normalColor.a = 0.1f;
		background.material.color = Color.Lerp (background.material.color, normalColor, scale * Time.deltaTime);
		background.transform.localScale = Vector3.Lerp (from: background.transform.localScale, to: new Vector3 (scale, scale, scale), t: scaleSpeed * Time.deltaTime);
		foreach (GameObject gms in hintUseBar) {
			gms.transform.localScale = Vector3.Lerp (from: background.transform.localScale, to: new Vector3 (scale, scale, scale), t: scaleSpeed * Time.deltaTime);
		}
	}

	/// <summary>
	/// Snaps the scale to 12 at once, and the per-frame easing of the current state then moves it
	/// on from there.
	/// </summary>
	public void Choose(){
		normalColor.a = 1f;
		background.transform.localScale = new Vector3(12.0f,12.0f,12.0f);
	}
	
	void LerpToNormal ()
	{	
		foreach (Transform trans in background.transform) {
			trans.renderer.material.color = Color.white;
			trans.renderer.material.shader = glowShader;
			trans.gameObject.SetActive (false);
		}
		
		if (IsButtonEnabled == true) {
			normalColor.a = 0.9f;
			background.material.color = Color.Lerp (background.material.color, normalColor, scaleSpeed * Time.deltaTime);	
		} else {
			normalColor.a = 0.3f;
			background.material.color = Color.Lerp (background.material.color, normalColor, scaleSpeed * Time.deltaTime);	
		}
		
		// NormalWithoutScale keeps the color easing but leaves the scale where it is.
		if(ButtonState != ButtonState.NormalWithoutScale)
		{
			background.transform.localScale = Vector3.Lerp (from: background.transform.localScale, to: new Vector3 (9, 9 , 9), t: scaleSpeed * Time.deltaTime);

			foreach (GameObject gms in hintUseBar){
				gms.transform.localScale = Vector3.Lerp (from: gms.transform.localScale, to: new Vector3 (9, 9 , 9), t: scaleSpeed * Time.deltaTime);
			}			
		}
	}
	
	void SetStarterColors ()
	{ 
		if (background != null && background.material != null) {
			backgroundColor = background.material.color;
			normalColor = backgroundColor;
			focusColor = normalColor;
			normalColor.a = 1f;
			focusColor.a = 1f;
		}
		if (text != null)
		{			
			textColor = text.renderer.material.color;
			textColor.a = 1f;
		}
	}
	
	public override void SetEnable (bool state)
	{
		// SetEnable may run before Start, so the starting colors are captured here first;
		// otherwise normalColor would still be unset.
		if(!initialized)
		{
			Initialize();
		}
		base.SetEnable(state);
		
		broadCollider.collider.enabled = true; //allways true (entire button, even disabled button should fire OnTouchBegin)
		
		if(state)
		{
			if(background != null)
			{
				// Enabling restores the starting color, and the text alpha follows the current
				// alpha of normalColor, which the Normal easing may have set to 0.9 or 0.3.
				backgroundColor = normalColor;
				background.material.color = backgroundColor;
			}
			
			if(text != null)
			{
				textColor.a = normalColor.a;
				text.renderer.material.color = textColor;
			}
			
			if(animation_idle != null)
			{
				animation_idle[animation_idle.clip.name].speed = 1;
			}
			
			if(animation_click != null)
			{
				// Rewind returns the click animation to its first frame.
				animation_click.Rewind();
			}
		}
		else
		{
			if(background != null)
			{
				// Disabling dims the background and text to 0.35 alpha, and setting the idle speed
				// to 0 freezes that clip.
				backgroundColor.a = 0.35f;
				background.material.color = backgroundColor;
			}
			
			if(text != null)
			{
				textColor.a = 0.35f;
				text.renderer.material.color = textColor;
			}
			
			if(animation_idle != null)
			{
				animation_idle[animation_idle.clip.name].speed = 0;
			}
		}
	}
	
	public override void OnFocusOn()
	{
		base.OnFocusOn();
	}
	
	public override void OnFocusOff()
	{
		base.OnFocusOff();
	}
	
	public override void OnBegin()
	{
		base.OnBegin();
		
		// No click animation plays while the time scale is 0.
		if(animation_click != null && Time.timeScale > 0)
		{
			animation_click.Play();
		}
	}
	
	public override void OnEnded()
	{
		base.OnEnded();
	}
}
