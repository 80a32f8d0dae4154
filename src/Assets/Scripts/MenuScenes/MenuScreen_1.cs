/*
 * Main menu screen with new game, load, game log, options, credits, continue, buy and exit
 * buttons, plus a yes/no exit confirmation. Entering the screen decides whether the continue
 * button shows and builds two slide animations from the current button positions. Exit and no play
 * these animations through the Animate singleton with input disabled until one finishes. Most
 * other buttons request a screen change through the base class delay. GoBack maps Escape onto the
 * same exit flow.
 */
using UnityEngine;
using System.Collections;

public class MenuScreen_1 : MenuScreen 
{
	/// <summary>
	/// These values index the inherited button array, so the array order must match this enum.
	/// </summary>
	enum Buttons
	{
		NewGame,
		LoadGame,
		GameLog,
		Options,
		Credits,
		Continue,
		Exit,
		Yes,
		No,
		Buy
	}
	
	public GameObject buttonCenter;
	public GameObject ExitCenter;
	public GameObject YesNoCenter;
	public GameObject continueCenter;
	public GameObject buyFullVersionCenter;
	
	public GameObject[] LeftScrollOut;
	public GameObject[] RightScrollOut;
	
	protected bool exitMenuOpened = false;
	
	IAnimateKeyFrame showYesNo;
	IAnimateKeyFrame showMenu;
	
	public override void Initialize()
	{
		// The base call sets the plane positions and hides the screen before the handlers are
		// wired.
		base.Initialize();
		
		button[(int)Buttons.NewGame].OnClick       += Button_NewGame;
		button[(int)Buttons.LoadGame].OnClick      += Button_LoadGame;
		button[(int)Buttons.GameLog].OnClick 	   += Button_GameLog;
		button[(int)Buttons.Options].OnClick       += Button_Options;
		button[(int)Buttons.Credits].OnClick 	   += Button_Credits;		
		button[(int)Buttons.Continue].OnClick      += Button_ContinueGame;
		button[(int)Buttons.Buy].OnClick      += Button_BuyGame;
		button[(int)Buttons.Exit].OnClick 		   += Button_Exit;
		button[(int)Buttons.Yes].OnClick 		   += Button_Yes;
		button[(int)Buttons.No].OnClick 		   += Button_No;
	}
	
	public override void OnEnter()
	{
		base.OnEnter();
		
		// CheckButtons runs before CreateAnimations, so the animations start from the button
		// positions it has just set.
		CheckButtons();
		
		CreateAnimations();
	}
	
	public override void OnExit()
	{
		base.OnExit();
	}
	
