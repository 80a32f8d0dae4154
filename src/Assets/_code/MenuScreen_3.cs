/*
 * Scrolling list of save slots used either to load or to start a new game. Initialize matches
 * slotData to menuScene.SaveGames by destroying extras or cloning the last slot, and routes each
 * slot's ButtonBase plus slotSliderParent to shared click and drag handlers. Scrolling moves
 * slotPosition's local y between sliderMin and sliderMax: drags pull it toward startPosition +
 * delta, wheel and released drags set speed, and Update applies this before UpdateSlots refreshes
 * slots, arrows and marker. A click without movement focuses a slot and shows loadGame;
 * SelectAutosaveForCheckpoint scrolls to a free slot in new-game mode, which BackFromLoad undoes.
 */
using UnityEngine;
using System;
using System.Collections;

public class MenuScreen_3 : MenuScreen {
	private enum Buttons {
		Back,
	}
	
	public enum Mode {
		Load,
		NewGame
	}
	
	public const float WHEEL_SPEED = 100;
	
	/// <summary>
	/// Slot whose panel is open, or -1 when none is focused.
	/// </summary>
	public int focusedId = -1;
	
	public Mode mode;
	
	/// <summary>
	/// Scroll range for slotPosition's local y; sliderMin stays 0, Initialize replaces sliderMax,
	/// and sliderTick is the spacing between slots.
	/// </summary>
	private float sliderMin;
	private float sliderMax = 87.4f;
	private float sliderTick = 4.6f;
	
	public MenuLoadGame loadGame;
	public GameObject[] arrows;
	[System.NonSerialized]
	public ButtonBase[] slotSlider;
	public ButtonBase slotSliderParent;
	
	public SlotData[] slotData;
	
	public Transform slotPosition;
	public Transform leftScissor;
	public Transform rightScissor;
	
	public SpriteText[] titleText;
	
	public GameObject separator1;
	public GameObject separator2;
	
	[System.NonSerialized]
	public bool overridenToSave;
	
	/// <summary>
	/// Starts at a value no slot uses so the first UpdateSlots always places the marker.
	/// </summary>
	private int selectedSlot = -1000;

	public Camera slotCamera;
	public Transform selection;
	
	public ButtonBase draggedSlot;
	
	public int slot = 0;
	
	/// <summary>
	/// foundSlot is the free slot picked for a checkpoint and checkpointSlot the slot passed to
	/// SelectAutosaveForCheckpoint; -1 means that flow is inactive.
	/// </summary>
	[System.NonSerialized]
	public int foundSlot = -1;
	[System.NonSerialized]
	public int checkpointSlot = -1;

	public override void Initialize()
	{
		CameraCourtains.Instance.SetCamera(slotCamera);
		selection.gameObject.SetActive(true);
		
		base.Initialize();
		
		// Extra slot objects are deactivated and destroyed, then the array shrinks to the save
		// game count.
		if(slotData.Length > menuScene.SaveGames.Length)
		{
			for(int i=menuScene.SaveGames.Length;i<slotData.Length;i++)
			{
				slotData[i].gameObject.SetActive(false);
				Destroy(slotData[i].gameObject);
			}
			
			Array.Resize<SlotData>(ref slotData, menuScene.SaveGames.Length);
		}
		else if(slotData.Length < menuScene.SaveGames.Length)
		{
			// Missing slots are cloned from the last existing one and positioned by CloneSlot.
			int id = slotData.Length-1;
			
			Array.Resize<SlotData>(ref slotData, menuScene.SaveGames.Length);
			
			for(int i=id+1;i<slotData.Length;i++)
			{
				slotData[i] = CloneSlot(slotData[id],i);
			}
		}
		
		
		// One tick per save game plus one; 30 saves give 4.6 × 31 = 142.6.
		sliderMax = sliderTick * (menuScene.SaveGames.Length+1);
		
		slotSlider = new ButtonBase[slotData.Length];
		for(int i=0;i<slotData.Length;i++)
		{
			slotSlider[i] = slotData[i].gameObject.GetComponent<ButtonBase>();
			
			if(slotData[i].slotSprite != null) slotData[i].slotSprite.CloneMesh(false);
		}
		
		for(int i=0;i<slotData.Length;i++)
		{
			slotData[i].Init(this);
			
			slotSlider[i].OnClick += new OnButtonClick(OnSlotClick);
			slotSlider[i].OnDrag += new OnButtonDrag(OnSlotSlider);
		}
		
		// separator2 stays only with 30 or more slots, where CloneSlot adds its second gap.
		if(slotData.Length < 30)
		{
			separator2.SetActive(false);
		}
		
		// Drags starting on the parent scroll the list; Array.IndexOf finds no slot for it, so its
		// clicks only end a drag.
		slotSliderParent.OnDrag += new OnButtonDrag(OnSlotSlider);
		slotSliderParent.OnClick += new OnButtonClick(OnSlotClick);
		
		button[(int)Buttons.Back].OnClick += new OnButtonClick(Button_Back);
	}

