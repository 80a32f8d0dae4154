/*
 * Runs the credits screen. On entry it plays the camera animation and then each credits animation
 * in turn, one at a time. When the camera clip's length has elapsed, it fades out and switches to
 * the main screen. Holding the slider collider slows time while it is held. Tapping the password
 * colliders in the sequence held by touches toggles the developer flag.
 */
using UnityEngine;
using System.Collections;

public class MenuScreen_4 : MenuScreen 
{
	enum Buttons
	{
		Back,
	}

	public GameObject kameraObj;
	public CreditsAnimation[] animNapisy;
	public GameObject[] fotki;

	public BroadcastCollider slider;
	public Camera creditsCam;

	public BroadcastCollider[] secredPassword;
	int idx;

	int fotkaId;

	/// <summary>
	/// Indices into secredPassword that must be tapped in this order; idx is the position reached
	/// so far.
	/// </summary>
	int[] touches = new int[] { 2, 1, 0, 0, 2 };

    public override void Initialize()
    {
		CameraCourtains.instance.SetCamera(creditsCam);

        base.Initialize();
		button[(int)Buttons.Back].OnClick += new OnButtonClick(Button_Back);

		slider.Input += new BroadcastCollider.InputEventHandler(slider_Input);

		for(int i=0; i<secredPassword.Length; ++i)
			secredPassword[i].Input += new BroadcastCollider.InputEventHandler(MenuScreen_4_Input);
    }

	/// <summary>
	/// A tap on the expected collider advances idx, and any other tap resets it to 0. For example,
	/// taps 2,1,0,0,2 reach idx 5, which toggles the flag and wraps idx to 0, so repeating the
	/// sequence toggles it back. A wrong tap is not counted as the start of a new attempt, so 2,2
	/// leaves idx at 0.
	/// </summary>
	void MenuScreen_4_Input(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if (inputPhase != InputPhase.InputBegan) return;

		int id = System.Array.IndexOf(secredPassword, broadcastCollider);
		if (id < 0) return;

		if (id == touches[idx])
		{
			++idx;
			if (idx >= touches.Length)
			{
				idx = 0;
				AdventureManager._ISDEVELOPER = !AdventureManager._ISDEVELOPER;
			}
		}
		else idx = 0;
	}

	void OnGUI()
	{
		if (!AdventureManager.IsDeveloper) return;
		GUILayout.Label("DEVELOPER");
	}

	/// <summary>
	/// Holding scales time to 1%. WaitForSeconds in EndOfCredits counts scaled time, so holding the
	/// slider also delays the end of the credits.
	/// </summary>
	void slider_Input(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		switch (inputPhase)
		{
			case InputPhase.InputBegan: Time.timeScale = 0.01f; break;
			case InputPhase.InputEnded: Time.timeScale = 1.0f; break;
		}
	}

	void StartAnimation()
	{
		for (int i = 0; i < fotki.Length; ++i)
			if (i > 0) animNapisy[i].gameObject.SetActive(false);

		fotkaId = 0;

		if (!animNapisy[0].gameObject.activeSelf) animNapisy[0].gameObject.SetActive(true);
		animNapisy[0].Play();
		
		// Sample applies the clip's first pose in this frame, rather than waiting for the next
		// animation update.
		kameraObj.animation.Play();
		kameraObj.animation.Sample();


		// Both coroutines are started by name so that OnExit can stop them with
		// StopCoroutine(string).
		StartCoroutine("NextFotka");
		StartCoroutine("EndOfCredits");

	}

	public override void OnEnter()
	{
		base.OnEnter();
		menuScene.SetCreditsScreen(true);
		StartAnimation();
		// Password progress starts over on every visit to this screen.
		idx = 0;
	}

	public override void OnExit()
	{
		base.OnExit();
		menuScene.SetCreditsScreen(false);
		StopCoroutine("NextFotka");
		StopCoroutine("EndOfCredits");
	}

	public void Button_Back(InputPhase inputPhase, ButtonBase button)
	{
		if (inputPhase == InputPhase.InputBegan)
		{
			// button is null when this is called from GoBack.
			if (button != null) button.OnFocusOff();
			ChangeScreenAfter(ViolettMenuScene.MenuScreens.Main);				
		}
	}

	IEnumerator EndOfCredits()
	{
		// Waits for the camera clip's length in scaled time, then fades out.
		yield return new WaitForSeconds(kameraObj.animation.clip.length);
		FadeOut();
	}


	/// <summary>
	/// Polls every frame until the current entry stops playing. It then hides that entry, and shows
	/// and plays the next one. The loop ends after the last entry.
	/// </summary>
	IEnumerator NextFotka()
	{
		while(fotkaId < animNapisy.Length)
		{
			while(animNapisy[fotkaId].IsPlaying)
				yield return 0;

			animNapisy[fotkaId].gameObject.SetActive(false);
			fotkaId++;
			if(fotkaId<animNapisy.Length)
			{
				animNapisy[fotkaId].gameObject.SetActive(true);
				animNapisy[fotkaId].Play();
			}
		}
	}

	/// <summary>
	/// Input stays disabled until the screen switch. The handler removes itself when the fade
	/// finishes, so handlers do not pile up across visits.
	/// </summary>
	protected void FadeOut()
	{
		menuScene.DisableInput();
		menuScene.fade.FadeOut(1.0f);
		menuScene.fade.FadeFinished += new FadeFinishedEventHandler(OnFadeFinished);
	}


	void OnFadeFinished(FadeType fadeType)
	{
		menuScene.fade.FadeFinished -= new FadeFinishedEventHandler(OnFadeFinished);

		menuScene.SwitchScreen(ViolettMenuScene.MenuScreens.Main);
	}

	public override void GoBack()
	{
		base.GoBack();
		
		// Back is ignored while input is disabled, for example during the fade-out.
		if(menuScene.IsInputEnabled()) Button_Back(InputPhase.InputBegan, null);
	}
}
