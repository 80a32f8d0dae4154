/*
 * A scrollable list of save-game slots, used both to load a game and to choose a slot to save
 * into. RescanSaveGamesInfo builds the slot data and matching slot widgets, cloning or destroying
 * widgets so both arrays have the same length. MoveIn and MoveOut slide the list in and out and
 * must be called in pairs, since they add and remove the drag and click handlers. Each frame,
 * Update either animates the list toward targetPos or, while the list is Playing, applies
 * dragging, inertia and the mouse wheel. Clicking a slot opens the GuiLoadGame panel. The
 * checkpoint path (SelectAutosaveForCheckpoint, OnCheckPointActivateQuestion, ShouldClose,
 * OnUnPausePressed) temporarily switches to ChangeSlot mode, with overridenToSave set, until it is
 * confirmed or cancelled.
 */
using System;
using UnityEngine;

public class GuiLoadSave : MonoBehaviour
{
	public enum Mode { LoadGame, ChangeSlot };
	/// <summary>
	/// Invisible means hidden off-screen, NonInteractive means easing toward targetPos, and Playing
	/// means the user can scroll.
	/// </summary>
	public enum LoadSaveState { Invisible, NonInteractive, Playing }

	/// <summary>
	/// Starts at a value that is not a slot index, so the selection marker is placed on the first
	/// UpdateSlots call that sees a differing LastSaveGameSlot.
	/// </summary>
	private int selectedSlot = -1000;

	public LoadSaveState state;

	public Mode mode;

	public GameObject Sloty;
	public GuiLoadGame loadGame;

	public Transform selection;

	private Vector3 targetPos;

	private bool dragging = false;
	private float speed = 0;
	private float startPosition = 0;
	public float srcollMult = 1;

	public GameObject separator1;
	public GameObject separator2;

	private float deltaTime = 0.3f;
	public float border = 9;
	public float borderSize = 0.3f;

	private float sliderMin = 0;
	/// <summary>
	/// Scroll range of the list's y position; RescanSaveGamesInfo sets the upper limit from the
	/// slot count. sliderTick is the height of one slot row.
	/// </summary>
	private float sliderMax = 87.4f;
	private float sliderTick = 4.6f;

	[NonSerialized]
	public bool overridenToSave = false;

	public int focusedId = -1;

	private float lastTime = 0;

	public GameObject[] arrows;

	public int slot = 2;

	public const float WHEEL_SPEED = 100f;

	public SpriteText[] titleText;

	private float delta = 0;

	private float lastDelta = 0;

	private float inertia = 0;

	private bool moved = false;
	private float startTouch;
	public ButtonBase draggedSlot;