	public override void OnEnter()
	{
		base.OnEnter();
		
		switch(mode)
		{
			case Mode.NewGame:
			{
				foreach(var text in titleText)
				{
					text.localizedId = "M_NewGame";
					text.UpdateLocalizedString();
				}
				
				break;
			}
			case Mode.Load:
			{
				foreach(var text in titleText)
				{
					text.localizedId = "M_LoadGame";
					text.UpdateLocalizedString();
				}
				
				loadGame.dataText.localizedId = "M_LoadQuestion";
				loadGame.dataText.UpdateLocalizedString();
				break;
			}
		}
		
		// Slot i shows save game i; both arrays have equal length after Initialize.
		for(int i=0;i<menuScene.SaveGames.Length;i++)
		{
			slotData[i].LoadData( menuScene.SaveGames[i] );
		}
		
		// Each entry starts at the top with no drag, speed or focus left over.
		slotPosition.localPosition = new Vector3(slotPosition.localPosition.x, 0, slotPosition.localPosition.z);
		startPosition = slotPosition.localPosition.y;
		
		arrows[0].SetActive(false);
		arrows[1].SetActive(true);
		
		slot = 2;
		
		focusedId = -1;
		
		delta = 0;
		speed = 0;
		inertia = 0;
		
		draggedSlot = null;
		dragging = false;
		
		loadGame.LocalizateYesNo();
		loadGame.Hide();
		
		SlidersEnabled(true);
		
		UpdateSlots();
		
		// Picks the first slot whose saveInfo is set and has no save, else slot 0;
		// MakeSureSlotVisible resets the scroll to 0 whatever the id.
		if( mode == Mode.NewGame)
		{
			int id = 0;
			for(int i=0;i<slotData.Length;i++)
			{
				if(slotData[i].saveInfo != null &&
					!slotData[i].saveInfo.exists)
				{
					id = i;
					break;
				}
			}
			
			MakeSureSlotVisible(id);
			SlotCliked(id);
		}
	}
	
	public float GetSlotPos(int slotId)
	{
		// Slots 0 and 1 map to tick × id, later ones to tick × (id - 1), clamped to the range;
		// slot 5 gives 4.6 × 4 = 18.4.
		var target = sliderTick*Mathf.Clamp(((slotId < 2) ? slotId : slotId-1),0,100);
		
		target = Mathf.Clamp(target, sliderMin, sliderMax);
		
		return target;
	}
	
	public void MakeSureSlotVisible(int slotId)
	{
		slotPosition.localPosition = new Vector3(slotPosition.localPosition.x, 0, slotPosition.localPosition.z);
	}
	
	private SlotData CloneSlot(SlotData source, int index)
	{
		GameObject slot = Instantiate(source.gameObject) as GameObject;
		slot.transform.parent = source.gameObject.transform.parent;
		
		// y drops 4.6 per index, 2 more from index 10 and from 30, and rises 4.6 from 22 and from
		// 29. Index 25 gives -115 - 2 + 4.6 = -112.4. Indices 22 and 29 land on the y of the slot
		// before them and are deactivated.
		float value = index * -4.6f;
		
		if(index >= 10) value -= 2.0f;
		if(index >= 30) value -= 2.0f;
		
		if(index >= 22) value += 4.6f;
		if(index >= 29) value += 4.6f;
		if(index == 22) slot.SetActive(false);
		if(index == 29) slot.SetActive(false);
		
		slot.transform.localPosition = new Vector3(0,value,0);
		slot.transform.localRotation = Quaternion.identity;
		slot.name = "SLOT_" + index;
		
		SlotData sSlot = slot.GetComponent<SlotData>();
		sSlot.slotId = index;
		
		if(sSlot.slotSprite != null) sSlot.slotSprite.CloneMesh(false);
		
		return sSlot;
	}
	
