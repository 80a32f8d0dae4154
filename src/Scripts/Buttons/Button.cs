/*
 * Drives a menu button's look from its enabled and focus state. Start runs Initialize, which
 * captures the starting background and text colours and puts the idle animation at a random point
 * in its clip. SetEnable switches between full-alpha colours with a running idle animation and
 * 0.35-alpha colours with the idle animation frozen. The focus handlers swap the background colour
 * and pause or resume the idle animation.
 */
using UnityEngine;
using System;

public class Button : ButtonBase
{
    public Renderer background;
    public SpriteText text;
    public Animation animation_idle;
    public Animation animation_click;

    Color backgroundColor;
    Color textColor;
    Color normalColor;
    Color focusColor;

    /// <summary>
    /// Lets SetEnable run Initialize itself when it is called before Start.
    /// </summary>
    bool initialized = false;

    public override void Start ()
    {
        base.Start();
        Initialize();
    }

    public override void Initialize() 
	{
        SetStarterColors();

        if (animation_idle != null)
        {
            animation_idle.Play();
            // A random start time within the clip keeps several buttons from playing their idle
            // loop in step.
            animation_idle[animation_idle.clip.name].time = UnityEngine.Random.value * animation_idle.clip.length;
            animation_idle[animation_idle.clip.name].speed = 1;
            animation_idle.Sample();
        }

        initialized = true;

	}

	/// <summary>
	/// normalColor and focusColor both end up as the material colour with alpha 1, while
	/// backgroundColor keeps the original alpha until SetEnable changes it.
	/// </summary>
	void SetStarterColors()
	{
		if (background != null && background.material != null) {
			backgroundColor = background.material.color;
			normalColor = backgroundColor;
			focusColor = normalColor;
			normalColor.a = 1f;
			focusColor.a = 1f;
		}

		if (text != null) {
			textColor = text.renderer.material.color;
			textColor.a = 1f;
		}
	}
	
    public override void SetEnable(bool state)
    {
        if (!initialized)
            Initialize();

        base.SetEnable(state);

        if (state)
        { 
             if (background != null)
             {
                 backgroundColor = normalColor;
                 background.material.color = backgroundColor;
             }

             if (text != null)
             {
                 // normalColor.a is 1 after SetStarterColors, so this undoes the 0.35 alpha set
                 // when the button is disabled.
                 textColor.a = normalColor.a;
                 text.renderer.material.color = textColor;
             }

             if (animation_idle != null)
             {
                 animation_idle[animation_idle.clip.name].speed = 1;
             }

             if (animation_click != null)
                 animation_click.Rewind();


        }
        else
        {
             if (background != null)
             {
                 // In the disabled state the background and text drop to 0.35 alpha, and speed 0
                 // holds the idle animation still.
                 backgroundColor.a = 0.35f;
                 background.material.color = backgroundColor;
             }

             if (text != null)
             {
              textColor.a = 0.35f;
              text.renderer.material.color = textColor;
             }

             if (animation_idle != null)
             {
                 animation_idle[animation_idle.clip.name].speed = 0;
             }
        }

    }

    public override void OnFocusOn ()
    {
        base.OnFocusOn();
        
        if (background != null)
        {
            background.material.color = focusColor;
        }
        
        if (animation_idle != null)
        {
            animation_idle[animation_idle.clip.name].speed = 0;
        }
    }

    public override void OnFocusOff ()
    {
        base.OnFocusOff();
        
        if (background != null)
        {
            background.material.color = normalColor;
        }

        if (animation_idle != null)
        {
            animation_idle[animation_idle.clip.name].speed = 1;
        }
    }

    public override void OnBegin ()
    {
        base.OnBegin();
        // Skips the click animation while Time.timeScale is 0, as when the game is paused.
        if (animation_click != null && Time.timeScale > 0)
        {

            animation_click.Play();
        }
    }

    public override void OnEnded ()
    {
        base.OnEnded();
    }
}
