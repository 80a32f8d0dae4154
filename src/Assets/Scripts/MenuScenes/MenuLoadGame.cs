/*
 * Shows a yes/no confirmation panel for a save slot on the slot menu and carries out the chosen
 * load. Show places and opens the panel. Either button disables menu input and restarts the
 * AnimationFinished coroutine, which runs after 0.2 s. A yes answer then calls LoadGame for the
 * menu's focused slot. A no answer hides the panel and hands control back to the menu. LoadGame
 * picks between a virtual slot, a checkpoint slot, a normal save, copying a checkpoint into the
 * slot, or starting the intro movie.
 */
using UnityEngine;
using System.Collections;

public class MenuLoadGame : MonoBehaviour 
{
	public GameObject upSprite;
	public GameObject downSprite;
	public SpriteText dataText;
	public Button buttonNo;
	public Button buttonYes;
	
	public MenuScreen_3 menu;
	bool loadGame=false;
	
	public void Start () 
	{
		buttonNo.OnClick += Button_No;
		buttonYes.OnClick += Button_Yes;
	}	
	
	public void LocalizateYesNo () {
		// The yes and no buttons trade sides at x = ±2.5, depending on the current language; y and
		// z are kept.
		if(Localization.current.invertYesNo) {
			buttonYes.gameObject.transform.localPosition = new Vector3(2.5f, buttonYes.gameObject.transform.localPosition.y, buttonYes.gameObject.transform.localPosition.z);
			buttonNo.gameObject.transform.localPosition  = new Vector3(-2.5f, buttonNo.gameObject.transform.localPosition.y, buttonNo.gameObject.transform.localPosition.z);
		} else {
			buttonYes.gameObject.transform.localPosition = new Vector3(-2.5f, buttonYes.gameObject.transform.localPosition.y, buttonYes.gameObject.transform.localPosition.z);
			buttonNo.gameObject.transform.localPosition  = new Vector3(2.5f, buttonNo.gameObject.transform.localPosition.y, buttonNo.gameObject.transform.localPosition.z);
		}
	}
	
	public void Button_No(InputPhase inputPhase, ButtonBase button)
	{
		if(inputPhase != InputPhase.Pressed)
		{
			return;
		}
		
		// Stopping by name before starting means repeated presses leave only one pending
		// coroutine.
		StopCoroutine("AnimationFinished");
		StartCoroutine("AnimationFinished");
		
		loadGame = false;
		
		menu.menuScene.DisableInput();
	}
	
	public void Button_Yes(InputPhase inputPhase, ButtonBase button)
	{
		if(inputPhase != InputPhase.Pressed)
		{
			return;
		}
		
		StopCoroutine("AnimationFinished");
		StartCoroutine("AnimationFinished");
		
		loadGame = true;
		
		menu.menuScene.DisableInput();
	}
	
	IEnumerator AnimationFinished()
	{
		// The short delay lets the press feedback play before the panel closes or the load starts.
		yield return new WaitForSeconds(0.2f);
		if(loadGame)
		{
			LoadGame( menu.focusedId );
		}
		else
		{
			Hide();
			menu.FocusOff();
			menu.menuScene.EnableInput();
			menu.SlidersEnabled(true);
			// A checkpoint slot stored by LoadGame is passed on here so the menu can select its
			// autosave, then it is reset to -1 so it applies only once.
			if(checkpointSlot>=0){
				menu.SelectAutosaveForCheckpoint(checkpointSlot);
			} //if
			checkpointSlot = -1;
		} //if_else
	} //IEnumerator
	
	public void Show( bool up, float offset )
	{
		// Clears any earlier answer so a stale yes cannot carry over to this showing.
		loadGame = false;
		gameObject.SetActive(true);
		// offset sets the panel's y, and up picks which arrow sprite shows.
		transform.localPosition = new Vector3( transform.localPosition.x, offset, transform.localPosition.z);
		if(up == true)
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
	
	/// <summary>
	/// -1 means no checkpoint selection is pending.
	/// </summary>
	int checkpointSlot = -1; 
	private void LoadGame( int slot )
	{
		//SELECCIONANDO ENTRE DOS TIPOS DE MENU: LOAD O CONTINUE 
		if( menu.mode == MenuScreen_3.Mode.Load) //New Game OR Continue Game
		{
			if(menu.menuScene.SaveGames[slot].isVirtual)
			{
				if (DebuggerLog.SaveGameSystem)
				{
					Debug.Log("VIRTUAL LOAD GAME " + slot);
				}	
				// A virtual slot has no save data of its own; it only sets the game's location,
				// and 0 is recorded as the last slot.
				AdventureManager.Instance.SetLocation( Location.Menu, menu.menuScene.SaveGames[slot].location, Location.Menu);
				ViolettPlayerPrefs.LastSaveGameSlot = 0;
				
			}
			else if(menu.menuScene.SaveGames[slot].isCheckpoint)
			{
				if (DebuggerLog.SaveGameSystem)
				{
					Debug.Log("CHECKPOINT LOAD GAME " + slot);
				}
				
				// A checkpoint is not loaded directly; the no path of AnimationFinished runs
				// instead, so the panel closes and the menu moves to the autosave for this
				// checkpoint. The early return skips the Loading screen change below.
				checkpointSlot = slot;
				loadGame = false;
				
				StopCoroutine("AnimationFinished");
				StartCoroutine("AnimationFinished");	
				
				menu.menuScene.DisableInput();
				return;
			}
			else
			{
				if (DebuggerLog.SaveGameSystem)
				{
					Debug.Log("NORMAL LOAD GAME " + slot);
				}	
				
				int loadSlot = menu.menuScene.SaveGames[slot].index;
				
				// Checkpoint slots were handled above, so here locationToLoad equals loadSlot.
				int locationToLoad = menu.menuScene.SaveGames[slot].isCheckpoint ? 0 : loadSlot;
				
				AdventureManager.Instance.LoadGame(loadSlot, locationToLoad);
			}			
		}
		//SELECCIONANDO EL SINGLE MENU: LOAD 
		else if(menu.checkpointSlot>=0)
		{
			// The checkpoint's save file is copied over the chosen slot first, so the load that
			// follows reads the copied data.
			CopySaveGame(menu.checkpointSlot, slot);
			AdventureManager.Instance.LoadGame(slot, -1);
		}
		else //Backup Load From MOVIE
		{
			AdventureManager.Instance.MovieName = "Intro";
			AdventureManager.Instance.SetLocation( Location.Menu, Location.Movie,Location.Poczatek);
			ViolettPlayerPrefs.LastSaveGameSlot = slot;
		}
		
		// Every path that reaches here starts a load or a location change, so the menu moves on to
		// the Loading screen after its delay.
		menu.ChangeScreenAfter(ViolettMenuScene.MenuScreens.Loading );	
	}
	
	private void CopySaveGame(int src, int dst)
	{
		// Both paths come from the platform layer with the same flag, so the copy stays within one
		// kind of save location.
		string srcFile = Platform.Current.GetSaveGameFilePath(src, false);
		string dstFile = Platform.Current.GetSaveGameFilePath(dst, false);
		Platform.Current.CopyFile(srcFile, dstFile);
	}
}