	public override void OnExit()
	{
		base.OnExit();
	}
	
	private void UpdateWheel()
	{
		// Wheel input is ignored while the list or TraceCollider is disabled.
		if( !slotSliderParent.IsButtonEnabled ) return;
		if( !TraceCollider.Instance.IsEnabled ) return;
		
		float input = Input.GetAxis ("Mouse ScrollWheel");
		if( !Mathf.Approximately( input, 0f) )
		{
			// The wheel adds to speed, not position, so Update turns it into a decaying glide; a
			// positive axis value lowers y.
			speed -= input * WHEEL_SPEED;
		}
	}
	
	protected override void Update ()
	{
		base.Update ();
		
		UpdateWheel();
		
		float valid=0f;
		// Free mode lerps speed toward 0 by Time.deltaTime × 3 and moves by it; drag mode eases
		// toward startPosition + delta at rate 5. Both clamp to the range.
		if(!dragging)
		{
			speed = Mathf.Lerp(speed, 0, Time.deltaTime * 3);
			
			valid = slotPosition.localPosition.y + Time.deltaTime * speed;
			valid = Mathf.Clamp(valid, sliderMin, sliderMax);
			slotPosition.localPosition = new Vector3(slotPosition.localPosition.x, valid, slotPosition.localPosition.z);
		}
		else
		{
			valid = Mathf.Lerp(slotPosition.localPosition.y, startPosition + delta, Time.deltaTime*5f);
			valid = Mathf.Clamp(valid, sliderMin ,sliderMax);
			slotPosition.localPosition = new Vector3(slotPosition.localPosition.x, valid, slotPosition.localPosition.z);
		}
		
		UpdateSlots();
	}
	
	/// <summary>
	/// delta is the touch y offset since startTouch, inertia a smoothed per-call change of delta,
	/// and moved marks a drag long enough to cancel a click.
	/// </summary>
	private float delta = 0;
	private float lastDelta = 0;
	private float inertia = 0;
	private float speed = 0;
	private bool moved = false;
	private bool dragging = false;
	private float startPosition;
	private float startTouch;

	public void OnSlotClick(InputPhase inputPhase, ButtonBase button)
	{
		switch(inputPhase)
		{
		case InputPhase.InputBegan:
			{
				break;
			}
		case InputPhase.InputEnded:
			{
				int slot = -1;
				
				// Clicks on slotSliderParent give -1 and select nothing.
				slot = Array.IndexOf(slotSlider, button);
				
				draggedSlot = null;
				dragging = false;
				
				// A release after movement turns inertia into glide speed (× 0.8 /
				// smoothDeltaTime) instead of selecting.
				if(moved)
				{
					speed = inertia * 0.8f/Time.smoothDeltaTime;
					return;
				}
				
				if(slot > -1)
				{
					SlotCliked(slot);
				}
				break;
			}
		}
	}
	
	private void SlotCliked(int id)
	{
		// New-game mode rejects virtual and checkpoint slots; load mode focuses only existing
		// saves.
		if(menuScene.SaveGames[id].isVirtual || menuScene.SaveGames[id].isCheckpoint)
		{
			if( mode == Mode.NewGame )
			{
				return;
			}
		}
		
		if(menuScene.SaveGames[id].exists || mode == Mode.NewGame)
		{
			if(focusedId != id)
			{
				FocusOff();
				
				slotData[id].FocusOn();
				
				if( mode == Mode.NewGame )
				{
					if( menuScene.SaveGames[id].exists )
					{
						loadGame.dataText.localizedId = "M_Overwrite";
						loadGame.dataText.UpdateLocalizedString();
					}
					else
					{
						loadGame.dataText.localizedId = "M_UseSlot";
						loadGame.dataText.UpdateLocalizedString();
					}
				}
				
				// A slot at or below world y 0 gets the panel one tick above, otherwise one tick
				// below; slots 10 and 9 add 2, the size of the gap CloneSlot inserts from index
				// 10.
				if(slotData[id].gameObject.transform.position.y <= 0 )
				{
					loadGame.Show( true, 
						slotData[id].gameObject.transform.localPosition.y + sliderTick + ((id == 10)?2: 0));
				}
				else
				{
					loadGame.Show( false, 
						slotData[id].gameObject.transform.localPosition.y - sliderTick - ((id==9)?2:0));
				}
				focusedId = id;
			}
		}
	}
	