	void Awake()
	{
		state = LoadSaveState.Invisible;

		targetPos = Sloty.transform.localPosition;
		
		selection.gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update()
	{
		float time = Time.realtimeSinceStartup;
		// Real time is used so scrolling still works while game time is paused; clamping the frame
		// step to 0.3 s stops a long frame from jumping the list.
		deltaTime = Mathf.Clamp (time - lastTime, 0f, 0.3f);
		lastTime = time;

		UpdateWheel ();
		
		if (state == LoadSaveState.Playing)
		{
			float position = 0f;
			if (!dragging)
			{
				// When the list is released, speed decays toward zero and moves the list until the
				// decay stops it, giving a fling that settles at the clamped range.
				speed = Mathf.Lerp(speed, 0, deltaTime * 3f);
				position = Sloty.transform.localPosition.y + deltaTime * speed;
				position = Mathf.Clamp(position, sliderMin, sliderMax);
				Sloty.transform.localPosition = new Vector3 (Sloty.transform.localPosition.x, position, Sloty.transform.localPosition.z);
			}
			else
			{
				// While dragging, the list eases toward the drag-start position plus the scaled
				// finger offset instead of snapping to it.
				position = Mathf.Lerp (Sloty.transform.localPosition.y, startPosition + delta, deltaTime * 5f);
				position = Mathf.Clamp(position, sliderMin, sliderMax);
				Sloty.transform.localPosition = new Vector3 (Sloty.transform.localPosition.x, position, Sloty.transform.localPosition.z);
			}
			
			UpdateSlots();
		}
		else if(state == LoadSaveState.NonInteractive)
		{
			Sloty.transform.localPosition = Vector3.Lerp(Sloty.transform.localPosition, targetPos, deltaTime * 8f);
			
			// A squared distance below 0.01 means within 0.1 units; the list then snaps in place.
			// A target below sliderMin (the -20 used by MoveIn and MoveOut) means the list has
			// left the screen.
			if((Sloty.transform.localPosition - targetPos).sqrMagnitude < 0.01f)
			{
				Sloty.transform.localPosition = targetPos;
				state = targetPos.y < sliderMin ? LoadSaveState.Invisible : LoadSaveState.Playing;

				// A checkpoint question waiting for the scroll is asked only after the list has
				// reached the chosen slot.
				if (checkpointSlot >= 0)
				{
					OnCheckPointActivateQuestion(checkpointSlot, foundSlot);
					checkpointSlot = -1;
					foundSlot = -1;
				}
			}
			UpdateSlots();
		}
	}

	private void UpdateWheel()
	{
		// The wheel is ignored while the panel has disabled the sliders or while TraceCollider is
		// disabled.
		if (!slotSliderParent.IsButtonEnabled || !TraceCollider.Instance.IsEnabled)
		{
			return;
		}

		float val = Input.GetAxis("Mouse ScrollWheel");

		if (!Mathf.Approximately(val, 0))
		{
			speed -= val * WHEEL_SPEED;
		}
	}

	private void SetArrow(int id, bool state)
	{
		if(arrows[id].activeSelf != state)
		{
			arrows[id].SetActive(state);
		}
	}

	private void UpdateSlots()
	{
		for (int i = 0; i < slotData.Length; i ++)
		{
			slotData[i].UpdateSlot();
		}
		// The up arrow hides within 2.375 rows of the top, which is 10.925 units with a 4.6 tick.
		// The down arrow hides within 0.375 rows of row n - 2.
		if(Sloty.transform.localPosition.y <= sliderTick * 2 + sliderTick * 0.375f)
		{
			SetArrow (0, false);
		}
		else
		{
			SetArrow (0, true);
		}
		if (Sloty.transform.localPosition.y >= sliderTick * (slotData.Length - 2) - sliderTick * 0.375f)
		{
			SetArrow (1, false);
		}
		else
		{
			SetArrow (1, true);
		}

		if (selectedSlot != ViolettPlayerPrefs.LastSaveGameSlot)
		{
			selectedSlot = ViolettPlayerPrefs.LastSaveGameSlot;
			if (selectedSlot >= 0 && selectedSlot < slotData.Length)
			{
				// The marker is reparented under the last-used slot's first child, so it scrolls
				// with that slot; its alpha then follows that slot's Alfa every frame.
				selection.parent = slotData [selectedSlot].transform.GetChild (0);
				selection.localPosition = new Vector3 (-10.6f, 0f, -1f);
				if (!selection.gameObject.activeSelf)
				{
					selection.gameObject.SetActive(true);
				}
			}
			else if(selection.gameObject.activeSelf)
			{
				selection.gameObject.SetActive(false);
			}
		}
		if (selectedSlot >= 0 && selectedSlot < slotData.Length)
		{
			Color c = selection.renderer.material.color;
			c.a = slotData[selectedSlot].Alfa;
			selection.renderer.material.color = c;
		}
	}
	
	public void MoveIn()
	{
		switch (mode)
		{
		case Mode.ChangeSlot:
			for (int i= 0; i < titleText.Length; i ++)
			{
				titleText[i].localizedId = "M_ChangeSlot";
				titleText[i].UpdateLocalizedString();
			}
			break;
		case Mode.LoadGame:
			for (int i= 0; i < titleText.Length; i ++)
			{
				titleText[i].localizedId = "M_LoadGame";
				titleText[i].UpdateLocalizedString();
			}
			loadGame.dataText.localizedId = "M_LoadQuestion";
			loadGame.dataText.UpdateLocalizedString();
			break;
		}

		// slotData must be at least as long as SaveGames here, which RescanSaveGamesInfo ensures.
		for (int i = 0; i < SaveGames.Length; i ++)
		{
			slotData [i].LoadData (SaveGames [i]);

		}
		targetPos.y = -20f;

		Camera cam = AdventureScene.Instance.gameUI.cam;
		// Half the orthographic width is the camera's right edge in its own space; it is then
		// converted into the coordinates of Sloty's parent.
		targetPos.x = cam.orthographicSize * cam.aspect;
		targetPos.x = Sloty.transform.parent.InverseTransformPoint(cam.transform.TransformPoint(targetPos)).x;

		Sloty.transform.localPosition = new Vector3(targetPos.x, targetPos.y, Sloty.transform.localPosition.z);

		startPosition = Sloty.transform.localPosition.y;

		arrows[0].SetActive(false);
		arrows[1].SetActive(true);

		slot = 2;

		focusedId = -1;

		delta = 0;
		speed = 0;
		inertia = 0;
		draggedSlot = null;
		dragging = false;

		loadGame.LocalizateYesNo ();
		loadGame.Hide();
		SlidersEnabled(true);
		UpdateSlots ();
		
		for (int i = 0; i < slotData.Length; i++)
		{
			slotSlider[i].OnClick += OnSlotClick;
			slotSlider[i].OnDrag += OnSlotSlider;
		}
		slotSliderParent.OnDrag += OnSlotSlider;
		slotSliderParent.OnClick += OnSlotClick;
		state = LoadSaveState.NonInteractive;
		lastTime = Time.realtimeSinceStartup;

		// The list starts at y = -20, and with state NonInteractive, Update eases it up to y = 0.
		targetPos.y = 0f;
	}

	public void MakeSureSlotVisible(int slotId)
	{
		Sloty.transform.localPosition = new Vector3(Sloty.transform.localPosition.x, GetSlotPos(slotId), Sloty.transform.localPosition.z);
	}

	public float GetSlotPos(int slotId)
	{
		// Slots 0 and 1 map straight to rows, and later slots move up one row. For example, slot 5
		// gives 4 × 4.6 = 18.4.
		float cliped = sliderTick * Mathf.Clamp((slotId < 2 ? slotId : slotId - 1), 0, 100);
		cliped = Mathf.Clamp(cliped, sliderMin, sliderMax);
		return cliped;
	}
	
	public void MoveOut()
	{
		state = LoadSaveState.NonInteractive;
		lastTime = Time.realtimeSinceStartup;
		targetPos.y = -20f;
		for (int i = 0; i < slotData.Length; i++)
		{
			slotSlider[i].OnClick -= OnSlotClick;
			slotSlider[i].OnDrag -= OnSlotSlider;
		}
		slotSliderParent.OnDrag -= OnSlotSlider;
		slotSliderParent.OnClick -= OnSlotClick;
	}

	public void OnSlotClick(InputPhase inputPhase, ButtonBase button)
	{
		switch (inputPhase)
		{
		case InputPhase.InputBegan:
			break;
		case InputPhase.InputEnded:
			int id = -1;
			// A click on the list background gives -1 because that button is not in slotSlider, so
			// it only ends the drag.
			id = System.Array.IndexOf(slotSlider, button);

			draggedSlot = null;

			dragging = false;
			if (moved)
			{
				// A drag that moved the list turns the smoothed per-frame drag delta into a fling
				// speed instead of counting as a click.
				speed = inertia * 32f;
			}
			else if(id > -1)
			{
				SlotCliked(id);
			}
			break;
		}
	}

	private void SlotCliked(int id)
	{
		// In ChangeSlot mode, virtual and checkpoint slots cannot be chosen. In LoadGame mode,
		// only existing saves respond.
		if (SaveGames [id].isVirtual || SaveGames [id].isCheckpoint)
		{
			if(mode == Mode.ChangeSlot) return;
		}
		if(SaveGames[id].exists || (mode == Mode.ChangeSlot))
		{
			if(focusedId != id)
			{
				FocusOff();
				slotData[id].FocusOn();
				
				if (mode == Mode.ChangeSlot)
				{
					if (SaveGames[id].exists)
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
				
				// Slots in the lower part of the UI (y below 15) open the panel one row above them
				// with its up sprite; others open it one row below with its down sprite.
				if(AdventureScene.Instance.gameUI.transform.InverseTransformPoint(slotData[id].gameObject.transform.position).y < 15)
				{
					loadGame.Show(true, (slotData[id].gameObject.transform.localPosition.y + sliderTick));
				}
				else
				{
					loadGame.Show(false, (slotData[id].gameObject.transform.localPosition.y - sliderTick));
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
		for (int i = 0; i < slotSlider.Length; i++)
		{
			slotSlider[i].SetEnable(state);
		}
		slotSliderParent.SetEnable(state);
	}

	public bool AreSlidersEnabled()
	{
		return slotSliderParent.IsButtonEnabled;
	}

	public void OnSlotSlider(Vector3 position, ButtonBase button)
	{
		if (!dragging)
		{
			// The first drag event only records the starting points; later events turn the
			// finger's travel into delta.
			draggedSlot = button;
			startPosition = Sloty.transform.localPosition.y;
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
			float multip = srcollMult;

			float addPos = position.y;
			
			delta = (addPos - startTouch) * multip;
			inertia = Mathf.Lerp(inertia, delta - lastDelta, deltaTime * 5);
			lastDelta = delta;
			
			slot = (int)Mathf.Round(Sloty.transform.localPosition.y / sliderTick);
			
			// The list counts as moved once it has drifted more than 0.2 units, which clears focus
			// and turns the release into a fling.
			if(Mathf.Abs(startPosition - Sloty.transform.localPosition.y) > 0.2f)
			{
				if (focusedId > -1)
				{
					slotData[focusedId].FocusOff();
					focusedId = -1;
				}
				moved = true;
			}
		}
	}

	public ViolettMenuScene.SaveGameInfo[] SaveGames;

	public GuiSlotData[] slotData;

	public ButtonBase[] slotSlider;
	public ButtonBase slotSliderParent;
	
	public void RescanSaveGamesInfo()
	{
		// Layout: 10 regular slots, then 20 slots built with the flag set, then 20 more built from
		// a Location only in developer builds.
		int devSlotCount = AdventureManager.IsDeveloper? 20 : 0;
		SaveGames = new ViolettMenuScene.SaveGameInfo[10 + 20 + devSlotCount];
		for (int i = 0; i < 10 + 20; i++)
		{
			SaveGames [i] = new ViolettMenuScene.SaveGameInfo (i, i >= 10);
		}
		for (int i = 10 + 20; i < SaveGames.Length; i ++)
		{
			SaveGames [i] = new ViolettMenuScene.SaveGameInfo (i, (Location)(i - 10 - 20));
		}

		if(devSlotCount == 0)
		{
			separator2.SetActive(false);
		}

		for (int i = 0; i < SaveGames.Length; i ++)
		{
			SaveGames [i].Rescan ();
		}
		if (slotData.Length > SaveGames.Length)
		{
			for (int i = SaveGames.Length; i < slotData.Length; i ++)
			{
				slotData[i].gameObject.SetActive(false);
				UnityEngine.Object.Destroy(slotData[i].gameObject);
			}
			
			Array.Resize(ref slotData, SaveGames.Length);
		}
		else if (slotData.Length < SaveGames.Length)
		{
			// Missing widgets are cloned from the last existing one; CloneSlot gives each clone
			// its own position, name and slotId.
			int firstCloneId = slotData.Length - 1;
			Array.Resize(ref slotData, SaveGames.Length);
			for (int i = firstCloneId + 1; i < slotData.Length; i ++)
			{
				slotData[i] = CloneSlot(slotData[firstCloneId], i);
			}
		}

		// With 30 slots the list can scroll to 4.6 × 31 = 142.6.
		sliderMax = sliderTick * (SaveGames.Length + 1);

		slotSlider = new ButtonBase[slotData.Length];

		for(int i = 0; i < slotData.Length; i ++)
		{
			slotSlider[i] = slotData[i].gameObject.GetComponent<ButtonBase>();

			if ( slotData[i].slotSprite != null )
				slotData[i].slotSprite.CloneMesh(false);
		}

		for (int i=0; i < slotData.Length; i++)
		{
			slotData[i].Init(this);
		}

		for (int i = 0; i < SaveGames.Length; i ++)
		{
			slotData [i].LoadData (SaveGames [i]);
		}
	}

	private GuiSlotData CloneSlot(GuiSlotData source, int index)
	{
		GameObject newSlot = UnityEngine.Object.Instantiate(source.gameObject) as GameObject;
		newSlot.transform.parent = source.gameObject.transform.parent;
		// Rows are 4.6 units apart. Gaps of 2 come before indices 10 and 30. Indices 22 and 29 are
		// hidden, and later rows move up by 4.6 to close each hidden row. For example, index 25
		// sits at -115 - 2 + 4.6 = -112.4.
		float pos = index*(-4.6f);
		if (index >= 10)
		{
			pos-=2f;
		}
		if (index >= 30)
		{
			pos-=2f;
		}

		if (index >= 22)
		{
			pos+=4.6f;
		}
		if (index >= 29)
		{
			pos+=4.6f;
		}
		if (index == 22)
		{
			newSlot.SetActive(false);
		}
		if (index == 29)
		{
			newSlot.SetActive(false);
		}
		newSlot.transform.localPosition = new Vector3(0,pos,0);
		newSlot.transform.localRotation = Quaternion.identity;
		newSlot.transform.localScale = Vector3.one;
		newSlot.name = "SLOT_"+index;
		GuiSlotData newSlotScript = newSlot.GetComponent<GuiSlotData>();
		newSlotScript.slotId = index;

		if ( newSlotScript.slotSprite != null )
			newSlotScript.slotSprite.CloneMesh(false);

		return newSlotScript;
	}

	private int checkpointSlot = -1;
	private int foundSlot = -1;

	public void SelectAutosaveForCheckpoint(int slot)
	{
		int pos = 0;
		for (int i = 0; i < slotData.Length; i++)
		{
			if (slotData[i].saveInfo != null)
			{
				// The first slot with no save that is also not a checkpoint is chosen; if none is
				// found, slot 0 is used.
				if ((!slotData[i].saveInfo.exists) && (!slotData[i].saveInfo.isCheckpoint))
				{
					pos = i;
					break;
				}
			}
		}

		checkpointSlot = slot;
		foundSlot = pos;

		// The target is at least sliderMin, so when the scroll ends Update sets the state to
		// Playing and asks the checkpoint question.
		targetPos.y = GetSlotPos(pos);
		state = LoadSaveState.NonInteractive;
	}

	private void OnCheckPointActivateQuestion(int slot, int found)
	{
		sourceSlot = slot;
		overridenToSave = true;
		mode = Mode.ChangeSlot;
		for (int i= 0; i < titleText.Length; i ++)
		{
			titleText[i].localizedId = "M_ChangeSlot";
			titleText[i].UpdateLocalizedString();
		}
		for (int i = 0; i < slotData.Length; i++)
		{
			// Virtual and checkpoint slots are disabled while a checkpoint is being copied, so
			// only regular slots can be chosen as the target.
			if (SaveGames[i].isVirtual || SaveGames[i].isCheckpoint)
			{
				slotData[i].DisableSlot();
			}
		}

		SlotCliked(found);
	}

	[NonSerialized]
	public int sourceSlot = -1;

	public bool ShouldClose()
	{
		// Returns true when the menu may close. During a checkpoint copy, the first back press
		// only ends the copy and restores LoadGame mode, its texts and the disabled slots.
		if (!overridenToSave)
		{
			return true;
		}
		else
		{
			overridenToSave = false;
			sourceSlot = -1;
			mode = Mode.LoadGame;
			for (int i= 0; i < titleText.Length; i ++)
			{
				titleText[i].localizedId = "M_LoadGame";
				titleText[i].UpdateLocalizedString();
			}
			loadGame.dataText.localizedId = "M_LoadQuestion";
			loadGame.dataText.UpdateLocalizedString();
			for (int i = 0; i < slotData.Length; i++)
			{
				if (SaveGames[i].isVirtual || SaveGames[i].isCheckpoint)
				{
					slotData[i].EnableSlot();
				}
			}
			return false;
		}

	}

	public void OnUnPausePressed()
	{
		// Ends a pending checkpoint copy and re-enables its slots, but leaves the mode and title
		// texts as they are.
		if (!overridenToSave) return;

		overridenToSave = false;
		sourceSlot = -1;
		for (int i = 0; i < slotData.Length; i++)
		{
			if (SaveGames[i].isVirtual || SaveGames[i].isCheckpoint)
			{
				slotData[i].EnableSlot();
				slotData[i].UpdateSlot();
			}
		}
	}
}
