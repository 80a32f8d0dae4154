/*
 * Fades a hint's materials in, keeps them up while its animation plays, then fades them out and
 * deactivates the object. Start gathers the renderers' materials at alpha 0 and deactivates the
 * object, and Show reactivates it, restarts the animation and enters Showing. LateUpdate then
 * moves alpha by deltaTime times speed through Showing, Visible, Hiding and Hidden, and calls the
 * stored handler when Hidden is reached. Hide either defers to the end of the fade-in through
 * hideRequest or starts fading out from full alpha.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuiInputHint : MonoBehaviour
{
	public Renderer[] rens;
	public Animation hintAnn;
	public InputHintState state;
	
	private Bounds bounds = new Bounds();
	private List<Material> mats;
	private float speed = 3f;
	private bool hideRequest = false;
	private float fadeTime = 0.2f;
	private Action onFinished;
	private float alpha;
	private AnimationState animState;
	
	
	void Start ()
	{
		mats = new List<Material>();
		if (rens == null || rens.Length == 0)
		{
			rens = gameObject.GetComponentsInChildren<Renderer>();
		}
		foreach (Renderer ren in rens)
		{
			foreach (Material mat in ren.materials)
			{
				// White with alpha 0 replaces any tint, so the hint starts invisible.
				mat.color = new Color(1, 1, 1, 0);
				mats.Add(mat);
			}
		}
		if (hintAnn == null)
		{
			hintAnn = this.gameObject.animation;
		}
		if (rens.Length > 0)
		{
			// Bounds becomes the union of all renderer bounds; with no renderers it keeps its
			// default.
			bounds = rens[0].bounds;
			for (int i = 1; i < rens.Length; i++)
			{
				bounds.Encapsulate(rens[i].bounds);
			}
		}
		
		gameObject.SetActive(false);
		state = InputHintState.Hidden;
	}
	
	void LateUpdate ()
	{
		// At speed 3 a full fade from 0 to 1 takes about a third of a second.
		float dt = Time.deltaTime * speed;
		switch (state)
		{
			case InputHintState.Showing:
			{
				alpha += dt;
				if (alpha >= 1)
				{
					alpha = 1;
					state = InputHintState.Visible;
				}
				SetAlpha(alpha);
			} break;
			case InputHintState.Hiding:
			{
				alpha -= dt;
				if (alpha <= 0)
				{
					alpha = 0;
					state = InputHintState.Hidden;
				}
				SetAlpha(alpha);
				if (state == InputHintState.Hidden)
				{
					gameObject.SetActive(false);
					if (onFinished != null)
						onFinished();
				}
			} break;
			case InputHintState.Visible:
			{
				// Leaves Visible as soon as the animation stops or a hide deferred during Showing
				// is pending.
				if (!hintAnn.isPlaying || hideRequest)
				{
					state = InputHintState.Hiding;
					hideRequest = false;
				}
				else if (animState.time > animState.length - fadeTime)
				{
					// With under fadeTime left, alpha starts from the remaining time: length 2,
					// time 1.9, fadeTime 0.333 gives 0.1.
					alpha = Mathf.Clamp(animState.length - animState.time, 0, fadeTime);
					state = InputHintState.Hiding;
					SetAlpha(alpha);
				}
			} break;
		}
	}
	
	void SetAlpha(float alpha)
	{
		for (int i = 0; i < mats.Count; i++)
		{
			Color c = mats[i].color;
			c.a = alpha;
			mats[i].color = c;
		}
	}
	
	public void Show(Action finishedHandler)
	{
		hideRequest = false;
		
		gameObject.SetActive(true);
		alpha = 0;
		SetAlpha(alpha);
		state = InputHintState.Showing;
		
		onFinished = finishedHandler;
		
		hintAnn.Rewind();
		hintAnn.Play();
		animState = hintAnn[hintAnn.clip.name];
		// fadeTime is the length of a full fade, 1/3 at speed 3; animState is only set here, so
		// Show must run before Visible is reached.
		fadeTime = 1f / speed;
	}
	
	public void Hide(Action finishedHandler)
	{
		if (state == InputHintState.Hiding || state == InputHintState.Hidden)
		{
			return;
		}
		// During fade-in the hide is deferred until Visible, and this handler replaces the one
		// Show stored.
		if (state == InputHintState.Showing)
		{
			hideRequest = true;
			onFinished = finishedHandler;
			return;
		}
		if (state != InputHintState.Showing)
		{
			// Only Visible gets here, so fading out starts from 1.
			alpha = 1f;
		}
		state = InputHintState.Hiding;
		SetAlpha(alpha);
		onFinished = finishedHandler;
	}
	
	public enum InputHintState {
		Hidden,
		Showing,
		Visible,
		Hiding
	}
}