	public void FocusOff()
	{
		if(focusedId > -1)
		{
			slotData[focusedId].FocusOff();
			focusedId = -1;
		}
	}
	
	public void SlidersEnabled(bool state)
	{
		for(int i=0;i<slotSlider.Length;i++)
			slotSlider[i].SetEnable(state); 
		slotSliderParent.SetEnable(state);
	}
	
	public bool AreSlidersEnabled()
	{
		return slotSliderParent.IsButtonEnabled;
	}

	public void Button_Back( InputPhase inputPhase, ButtonBase button )
	{	
		if( inputPhase != InputPhase.InputBegan ) return;
		
		if(button != null) button.OnFocusOff();
		
		if ( !BackFromLoad() )
		{
			menuScene.EnableInput();
		}
		else
		{
			ChangeScreenAfter( ViolettMenuScene.MenuScreens.Main );
		}
	}
	
	public void OnSlotSlider( Vector3 position, ButtonBase button )
	{
		// The first call of a gesture records start position and touch and clears motion; later
		// calls compute the offset.
		if(!dragging)
		{
			draggedSlot = button;
			
			startPosition = slotPosition.localPosition.y;
				
			startTouch = position.y;
			
			delta = 0;
			lastDelta = 0;
			inertia = 0;
			speed = 0;
			
			moved = false;
			
			dragging = true;
		}
		else
		{
			float y = position.y;
			
			delta = y - startTouch;
			
			inertia = Mathf.Lerp(inertia, (delta-lastDelta), Time.deltaTime * 5);
			
			lastDelta = delta;
			
			// Nearest slot for the scroll: y 10 gives round(2.17) = 2.
			slot = (int)Mathf.Round(slotPosition.localPosition.y/(sliderTick));
		
			// Moving over 0.2 from the drag start drops focus and marks the gesture as a drag.
			if(Mathf.Abs(startPosition - slotPosition.localPosition.y) > 0.2f)
			{
				if(focusedId > -1)
				{
					slotData[focusedId].FocusOff();
					focusedId = -1;
				}
				moved = true;
			}
		}
	}
	
	private void UpdateSlots()
	{
		for(int i=0;i<slotData.Length;i++)
		{
			slotData[i].UpdateSlot();
		}
		
		// arrows[0] hides at or below 2.375 ticks (10.925), arrows[1] at or above 6.625 ticks
		// (30.475).
		if(slotPosition.localPosition.y <= (sliderTick*2)+(sliderTick * 0.375f))
		{
			SetArrow(0, false);
		}
		else
		{
			SetArrow(0, true);
		}
		
		if(slotPosition.localPosition.y >= (sliderTick*7)-(sliderTick * 0.375f))
		{
			SetArrow(1, false);
		}
		else
		{
			SetArrow(1, true);
		}
		
		// Re-parented only when LastSaveGameSlot changes: it sits on that slot's first child at a
		// fixed offset and is hidden for out-of-range values such as -1.
		if(selectedSlot != ViolettPlayerPrefs.LastSaveGameSlot)
		{
			selectedSlot = ViolettPlayerPrefs.LastSaveGameSlot;
			if(selectedSlot >= 0 && selectedSlot < slotData.Length)
			{
				selection.parent = slotData[selectedSlot].transform.GetChild(0);
				selection.localPosition = new Vector3(-12.97f,0, -1);
				
				if(!selection.gameObject.activeSelf)
				{
					selection.gameObject.SetActive(true);
				}
			}
			else if(selection.gameObject.activeSelf)
			{
				selection.gameObject.SetActive(false);
			}
		}
		
		
		// Alpha follows the slot's Alfa on every call.
		if(selectedSlot >= 0 && selectedSlot < slotData.Length)
		{
			var c = selection.renderer.material.color;
			c.a = slotData[selectedSlot].Alfa;
			selection.renderer.material.color = c;
		}
	}
	
