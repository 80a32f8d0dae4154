/*
 * Runs the puzzle scene around spinacz, the bulbs and the two caged characters. OnBeforeEnter
 * rebuilds the visible state from AdventureManager variables: bulbs, spinacz transform, zapalki
 * renderers and the spinaczItem gesture. After that, the scene's callbacks, each taking a string
 * and an int id, drive lights, sparks, fire, cutscenes and the Violett and fairy characters.
 * spinaczPos is a cached copy of variable 30137, re-read only in OnBeforeEnter and
 * SpinaczOnPosition, and SpinaczMove, PlaySparks and SwitchChange use that cached value.
 * SwitchChange leads to SetFire only when variable 220 is 10 and spinaczPos is 4, and SetFire
 * stores the 30138 flag that OnBeforeEnter reads back.
 */
using System.Collections;
using UnityEngine;

public class PoczatekManager : AdventureItem
{
	/// <summary>
	/// StopClickFinger stops this object's coroutines by name and IntroWatched starts one, so the
	/// names must match Tutorial's methods.
	/// </summary>
	public Tutorial tutorial;

	/// <summary>
	/// zarowka and zarowkaLight are indexed in parallel by position minus one, so position 1 uses
	/// element 0.
	/// </summary>
	public GameObject[] zarowka;

	/// <summary>
	/// Entries may be null; every use checks them first.
	/// </summary>
	public Light[] zarowkaLight;

	/// <summary>
	/// Indexed by spinaczPos + 1, so position -1 uses element 0 and position 4 uses element 5.
	/// </summary>
	public Transform[] spinaczPosition;

	public GameObject spinacz;

	/// <summary>
	/// Each position owns two consecutive entries, (2 × pos − 2, 2 × pos − 1); PlaySparksNot uses
	/// entries 6 and 7.
	/// </summary>
	public GameObject[] sparks;

	public GameObject[] fire;

	public GameObject[] zapalki;

	public GameObject szyna;

	public ViolettCage violett;

	public FairyCage fairy;

	public GameObject follow;

	public ParticleSystem particle;

	/// <summary>
	/// Holds -1, 0 or a bulb number; only values above 0 select a bulb.
	/// </summary>
	private int spinaczPos;

	public AdventureItem spinaczItem;

	public int SpinaczPos => spinaczPos;

