/*
 * Switches between the bathroom scene and a mirror view. FadeIn starts a screen fade-out and, when
 * it finishes, Show swaps the lustro and world object sets and the active cameras. Show also
 * starts FadeInCurt, which drives mat alpha toward 0 while updating the effect shader and master
 * volume. FadeOut runs the reverse coroutine, then fades the screen back in, restores the scene
 * and restarts sink audio chosen by variable 1006. mat alpha 1 is the scene-side state, so
 * OnInitialize sets it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LazienkaExitMovie : AdventureItem
{
	public Material mat;

	public Camera sceCam;

	public Camera movCam;

	public Fade fade;

	public List<GameObject> lustro;

	public List<GameObject> world;

	public Material effect;

	public LazienkaUmywalka umywalka;

	public override void OnInitialize()
	{
		base.OnInitialize();
		Color color = this.mat.color;
		color.a = 1f;
		this.mat.color = color;
		// Hides the mirror objects after a short delay rather than during initialisation itself.
		base.Invoke("HideInv", 0.01f);
	}

	private void HideInv()
	{
		foreach (GameObject current in this.lustro)
		{
			this.SetState(current, false);
		}
	}

	public void FadeIn(string s, int i)
	{
		this.fade.FadeFinished += new FadeFinishedEventHandler(this.Show);
		this.fade.FadeOut(1f);
	}

	private void Show(FadeType fadeType)
	{
		if (fadeType == FadeType.FadeOut)
		{
			foreach (GameObject current in this.lustro)
			{
				this.SetState(current, true);
			}
			foreach (GameObject current2 in this.world)
			{
				this.SetState(current2, false);
			}
			this.umywalka.player.audio.Stop();
			base.StopCoroutine("FadeOutCurt");
			base.StartCoroutine("FadeInCurt");
			this.movCam.tag = "MainCamera";
			this.movCam.enabled = true;
			this.sceCam.tag = "Untagged";
			this.sceCam.enabled = false;
		}
		else
		{
			// The handler stays subscribed until a fade other than FadeOut finishes, such as the
			// FadeIn called at the end of FadeOutCurt.
			this.fade.FadeFinished -= new FadeFinishedEventHandler(this.Show);
		}
	}

	private IEnumerator FadeInCurt()
	{
		while (this.mat.color.a > 0.01f)
		{
			Color color = this.mat.color;
			// Moves 3*deltaTime of the way toward 0 each frame. At deltaTime 0.02, alpha 1 becomes
			// 0.94; the loop stops below 0.01. Volume is set to 1 - alpha, so it rises as alpha
			// falls.
			color.a = Mathf.Lerp(color.a, 0f, 3f * Time.deltaTime);
			this.mat.color = color;
			this.effect.SetFloat("_frameTime", color.a * 2f);
			this.effect.SetFloat("_rippling", color.a * 0.02f);
			SoundSystem.Instance.MasterVolume = 1f - color.a;
			yield return 0;
		}
		Color color2 = this.mat.color;
		color2.a = 0f;
		this.effect.SetFloat("_rippling", 0f);
		this.mat.color = color2;
		yield break;
	}

	public void FadeOut(string s, int i)
	{
		base.StopCoroutine("FadeInCurt");
		base.StartCoroutine("FadeOutCurt");
	}

	private IEnumerator FadeOutCurt()
	{
		// Mirror of FadeInCurt toward alpha 1, ending above 0.99. Volume falls toward 0 as alpha
		// rises.
		while (this.mat.color.a < 0.99)
		{
			Color color = this.mat.color;
			color.a = Mathf.Lerp(color.a, 1f, 3f * Time.deltaTime);
			this.mat.color = color;
			this.effect.SetFloat("_frameTime", color.a * 2f);
			this.effect.SetFloat("_rippling", color.a * 0.02f);
			SoundSystem.Instance.MasterVolume = 1f - color.a;
			yield return 0;
		}
		Color color2 = this.mat.color;
		color2.a = 1f;
		this.effect.SetFloat("_rippling", 0.02f);
		this.mat.color = color2;
		this.fade.FadeIn(1f);
		foreach (GameObject current in this.world)
		{
			this.SetState(current, true);
		}
		foreach (GameObject current2 in this.lustro)
		{
			this.SetState(current2, false);
		}
		// Variable 1006 picks the sink clip: 0 slow drip, 1 fast drip, 2 or more running water. A
		// negative value plays nothing.
		if (AdventureManager.Instance.GetVariable(1006) == 0)
		{
			this.umywalka.PlayAudio("5/kapanie-wolne", 0);
		}
		if (AdventureManager.Instance.GetVariable(1006) == 1)
		{
			this.umywalka.PlayAudio("5/kapanie-szybkie", 1);
		}
		if (AdventureManager.Instance.GetVariable(1006) >= 2)
		{
			this.umywalka.PlayAudio("5/plynie-woda", 2);
		}
		this.sceCam.tag = "MainCamera";
		this.sceCam.enabled = true;
		this.movCam.tag = "Untagged";
		this.movCam.enabled = false;
		yield break;
	}

	private void SetState(GameObject obj, bool state)
	{
		obj.SetActive(state);
	}
}