	private void SetArrow(int id, bool state)
	{
		if(arrows[id].activeSelf != state) arrows[id].SetActive(state);
	}
	
	public override void GoBack()
	{
		base.GoBack();
		
		if( menuScene.IsInputEnabled() )
		{
			// With sliders disabled, back goes to loadGame's No handler instead of leaving.
			if( AreSlidersEnabled() )
			{
				Button_Back( InputPhase.InputBegan, null);
			}
			else
			{
				loadGame.Button_No( InputPhase.InputBegan, null );
			}
		}
	}
	
	public void SelectAutosaveForCheckpoint( int slot )
	{
		// First slot with saveInfo that has no save and is not a checkpoint, falling back to 0.
		int foundId = 0;
		for(int i = 0; i < slotData.Length; ++i )
		{
			if( slotData[i].saveInfo != null && 
				!slotData[i].saveInfo.exists && 
				!slotData[i].saveInfo.isCheckpoint )
			{
				foundId = i;
				break;
			}
		}
		
		checkpointSlot = slot;
		foundSlot = foundId;
		
		menuScene.DisableInput();
		
		// Stopping first keeps a single ScrollTo running if called mid-scroll.
		StopCoroutine("ScrollTo");
		StartCoroutine("ScrollTo");
	}
	
	IEnumerator ScrollTo()
	{
		// Input stays off while y eases toward the target at rate 8, snapping within 0.1; one more
		// frame passes before input returns and the slot is clicked in new-game mode.
		float targetY = GetSlotPos(foundSlot);
		
		while(true)
		{
			var y = Mathf.Lerp(slotPosition.localPosition.y,targetY, Time.deltaTime * 8.0f);
				
			y = Mathf.Clamp(y, sliderMin, sliderMax);
			
			bool finished = Mathf.Abs(y-targetY) < 0.1f;
			
			if( finished) 
			{
				y = targetY;
			}
			
			slotPosition.localPosition = new Vector3(slotPosition.localPosition.x,y,slotPosition.localPosition.z);
			
			UpdateSlots();
			
			yield return 0;
			
			if(finished)
			{
				menuScene.EnableInput();
				
				SetMode(Mode.NewGame);
				SlotCliked(foundSlot);
				
				yield break;
			}
		}
	}
	
	private bool BackFromLoad()
	{
		// A pending checkpoint flow returns to load mode and yields false, so Button_Back stays
		// and re-enables input; true sends it to the main screen.
		if( checkpointSlot >= 0 )
		{
			checkpointSlot = -1;
			foundSlot = -1;
			SetMode( Mode.Load );
			
			if( focusedId >= 0 )
			{
				loadGame.Hide();
				FocusOff();
				SlidersEnabled( true );
			}
			
			return false;
		}
		
		return true;
	}
	
	private void SetMode( Mode mode )
	{
		this.mode = mode;
		
		// New-game mode disables virtual and checkpoint slots; load mode re-enables them and
		// restores the load question.
		switch( mode )
		{
		case Mode.NewGame:
			{
				foreach(var text in titleText)
				{
					text.localizedId = "M_NewGame";
					text.UpdateLocalizedString();
				}
				
				for(int i=0;i<slotData.Length;i++)
				{
					if(menuScene.SaveGames[i].isVirtual || 
						menuScene.SaveGames[i].isCheckpoint)
					{
						slotData[i].DisableSlot();
						slotData[i].UpdateSlot();
					}
				}
			}
			break;
			
		case Mode.Load:
			{
				foreach(var text in titleText)
				{
					text.localizedId = "M_LoadGame";
					text.UpdateLocalizedString();
				}
				
				loadGame.dataText.localizedId = "M_LoadQuestion";
				loadGame.dataText.UpdateLocalizedString();
				
				for(int i=0;i<slotData.Length;i++)
				{
					if(menuScene.SaveGames[i].isVirtual || 
						menuScene.SaveGames[i].isCheckpoint)
					{
						slotData[i].EnableSlot();
						slotData[i].UpdateSlot();
					}
				}
			}
			break;
		}
	}
}