	/// <summary>
	/// Every fire and sparks object starts inactive; SetFire and PlaySparks turn them on later.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		for (int i = 0; i < fire.Length; i++)
		{
			fire[i].SetActive(value: false);
		}
		for (int j = 0; j < sparks.Length; j++)
		{
			sparks[j].SetActive(value: false);
		}
		// A render queue of 4000 draws the particle after materials with lower queue values.
		particle.renderer.material.renderQueue = 4000;
	}

	public override int OnBeforeEnter(bool play)
	{
		spinaczPos = AdventureManager.Instance.GetVariable(30137);
		for (int i = 0; i < zarowka.Length; i++)
		{
			// Sampling each bulb at the full length of "gaszenie" puts every bulb in that clip's
			// end pose before the current one is re-enabled below.
			zarowka[i].SampleAnimation(zarowka[i].animation["gaszenie"].clip, zarowka[i].animation["gaszenie"].length);
		}
		// Positions 0 and -1 have no bulb, so none is turned back on.
		if (spinaczPos > 0)
		{
			if (zarowka[spinaczPos - 1].renderer != null)
			{
				zarowka[spinaczPos - 1].renderer.enabled = true;
			}
			if (zarowkaLight[spinaczPos - 1] != null)
			{
				zarowkaLight[spinaczPos - 1].enabled = true;
			}
		}
		// Example: position 2 uses spinaczPosition[3] for both position and rotation.
		spinacz.transform.position = spinaczPosition[spinaczPos + 1].position;
		spinacz.transform.rotation = spinaczPosition[spinaczPos + 1].rotation;
		// SetFire stores 1 here, so after the fire the second zapalki renderer is shown instead of
		// the first.
		if (AdventureManager.Instance.GetVariable(30138) == 0)
		{
			zapalki[0].renderer.enabled = true;
			zapalki[1].renderer.enabled = false;
		}
		else
		{
			zapalki[0].renderer.enabled = false;
			zapalki[1].renderer.enabled = true;
		}
		// When variable 30136 is 1, position -1 takes a swipe with its hint shown, and any other
		// position takes a pinch drag with no hint. Otherwise only touch-down is accepted.
		if (AdventureManager.Instance.GetVariable(30136) == 1)
		{
			spinaczItem.allowInputHint = true;
			if (spinaczPos == -1)
			{
				spinaczItem.gestureType = GestureType.Swipe;
				spinaczItem.inputHint = AdvenutreItemInputHintType.Swipe;
			}
			else
			{
				spinaczItem.gestureType = GestureType.Pinch;
				spinaczItem.inputHint = AdvenutreItemInputHintType.Drag;
				spinaczItem.allowInputHint = false;
			}
		}
		else
		{
			spinaczItem.allowInputHint = false;
			spinaczItem.gestureType = GestureType.TouchDown;
			spinaczItem.inputHint = AdvenutreItemInputHintType.Swipe;
		}
		// Animation events from szyna arrive as ids 0 and 1 in CageCrash; the method always
		// returns -1.
		szyna.GetComponent<OnAnimationEvent>().onAnimationEvent += CageCrash;
		return -1;
	}

	private void CageCrash(int eventId)
	{
		if (eventId == 0)
		{
			violett.IsScared();
		}
		if (eventId == 1)
		{
			violett.CageCrash();
		}
	}

	/// <summary>
	/// Violett is forced to move for the length of "pozycja_0" plus one second. spinaczItem then
	/// switches to the same pinch-drag setup that OnBeforeEnter uses for non-negative positions.
	/// </summary>
	public void DropSpinacz(string s, int id)
	{
		violett.SetLookTarget(ViolettCage.LookAt.Spinacz);
		violett.ForceMove(spinacz.animation["pozycja_0"].length + 1f);
		spinaczItem.gestureType = GestureType.Pinch;
		spinaczItem.inputHint = AdvenutreItemInputHintType.Drag;
		spinaczItem.allowInputHint = false;
	}

	/// <summary>
	/// Uses the cached position, which is the one being left, because SpinaczDrag calls this before
	/// the new position is read. Position 4's bulb is left lit.
	/// </summary>
	public void SpinaczMove()
	{
		violett.SetLookTarget(ViolettCage.LookAt.Spinacz);
		if (spinaczPos > 0 && spinaczPos != 4)
		{
			zarowka[spinaczPos - 1].animation.Play("gaszenie");
		}
	}

	/// <summary>
	/// id chooses the bulb (1-based), while the re-read position chooses the sparks and the idle
	/// clip. Position 4 is left to SwitchChange.
	/// </summary>
	public void SpinaczOnPosition(string s, int id)
	{
		spinaczPos = AdventureManager.Instance.GetVariable(30137);
		if (spinaczPos != 4)
		{
			if (zarowkaLight[id - 1] != null)
			{
				zarowkaLight[id - 1].enabled = true;
			}
			zarowka[id - 1].animation.Play("zapalanie");
			SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "1/migotanie zarowek");
			SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "1/przeskakuje iskra");
			// false means the sparks play without fire.
			StartCoroutine("PlaySparks", false);
			spinacz.animation.Play("pozycja_" + spinaczPos + "_idle");
		}
	}

	/// <summary>
	/// Plays the position's two sparks 0.15 s apart. With setFire, SetFire runs 0.45 s after the
	/// second spark.
	/// </summary>
	private IEnumerator PlaySparks(bool setFire)
	{
		int id = spinaczPos * 2;
		sparks[id - 2].SetActive(value: true);
		sparks[id - 2].animation.Play();
		yield return new WaitForSeconds(0.15f);
		sparks[id - 1].SetActive(value: true);
		sparks[id - 1].animation.Play();
		yield return new WaitForSeconds(0.15f);
		if (setFire)
		{
			yield return new WaitForSeconds(0.3f);
			SetFire();
		}
	}

	/// <summary>
	/// Cutscenes are blocked for the whole 0.85 s the sparks take.
	/// </summary>
	private IEnumerator PlaySparksNot()
	{
		AdventureScene.Instance.AllowCutscene = false;
		sparks[6].SetActive(value: true);
		sparks[6].animation.Play();
		yield return new WaitForSeconds(0.15f);
		sparks[7].SetActive(value: true);
		sparks[7].animation.Play();
		yield return new WaitForSeconds(0.7f);
		AdventureScene.Instance.AllowCutscene = true;
	}

	/// <summary>
	/// p 0 stops the Kartka finger and p 1 the Guzik finger; any other value does nothing.
	/// </summary>
	public void StopClickFinger(string s, int p)
	{
		if (p == 0)
		{
			tutorial.StopCoroutine("ShowKartkaClickFinger");
		}
		if (p == 1)
		{
			tutorial.StopCoroutine("ShowGuzikClickFinger");
		}
	}

	/// <summary>
	/// The defaults let this be called with no arguments. Both branches need variable 220 to equal
	/// 10, and then only spinaczPos decides between fire and cutscene 37.
	/// </summary>
	public void SwitchChange(string s = "", int p = 0)
	{
		if (AdventureManager.Instance.GetVariable(220) == 10 && spinaczPos == 4)
		{
			SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "1/migotanie zarowek");
			SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "1/przeskakuje iskra");
			zarowka[3].animation.Play("zapalanie");
			StartCoroutine("PlaySparks", true);
			spinacz.animation.Play("pozycja_4_idle");
		}
		if (AdventureManager.Instance.GetVariable(220) == 10 && spinaczPos != 4)
		{
			SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "1/migotanie zarowek");
			SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "1/przeskakuje iskra");
			zarowka[3].animation.Play("mruganie");
			StartCoroutine("PlaySparksNot");
			CutsceneManager.Instance.PlayCutscene(37);
		}
	}

	/// <summary>
	/// The stored 1 in 30138 makes OnBeforeEnter show the second zapalki on later entries.
	/// </summary>
	public void SetFire()
	{
		AdventureManager.Instance.SetVariable(30138, 1);
		for (int i = 0; i < fire.Length; i++)
		{
			fire[i].SetActive(value: true);
			fire[i].animation.Play();
		}
		CutsceneManager.Instance.PlayCutscene(41);
	}

	public void IntroWatched(string s, int etap)
	{
		// Only stage 0 has an effect. There the camera starts following violett.violett, and the
		// swipe tutorial is skipped when ViolettPlayerPrefs.NoSwipe is set.
		if (etap == 0)
		{
			fairy.Intro();
			AdventureScene.Instance.adventureCamera.SetFollowTarget(violett.violett.transform, false);
			fairy.StartIdle(6f);
			if (!ViolettPlayerPrefs.NoSwipe)
			{
				tutorial.StartCoroutine("ShowSwipeFinger");
			}
		}
	}

	public void ResumeViolett(string s, int id)
	{
		if (id == 0)
		{
			violett.ResumeViolett();
		}
	}

	public void PstryczekClick(string s, int p)
	{
		violett.SetLookTarget(ViolettCage.LookAt.Pstryczek);
		violett.ForceMove(1f);
	}

	/// <summary>
	/// Ids 0 to 2 all force 2.3 s; other ids only change where Violett looks.
	/// </summary>
	public void GuzikClick(string s, int id)
	{
		violett.SetLookTarget(ViolettCage.LookAt.Guzik);
		if (id == 0)
		{
			violett.ForceMove(2.3f);
		}
		if (id == 1)
		{
			violett.ForceMove(2.3f);
		}
		if (id == 2)
		{
			violett.ForceMove(2.3f);
		}
	}

	/// <summary>
	/// Move time shrinks with id: 2.2 s, 2 s, then 1.2 s.
	/// </summary>
	public void OszczynkaClick(string s, int id)
	{
		violett.SetLookTarget(ViolettCage.LookAt.Oszczynka);
		if (id == 0)
		{
			violett.ForceMove(2.2f);
		}
		if (id == 1)
		{
			violett.ForceMove(2f);
		}
		if (id == 2)
		{
			violett.ForceMove(1.2f);
		}
	}

	public void KartkaClick(string s, int id)
	{
		if (id == 0)
		{
			violett.SetLookTarget(ViolettCage.LookAt.Kartka);
			violett.ForceMove(2.2f);
		}
	}

	/// <summary>
	/// Each id from 0 to 4 triggers a fixed pairing of animations on the two characters; other ids
	/// do nothing.
	/// </summary>
	public void FairyClick(string s, int id)
	{
		if (id == 0)
		{
			violett.PlayHand();
		}
		if (id == 1)
		{
			fairy.PlayWhat();
		}
		if (id == 2)
		{
			violett.PlayHand();
			fairy.PlayHand();
		}
		if (id == 3)
		{
			fairy.Speak();
			violett.PlayListen();
		}
		if (id == 4)
		{
			violett.PlayNothing();
			fairy.PlayNothing();
		}
	}
}
