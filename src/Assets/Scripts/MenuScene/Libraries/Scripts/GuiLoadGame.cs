/*
 * A yes/no confirmation panel for the save-slot list in GuiLoadSave, acting on the slot focused in
 * that menu. Either button disables input and plays a click animation, and only when the animation
 * ends does the shared handler act: it either carries out the load or save, or closes the panel
 * and gives control back to the menu. Loading fades the screen out first, and a fade callback then
 * starts the "loading" level. A checkpoint slot is not loaded directly; it is passed back to the
 * menu, which picks an empty regular slot to copy it into.
 */
using UnityEngine;

public class GuiLoadGame : MonoBehaviour
{
	public GameObject upSprite;
	public GameObject downSprite;
	public SpriteText dataText;

	public Button buttonNo;
	public Button buttonYes;

	public GuiLoadSave menu;
	private bool loadGame;

	public AnimationPlayer animNoPlayer;
	public AnimationPlayer animYesPlayer;

	/// <summary>
	/// Checkpoint slot waiting to be handed back to the menu, or -1 when none is pending; LoadGame
	/// sets it and the close path uses it once and then resets it.
	/// </summary>
	private int checkpointSlot = -1;

	/// <summary>
	/// Slot that OnFadeFinishedLoadGame loads once the fade-out finishes; it is stored here because
	/// the fade callback takes no slot argument.
	/// </summary>
	private int slotToLoad;
	
	// Use this for initialization
	public void Start ()
	{
		buttonNo.OnClick += Button_No;
		buttonYes.OnClick += Button_Yes;

		animNoPlayer = buttonNo.GetComponent<AnimationPlayer>();
		animYesPlayer = buttonYes.GetComponent<AnimationPlayer>();
	}

	public void LocalizateYesNo()
	{
		// Languages that invert yes/no swap the two buttons across the centre at x = ±2.5, keeping
		// their y and z.
		if (Localization.current.invertYesNo)
		{
			buttonYes.gameObject.transform.localPosition = new Vector3(2.5f, buttonYes.gameObject.transform.localPosition.y, buttonYes.gameObject.transform.localPosition.z);
			buttonNo.gameObject.transform.localPosition = new Vector3(-2.5f, buttonNo.gameObject.transform.localPosition.y, buttonNo.gameObject.transform.localPosition.z);
		}
		else
		{
			buttonYes.gameObject.transform.localPosition = new Vector3(-2.5f, buttonYes.gameObject.transform.localPosition.y, buttonYes.gameObject.transform.localPosition.z);
			buttonNo.gameObject.transform.localPosition = new Vector3(2.5f, buttonNo.gameObject.transform.localPosition.y, buttonNo.gameObject.transform.localPosition.z);
		}
	}

	public void Button_No(InputPhase inputPhase, ButtonBase button)
	{
		if(inputPhase == InputPhase.InputBegan)
		{
			AdventureScene.Instance.DisableInput();
			// The handler is attached only for this one click, and the handler detaches itself, so
			// repeated clicks do not stack subscriptions.
			animNoPlayer.onAnimationEnded += animPlayer_onAnimationEnded;
			animNoPlayer.Play("yesno_click", 0, 1F, -1);
			// Cancelling drops any pending checkpoint hand-off and makes the shared handler close
			// the panel instead of loading.
			checkpointSlot = -1;
			loadGame = false;
		}
	}

	private void animPlayer_onAnimationEnded (string name)
	{
		// Both players are detached because the handler is shared and cannot tell which button's
		// animation has ended.
		animNoPlayer.onAnimationEnded -= animPlayer_onAnimationEnded;
		animYesPlayer.onAnimationEnded -= animPlayer_onAnimationEnded;
		if (loadGame)
		{
			LoadGame(menu.focusedId);
		}
		else
		{
			AdventureScene.Instance.EnableInput();
			Hide();
			menu.FocusOff();
			menu.SlidersEnabled(true);

			// A pending checkpoint makes the menu scroll to a free regular slot and then ask
			// whether to copy the checkpoint there.
			if (checkpointSlot >= 0)
			{
				menu.SelectAutosaveForCheckpoint(checkpointSlot);
			}
			checkpointSlot = -1;
		}
	}

	public void Button_Yes(InputPhase inputPhase, ButtonBase button)
	{
		if(inputPhase == InputPhase.InputBegan)
		{
			AdventureScene.Instance.DisableInput();
			animYesPlayer.onAnimationEnded += animPlayer_onAnimationEnded;
			animYesPlayer.Play("yesno_click", 0, 1F, -1);
			loadGame = true;
		}
	}
	