	void CreateAnimations()
	{
		float actCenterPositionX = buttonCenter.transform.localPosition.x;
		// The main buttons slide 22.5 units right and the exit group 22.5 units left when the
		// confirmation opens.
		float moveRightPositionX = buttonCenter.transform.localPosition.x + 22.5f;
		
		float exitCenterPositionX = ExitCenter.transform.localPosition.x;
		float exitMoveLeftPositionX = ExitCenter.transform.localPosition.x - 22.5f;
		
		// showYesNo first moves the main, continue and exit groups out together over 0.6 s, then
		// brings the yes/no group to the exit group's old x.
		showYesNo = new SequenceKeyFrame(   0,	new IAnimateKeyFrame[]{
													new SimultaneousKeyFrame(  -1, new IAnimateKeyFrame[]{
														new MoveToLocalX( -1, buttonCenter.transform  , moveRightPositionX, 0.6f, Ease.EaseInSine),
														new MoveToLocalX( -1, continueCenter.transform, moveRightPositionX, 0.6f, Ease.EaseInSine),
														new MoveToLocalX( -1, ExitCenter.transform    , exitMoveLeftPositionX, 0.6f, Ease.EaseInSine) 
													} ),
													new SimultaneousKeyFrame(  -1, new IAnimateKeyFrame[]{
														new MoveToLocalX( -1, YesNoCenter.transform, exitCenterPositionX, 0.6f, Ease.EaseOutSine)
													})
										} );
		
		// showMenu plays the same moves in reverse order: the yes/no group goes out, then the
		// other groups return to their saved x.
		showMenu = new SequenceKeyFrame(  1, new IAnimateKeyFrame[]{
													new SimultaneousKeyFrame(  -1, new IAnimateKeyFrame[]{
														new MoveToLocalX( -1, YesNoCenter.transform  , exitMoveLeftPositionX, 0.6f, Ease.EaseInSine)
													} ),
													new SimultaneousKeyFrame(  -1, new IAnimateKeyFrame[]{
														new MoveToLocalX( -1, buttonCenter.transform, actCenterPositionX, 0.6f, Ease.EaseOutSine ),
														new MoveToLocalX( -1, continueCenter.transform, actCenterPositionX, 0.6f, Ease.EaseOutSine),
														new MoveToLocalX( -1, ExitCenter.transform, exitCenterPositionX, 0.6f, Ease.EaseOutSine)
													})
										} );
		
		// CheckButtons hid the yes/no group; it is shown again here but parked at the exit group's
		// slid-out x, where showYesNo expects it to start.
		YesNoCenter.SetActive(true);
		Vector3 vect = YesNoCenter.transform.localPosition;
		vect.x = exitMoveLeftPositionX;
		YesNoCenter.transform.localPosition = vect;
	}
	
	void Button_Exit(InputPhase inputPhase, ButtonBase button)
	{
		if(inputPhase != InputPhase.Pressed)
		{
			return;
		}
		
		OnButtonExit();
	}
	
	void OnButtonExit()
	{
		menuScene.DisableInput();
					
		// Input is re-enabled only by Instance_Finished, so the menu ignores clicks while the
		// panels slide.
		Animate.Instance.Finished += Instance_Finished;
		Animate.Instance.StartKeyFrame(showYesNo);
		exitMenuOpened = true;
	}

	void Instance_Finished(int id)
	{
		// The handler removes itself, so each open or close re-enables input once; it reacts to
		// any Finished id without checking it.
		Animate.Instance.Finished -= Instance_Finished;
		
		menuScene.EnableInput();
	}
		
	void Button_Yes(InputPhase inputPhase, ButtonBase button)
	{
		if(inputPhase != InputPhase.Pressed)
		{
			return;
		}
		
		OnButtonYes();
	}
	
	void OnButtonYes()
	{
		// Exiting goes through the base class delay, which fades out picture and volume.
		ChangeScreenAfter( ViolettMenuScene.MenuScreens.Exiting );
	}
	
	void Button_No(InputPhase inputPhase, ButtonBase button)
	{
		if(inputPhase != InputPhase.Pressed)
		{
			return;
		}
		
		OnButtonNo();
	}
	
	void OnButtonNo()
	{
		menuScene.DisableInput();
		
		Animate.Instance.Finished += Instance_Finished;
		Animate.Instance.StartKeyFrame(showMenu);
		// The flag tells GoBack whether Escape should close the confirmation or open it.
		exitMenuOpened = false;
	}
	
	public void Button_NewGame(InputPhase inputPhase, ButtonBase button)
	{
		if(inputPhase != InputPhase.Pressed)
		{
			return;
		}
		
		button.OnFocusOff();

		// The mode must be set before the Load screen opens, since one slot screen serves both new
		// game and load.
		menuScene.SetSlotMenuMode( MenuScreen_3.Mode.NewGame );
		
		ChangeScreenAfter( ViolettMenuScene.MenuScreens.Load );
	}
	
	public void Button_LoadGame(InputPhase inputPhase, ButtonBase button)
	{
		if(inputPhase != InputPhase.Pressed)
		{
			return;
		}
		
		button.OnFocusOff();
		menuScene.SetSlotMenuMode( MenuScreen_3.Mode.Load );
		
		ChangeScreenAfter( ViolettMenuScene.MenuScreens.Load );
	}
	