	public void Show(bool up, float offset)
	{
		loadGame = false;
		gameObject.SetActive(true);

		transform.localPosition = new Vector3(transform.localPosition.x, offset, transform.localPosition.z);

		if (up)
		{
			downSprite.SetActive(false);
			upSprite.SetActive(true);
		}
		else
		{
			upSprite.SetActive(false);
			downSprite.SetActive(true);
		}

		menu.SlidersEnabled(false);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	private void LoadGame(int slot)
	{
		if(menu.mode == GuiLoadSave.Mode.LoadGame)
		{
			// A virtual slot holds only a location: the game goes straight there with
			// LastSaveGameSlot set to 0, and no save file is read.
			if (menu.SaveGames[slot].isVirtual)
			{
				if(DebuggerLog.SaveGameSystem)
					Debug.Log("VIRTUAL LOAD GAME " + slot);
				AdventureManager.Instance.SetLocation(Location.Menu, menu.SaveGames[slot].location, Location.Menu);
				ViolettPlayerPrefs.LastSaveGameSlot = 0;
				AdventureScene.Instance.ResumeGame();
				AdventureScene.Instance.DisableInput();
				
				AdventureScene.Instance.fade.FadeFinished += OnFadeFinished;
				// The fade object is moved to z = 1 before fading out, so its depth is set the
				// same way before every scene change.
				Vector3 pos = AdventureScene.Instance.fade.transform.localPosition;
				pos.z = 1f;
				AdventureScene.Instance.fade.transform.localPosition = pos;
				
				AdventureScene.Instance.Fade(FadeType.FadeOut, 1f);
			}
			else if (menu.SaveGames[slot].isCheckpoint)
			{
				if(DebuggerLog.SaveGameSystem)
					Debug.Log("CHECKPOINT LOAD GAME " + slot);
				
				AdventureScene.Instance.DisableInput();
				
				// Setting checkpointSlot with loadGame false and then calling the animation-end
				// handler directly sends control through its close branch, which re-enables input
				// and passes this slot to SelectAutosaveForCheckpoint.
				checkpointSlot = slot;
				loadGame = false;
				animPlayer_onAnimationEnded("yesno_click");
			}
			else
			{
				if(DebuggerLog.SaveGameSystem)
					Debug.Log("NORMAL LOAD GAME " + slot);
				// The current game is saved before the load replaces it, and further saving is
				// then blocked until the new scene is running.
				AdventureScene.Instance.SaveGameNow(false);
				AdventureScene.Instance.AllowSaveGame = false;
				
				slotToLoad = slot;
				
				AdventureScene.Instance.ResumeGame();
				AdventureScene.Instance.DisableInput();
			
				AdventureScene.Instance.fade.FadeFinished += OnFadeFinishedLoadGame;
				Vector3 pos = AdventureScene.Instance.fade.transform.localPosition;
				pos.z = 1f;
				AdventureScene.Instance.fade.transform.localPosition = pos;
			
				AdventureScene.Instance.Fade(FadeType.FadeOut, 1f);
			}
		}
		else
		{
			// overridenToSave is set by the menu's checkpoint flow, which copies the checkpoint
			// file from sourceSlot into the chosen slot and then loads that slot.
			if (menu.overridenToSave)
			{
				if (DebuggerLog.SaveGameSystem) Debug.Log("NORMAL CHECKPOINT GAME " + slot);

				// The current game is not saved when the target is the source slot itself.
				if (slot != menu.sourceSlot) AdventureScene.Instance.SaveGameNow(false);
				AdventureScene.Instance.AllowSaveGame = false;

				CopySaveGame(menu.sourceSlot, slot);
				slotToLoad = slot;
				

				menu.overridenToSave = false;
				menu.sourceSlot = -1;
				
				Debug.Log("LOAD CHECKPOINT SAVE AFTER COPY");
				
				AdventureScene.Instance.ResumeGame();
				AdventureScene.Instance.DisableInput();
			
				AdventureScene.Instance.fade.FadeFinished += OnFadeFinishedLoadGame;
				Vector3 pos = AdventureScene.Instance.fade.transform.localPosition;
				pos.z = 1f;
				AdventureScene.Instance.fade.transform.localPosition = pos;
			
				AdventureScene.Instance.Fade(FadeType.FadeOut, 1f);
			}
			else
			{
				// The previous slot is remembered so that, if saving into the new slot returns
				// false, that slot's file is copied into the new one.
				int lastSaveGameSlot = ViolettPlayerPrefs.LastSaveGameSlot;
				
				ViolettPlayerPrefs.LastSaveGameSlot = slot;
				if (!AdventureScene.Instance.SaveGameNow(false))
				{
					MoveSaveGame(lastSaveGameSlot, slot);
				}
				
				AdventureScene.Instance.DisableInput();
				AdventureScene.Instance.gameUI.pause.BackToOptionsFromLoadSave();
			}
		}
	}

	private void CopySaveGame(int src, int dst)
	{
		string srcPath = Platform.Current.GetSaveGameFilePath(src, false);
		string dstPath = Platform.Current.GetSaveGameFilePath(dst, false);
		
		Platform.Current.CopyFile(srcPath, dstPath);
	}

	private void OnFadeFinishedLoadGame(FadeType fadeType)
	{
		AdventureScene.Instance.fade.FadeFinished -= OnFadeFinishedLoadGame;
		
		if(fadeType == FadeType.FadeOut)
		{
			AdventureScene.Instance.AllowSaveGame = false;
			// For a checkpoint slot the second argument is 0; for any other slot it is the slot
			// itself.
			AdventureManager.Instance.LoadGame(slotToLoad, menu.SaveGames[slotToLoad].isCheckpoint?0:slotToLoad);
			Application.LoadLevel("loading");
		}
	}

	private void MoveSaveGame(int srcSlot, int dstSlot)
	{
		// Equal or negative slot numbers copy nothing.
		if(srcSlot == dstSlot || srcSlot<0 || dstSlot<0) return;
		string srcPath = Platform.Current.GetSaveGameFilePath(srcSlot, false);
		string dstPath = Platform.Current.GetSaveGameFilePath(dstSlot, false);
		
		Platform.Current.CopyFile(srcPath, dstPath);
	}

	private void OnFadeFinished(FadeType fadeType)
	{
		AdventureScene.Instance.fade.FadeFinished -= OnFadeFinished;
		
		if(fadeType == FadeType.FadeOut)
		{
			Application.LoadLevel("loading");
		}
	}
}