	public void Button_GameLog(InputPhase inputPhase, ButtonBase button)
	{	
		if(inputPhase != InputPhase.Pressed)
		{
			return;
		}
		
		button.OnFocusOff();
		ChangeScreenAfter( ViolettMenuScene.MenuScreens.Bestie );
	}
	
	public void Button_Options(InputPhase inputPhase, ButtonBase button)
	{
		if(inputPhase != InputPhase.Pressed)
		{
			return;
		}
		
		button.OnFocusOff();
		ChangeScreenAfter( ViolettMenuScene.MenuScreens.Options);		
	}
	
	public void Button_Credits(InputPhase inputPhase, ButtonBase button)
	{
		if(inputPhase != InputPhase.Pressed)
		{
			return;
		}
		
		button.OnFocusOff();
		ChangeScreenAfter( ViolettMenuScene.MenuScreens.Credits );
	}
	
	public void Button_ContinueGame(InputPhase inputPhase, ButtonBase button)
	{
		if(inputPhase != InputPhase.Pressed)
		{
			return;
		}
		
		menuScene.DisableInput();
		
		// This relies on CheckButtons having shown the continue button only for a valid, existing,
		// non-virtual last slot.
		int saveIndex = menuScene.SaveGames[ViolettPlayerPrefs.LastSaveGameSlot].index;
		// The load is requested now; the switch to the Loading screen follows after the base class
		// delay.
		AdventureManager.Instance.LoadGame(saveIndex, -1);
		
		ChangeScreenAfter( ViolettMenuScene.MenuScreens.Loading );
	}
		
	public void Button_BuyGame(InputPhase inputPhase, ButtonBase button)
	{
		if(inputPhase != InputPhase.Pressed)
			return;
		button.OnFocusOff();
		
		StartCoroutine( "DemoSplashDelay" );
	}
	
	IEnumerator DemoSplashDelay()
	{
		yield return new WaitForSeconds( 0.5f );
	}
	
	public void CheckButtons()
	{
		YesNoCenter.SetActive(false);
		
		ExitCenter.SetActive(true);
		buyFullVersionCenter.SetActive( false );
	
		bool continueEnabled = false;
		
		// The last slot must be below both the save array length and 100, at least 0, exist, and
		// not be virtual; -1 or an empty slot hides continue.
		if( ViolettPlayerPrefs.LastSaveGameSlot < menuScene.SaveGames.Length && ViolettPlayerPrefs.LastSaveGameSlot < 100)
		{
			continueEnabled = ViolettPlayerPrefs.LastSaveGameSlot >= 0 && 
							  menuScene.SaveGames[ViolettPlayerPrefs.LastSaveGameSlot].exists &&
							  menuScene.SaveGames[ViolettPlayerPrefs.LastSaveGameSlot].isVirtual == false;
		}
		
		if(continueEnabled)
		{
			button[(int)Buttons.Continue].SetActive(true);
			
			Vector3 firstClones = buttonCenter.transform.localPosition;
			// With continue visible the main button block sits at y 0; without it, at y 2.
			firstClones.y = 0;
			buttonCenter.transform.localPosition = firstClones;
			

		}
		else
		{		
			button[(int)Buttons.Continue].SetActive(false);
			
			Vector3 firstClones = buttonCenter.transform.localPosition;
			firstClones.y = 2;
			buttonCenter.transform.localPosition = firstClones;
		}
	}

	public override void GoBack()
	{
		base.GoBack();
		// OnButtonExit and OnButtonNo disable input at once, so while Escape is held only the
		// first frame does anything until the animation finishes.
		if(menuScene.IsInputEnabled())
		{
			if(exitMenuOpened)
			{
				OnButtonNo();
			}
			else
			{
				// On Android, Escape leaves the game at once without the yes/no confirmation.
				if ( Platform.Current.IsPlatform( GamePlatform.Android ))
				{
					OnButtonYes();	
				}
				else
				{
					OnButtonExit();
				}
			}
		}
	}
}
