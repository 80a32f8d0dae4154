/*
 * Drives an interactive scene object. Awake gathers its graphics and broadcast colliders, and
 * OnInitialize subscribes to their touch and drag events. From then on, touches, swipes and drags
 * become cutscenes, variable changes and cursor locks. A swipe is recognised by an attached
 * SwipeDetector or by the item's own angle table, which compares the drag direction from the first
 * drag point against per-entry length thresholds and angle ranges. startDragging, dragging and
 * swipeSucces are shared by the input and drag handlers, so InputStarted must come before drag
 * updates and InputEnded closes the gesture.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdventureItem : BaseAdventureItem
{
	[Serializable]
	public class AngleData
	{
		public Vector3 pos1;
		public Vector3 pos2;
		public float length;
		public Color color;
		public string variable;
		public int varValue;
		public float minAngle;
		public float maxAngle;

		public AngleData()
		{
			pos1 = new Vector3(0.2f, 0f, 0f);
			pos2 = new Vector3(-0.2f, 0f, 0f);
			length = 1;
			color = Color.white;
		}
	}
	public GameObject[] Graphics;
	public BroadcastCollider[] Colliders;
	/// <summary>
	/// Filled on the first SetObjectVisible and reused afterwards, so renderers added later are not
	/// included.
	/// </summary>
	private Renderer[] _renderers;
	public GestureType gestureType;
	public SwipeDetector swipeDetector;

	public Vector3 rotationOffset = new Vector3(0, 0, 0);
	/// <summary>
	/// Euler form of rotationOffset, computed once in Awake and multiplied after every rotation
	/// given to SetRotation.
	/// </summary>
	private Quaternion rotOffset;

	public Animator animator;
	/// <summary>
	/// Set only for a lock taken by this item's swipe handling, so UnlockCursor is called only for
	/// a lock the item took itself.
	/// </summary>
	private bool cursorLocked;
	/// <summary>
	/// Separate flag for the lock made through SetCursorIvoke, toggled only by it and
	/// UnSetCursorIvoke.
	/// </summary>
	private bool _cursorL = false;
	public bool searchColliders = true;

	/// <summary>
	/// Set at InputStarted on a swipe item. The next drag event clears it and records the start
	/// point.
	/// </summary>
	private bool startDragging;
	private bool dragging;
	/// <summary>
	/// True once any route reports a successful swipe. InputEnded reads it to decide whether the
	/// swipe-fail path runs.
	/// </summary>
	private bool swipeSucces;
	private Vector3 startDragPosition;

    [HideInInspector]
	public List<AngleData> angleData;
    [HideInInspector]
	public List<string> angleNames;
    
    [HideInInspector]
    public bool canSwipeFail = false;
    [HideInInspector]
    public string swipeFailvariable;
    [HideInInspector]
    public int swipeFailvarValue = 0;
    [HideInInspector]
    public Vector3 vUp = new Vector3(0f, 1f, 0f);
    [HideInInspector]
    public Vector3 vForward = new Vector3(1f, 1f, 0f);

	protected virtual void Awake()
	{
		// With no graphics assigned, the item's own object becomes the master object returned by
		// GetMasterGameObject.
		if (Graphics.Length == 0)
		{
			Graphics = new GameObject[] { gameObject };
		}

		// A BroadcastCollider on this object wins. Otherwise every one found in the children is
		// used, which may be none.
		if (Colliders.Length == 0 && searchColliders)
		{
			BroadcastCollider coll = GetComponent<BroadcastCollider>();
			if (coll != null)
			{
				Colliders = new BroadcastCollider[] { coll };
			}
			else
			{
				Colliders = transform.GetComponentsInChildren<BroadcastCollider>();
			}
		}

		rotOffset = Quaternion.Euler(rotationOffset);
	}

	public override void OnInitialize()
	{
		base.OnInitialize();

		// Every collider reports touches. Those already in drag mode, or all of them on a swipe
		// item, are forced into drag mode with InsideDrag off and also feed AdventureItem_Drag.
		for (int i = 0; i < Colliders.Length; i++)
		{
			Colliders[i].Input += AdventureItem_Input;
            if(Colliders[i].Drag || gestureType == GestureType.Swipe)
            {
                Colliders[i].Drag = true;
                Colliders[i].InsideDrag = false;
			    Colliders[i].DragInput += AdventureItem_Drag;
            }
		}

		// The detector receives the same colliders and reports results back through the two swipe
		// callbacks.
		if (swipeDetector != null)
		{
			swipeDetector.Attach(Colliders);
			swipeDetector.SwipeSuccessCallbackEventHandler += SwipeSuccessCallbackEventHandler;
            swipeDetector.SwipeFailedCallbackEventHandler += SwipeFailedCallbackEventHandler;
		}
	}

	public override void UpdateCollidersHintCursor()
	{
		base.UpdateCollidersHintCursor();

		for (int i = 0; i < Colliders.Length; i++)
		{
			Colliders[i].cursor = hint;
		}
	}

	private void SwipeFailedCallbackEventHandler(SwipeDetector.SwipeData detectedSwipe, BroadcastCollider bcoll)
	{
		OnSwipeFail(swipeDetector.failVarName, bcoll);
	}

	private void SwipeSuccessCallbackEventHandler(SwipeDetector.SwipeData detectedSwipe, BroadcastCollider bcoll)
	{
		swipeSucces = true;
		OnSwipeSuccess(detectedSwipe.successVarName, bcoll);
	}

	public override void Update()
	{
		base.Update();
	}

	public virtual void OnTouchDown(BroadcastCollider broadcastCollider)
	{
		if (gestureType == GestureType.TouchDown)
		{
			if (DebuggerLog.AdventureItem)
			{
				Debug.Log(String.Format("[{0}] TouchDown", name));
			}

			// A negative result means no OnClick cutscene ran, or one stopped at once (-2). In
			// that case Violett's refusal cutscene plays if it is allowed.
			if (CheckCutscenes(AdventureCutsceneMode.OnClick) < 0 && allowViolettNoNoCutscene)
			{
				AdventureScene.Instance.PlayViolettNoNoCutscene();
			}
		}
	}

	public virtual void OnTouchUp(BroadcastCollider broadcastCollider)
	{
		if (gestureType == GestureType.TouchUp)
		{
			if (DebuggerLog.AdventureItem)
			{
				Debug.Log(String.Format("[{0}] TouchUp", name));
			}

			if (CheckCutscenes(AdventureCutsceneMode.OnClick) < 0 && allowViolettNoNoCutscene)
			{
				AdventureScene.Instance.PlayViolettNoNoCutscene();
			}
		}
	}

	public virtual void OnSwipeFail(string failVariable, BroadcastCollider broadcastCollider){
		Debug.Log(String.Format("[{0}] SwipeFail", name));

		if (cursorLocked){
			cursorLocked = false;
			CursorScript.Instance.UnlockCursor();
		}

		// Cutscenes are checked only when a fail variable is named. Otherwise cut stays -1 and the
		// hmm cutscene may play.
		int cut = -1; 
		if (!String.IsNullOrEmpty(failVariable)){			
			cut = CheckCutscenes(AdventureCutsceneMode.OnClick);
		}

		if (cut < 0 && allowViolettHmmCutscene){
			AdventureScene.Instance.PlayViolettHmmCutscene();
		}

		// Shows the input hint after a failed swipe so the player sees which gesture is expected.
		if (AdventureScene.Instance.CanPlayCutscene){
			RequestHint(AdventureItemHintType.Input);
		}
	}

	public virtual void OnSwipeSuccess(string successVariable, BroadcastCollider broadcastCollider)
	{
		if (DebuggerLog.AdventureItem)
		{
			Debug.Log(String.Format("[{0}] SwipeSuccess", name));
		}

		if (cursorLocked)
		{
			cursorLocked = false;
			CursorScript.Instance.UnlockCursor();
		}
		
		if (CheckCutscenes(AdventureCutsceneMode.OnClick) < 0 && allowViolettNoNoCutscene)
		{
			AdventureScene.Instance.PlayViolettNoNoCutscene();
		}
	}

	public virtual void AdventureItem_Input(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
        // With the NoSwipe preference on, a swipe item succeeds at touch-down using the first
        // angle entry. Every phase then returns here, so InputEnded never reaches the fail path.
        if (ViolettPlayerPrefs.NoSwipe && gestureType == GestureType.Swipe) {
            if(inputPhase == InputPhase.InputStarted && angleData.Count > 0) {
                AdventureManager.Instance.SetVariable(angleData[0].variable, angleData[0].varValue);
                swipeSucces = true;
                OnSwipeSuccess(angleData[0].variable, broadcastCollider);
                dragging = false;
            }
            return;
        }
		if (inputPhase == InputPhase.InputStarted)
		{
			OnTouchDown(broadcastCollider);
            
			if (gestureType == GestureType.Swipe)
			{
				// Without a SwipeDetector the item shows the grab cursor itself while the finger
				// is down.
				if ( swipeDetector == null && AdventureScene.Instance.CanPlayCutscene && !cursorLocked){
					CursorScript.Instance.LockCursor(AdventureItemHintIcon.Grab);
					cursorLocked = true;
				}

                // Lets the first following drag event record the start point and clear
                // swipeSucces.
                startDragging = true;
			}
		}


		
		if (inputPhase == InputPhase.InputEnded)
		{
			OnTouchUp(broadcastCollider);
            // Stops further angle checks for this gesture.
            dragging = false;

			if (gestureType == GestureType.Swipe)
			{
				if (swipeDetector == null && cursorLocked){
					cursorLocked = false;
					CursorScript.Instance.UnlockCursor();
				}

                // A swipe that ends without success sets the fail variable before the fail
                // handling. swipeSucces is cleared when the next drag begins, not at touch-down.
                if(canSwipeFail && !swipeSucces) {
                    AdventureManager.Instance.SetVariable(swipeFailvariable, swipeFailvarValue);
                    OnSwipeFail(swipeFailvariable, broadcastCollider);
                }
			}
		}
	}

	/// <summary>
	/// Returns the first collider whose object is active in the hierarchy, whose component is
	/// enabled and whose Unity collider exists and is enabled. Returns null if none qualifies,
	/// which also makes IsColliderActive false.
	/// </summary>
	public virtual BroadcastCollider FindFirstActiveCollider()
	{
		for (int i = 0; i < Colliders.Length; i++)
		{
			if (Colliders[i].gameObject.activeInHierarchy && Colliders[i].enabled && Colliders[i].collider != null && Colliders[i].collider.enabled)
			{
				return Colliders[i];
			}
		}
		return null;
	}

	public virtual bool IsColliderActive
	{
		get {
			return FindFirstActiveCollider() != null;
		}
	}

	/// <summary>
	/// Input hints map inputHint to the swipe or drag icon. Use and help hints are placed at the
	/// first active collider plus the matching displacement. Returns false when hints are not
	/// allowed, inputHint matches neither case, or no collider is active.
	/// </summary>
	public override bool RequestHint(AdventureItemHintType hintType)
	{
		if (CanShowHint(hintType))
		{
			switch (hintType) {
				case AdventureItemHintType.Input:
					switch(inputHint) {
						case AdvenutreItemInputHintType.Swipe:
							return AdventureScene.Instance.gameUI.hintManager.SetInputHint(GuiHintManager.SWIPE);

						case AdvenutreItemInputHintType.Drag:
							return AdventureScene.Instance.gameUI.hintManager.SetInputHint(GuiHintManager.DRAG);
					}
					break;
				case AdventureItemHintType.Use:
                    {
					    BroadcastCollider bcoll = FindFirstActiveCollider();
					    if (bcoll != null)
					    {
						    Vector3 pos = bcoll.transform.position;
						    return AdventureScene.Instance.gameUI.hintManager.SetUseHint(this, pos + useHintDisplacement);
					    }
                    }
					break;
				case AdventureItemHintType.Help:
                    {
					    BroadcastCollider bcoll = FindFirstActiveCollider();
					    if (bcoll != null)
					    {
						    Vector3 pos = bcoll.transform.position;
						    return AdventureScene.Instance.gameUI.hintManager.SetHelpHint(this, pos + helpHintDisplacement);
					    }
                    }
					break;
			}
		}
		
		return false;
	}
	
	public override bool IsHintOnScreen(AdventureItemHintType hintType)
	{
		BroadcastCollider bcoll = FindFirstActiveCollider();
		if (bcoll != null && hintType != AdventureItemHintType.Input)
		{
			// Viewport coordinates run 0..1 across the screen, and a 5% margin on each edge counts
			// as off-screen: x 0.97 is off, x 0.5 is on. Input hints are never reported as on
			// screen.
			Vector3 pos = Camera.main.WorldToViewportPoint(bcoll.transform.position + ((hintType == AdventureItemHintType.Help) ? helpHintDisplacement : useHintDisplacement));
			bool offScreen = pos.x < 0.05f || pos.x > 0.95f || pos.y < 0.05f || pos.y > 0.95f;
			return !offScreen;
		}
		return false;
	}

	//==
	//== This returns : -1 if no cutscene was found or cutscenes cant be played,
	//== -2 if the cutscene stopped immediately without playing anything meaningful,
	//== or the index of the cutscene played
	protected int CheckCutscenes(AdventureCutsceneMode mode = AdventureCutsceneMode.OnClick)
	{
		int cut = -1;
		
		// Requests the use hint before looking up a cutscene. A match is reported to the scene and
		// cancels any pending inventory use before it is played.
		if (AdventureScene.Instance.CanPlayCutscene)
		{
			RequestHint(AdventureItemHintType.Use);

			int found = PlayCutscenesChecked(mode, false);
			if (found >= 0)
			{
				cut = found;
				AdventureScene.Instance.OnItemCLicked(this);
				AdventureScene.Instance.InventoryCancelUse();

				// Checked again after notifying the scene, so a found index is still returned even
				// when playback is then refused.
				if (AdventureScene.Instance.CanPlayCutscene)
				{
					RootCutscene cutscene = AdventureScene.Instance.PlayCutscene(found, true);
					// -2 marks a cutscene that ended during PlayCutscene without any meaningful
					// part playing, so callers fall back to Violett's reaction.
					if (cutscene != null && !cutscene.IsPlaying && !cutscene.AnyMinigfullCutscenePlayed)
					{
						if (DebuggerLog.AdventureItem)
						{
							Debug.LogWarning(String.Format("Cutscene {0} played, but stopped immidiatelly and no minigful cutscenes has been played", found), this);
						}
						cut = -2;
					}
				}
			}
		}
		
		return cut;
	}
	
	/// <summary>
	/// Only the integer is read; it is cast to the AdventureItemHintIcon to lock. While this lock
	/// is held, cutscenes stop blocking the cursor.
	/// </summary>
	public void SetCursorIvoke(string s, int i){

		if (!_cursorL){
			_cursorL = true;
			CutsceneManager.Instance.cutscenesBlockCursor = false;
			CursorScript.Instance.LockCursor( (AdventureItemHintIcon)i );
		}
	}

	public void UnSetCursorIvoke(string s, int i){
		if (_cursorL){
			_cursorL = false;
			CutsceneManager.Instance.cutscenesBlockCursor = true;
			CursorScript.Instance.UnlockCursor();
		}
	}

    public virtual void AdventureItem_Drag(Vector3 position, BroadcastCollider broadcastCollider) {
        // With NoSwipe on, success was already handled at touch-down, so drags do nothing here,
        // not even _OnDrag.
        if (ViolettPlayerPrefs.NoSwipe && angleData.Count > 0) {
            return;
        }
        if (startDragging) {
            startDragging = false;
            startDragPosition = position;
            dragging = true;
            swipeSucces = false;
        }
        if (dragging) {
            // Entries are tried in order and the first match ends the gesture. The length check
            // uses world-space distance, while the angle uses local coordinates. Example with the
            // default masks: a drag moving local +x by 2, past a length of 1, gives dif (2,0,0) at
            // 90° from vUp, which a 45..135 range catches.
            for (int i = 0; i< angleData.Count; i++){
                if (Mathf.Abs(Vector3.Distance(startDragPosition, position)) > angleData[i].length) {
                    Vector3 dif = transform.InverseTransformPoint(position) - transform.InverseTransformPoint(startDragPosition);
                    dif = new Vector3(dif.x*vForward.x, dif.y*vForward.y, dif.z*vForward.z);
                    float angle;
                    // Vector3.Angle never exceeds 180°, so drags toward negative x are mapped to
                    // 180–360. A drag to local -x therefore gives 360 - 90 = 270°.
                    if (dif.x < 0) {
                        angle = 360 - Vector3.Angle(vUp, dif);
                    }
                    else {
                        angle = Vector3.Angle(vUp, dif);
                    }
                    if(angle > Mathf.Min(angleData[i].minAngle, angleData[i].maxAngle) 
                       && angle < Mathf.Max(angleData[i].minAngle, angleData[i].maxAngle)) {
                        AdventureManager.Instance.SetVariable(angleData[i].variable, angleData[i].varValue);
                        swipeSucces = true;
                        OnSwipeSuccess(angleData[i].variable, broadcastCollider);
                        dragging = false;
                        break;
                    }
                }
            }
        }
        // Runs on every drag event, matched or not, as a hook for subclasses.
        _OnDrag(position, broadcastCollider);
    }

    public virtual void _OnDrag(Vector3 position, BroadcastCollider broadcastCollider) {
    }

	public override void Read(GameBinaryReader reader)
	{
		base.Read(reader);
	}

	public override void Write(GameBinaryWriter writer)
	{
		base.Write(writer);
	}

	public override void OnUninitialize()
	{
		base.OnUninitialize();

		// Detaches both handlers that OnInitialize may have added. Removing a drag handler that
		// was never added has no effect.
		for (int i = 0; i < Colliders.Length; i++)
		{
			Colliders[i].Input -= AdventureItem_Input;
            Colliders[i].DragInput -= AdventureItem_Drag;
		}
	}
	
	public void SetObjectActive(bool state)
	{
		for (int i = 0; i < Graphics.Length; i++)
		{
			Graphics[i].SetActive(state);
		}
	}
	
	public void SetObjectVisible(bool state)
	{
		if (_renderers == null)
		{
			_renderers = transform.GetComponentsInChildren<Renderer>();
		}
		for (int i = 0; i < _renderers.Length; i++)
		{
			_renderers[i].enabled = state;
		}
	}
	
	public void SetObjectEnabled(bool state)
	{
		for (int i = 0; i < Colliders.Length; i++)
		{
			// Toggles each BroadcastCollider's Unity collider directly, unlike SetColliderEnabled,
			// which goes through AdventureScene.
			Colliders[i].collider.enabled = state;
		}
	}
	
	public void SetLayer(int layer)
	{
		SetLayerNow(transform, layer);
	}
	
	/// <summary>
	/// Applies the layer to tr and then to every descendant, depth first.
	/// </summary>
	protected void SetLayerNow(Transform tr, int layer)
	{
		tr.gameObject.layer = layer;
		foreach (Transform child in tr)
		{
			SetLayerNow(child, layer);
		}
	}
	
	/// <summary>
	/// Moves the master object (the first Graphics entry), which need not be this component's own
	/// transform.
	/// </summary>
	public override void SetPosition(ref Vector3 pos, bool local = true)
	{
		if (local)
		{
			GetMasterGameObject().transform.localPosition = pos;
		}
		else
		{
			GetMasterGameObject().transform.position = pos;
		}
	}
	
	public override void SetRotation(ref Quaternion rot, bool local = true)
	{
		if (local)
		{
			// rotOffset is multiplied on the right, so it turns the object within the frame of the
			// given rotation.
			GetMasterGameObject().transform.localRotation = rot * rotOffset;
		}
		else
		{
			GetMasterGameObject().transform.rotation = rot * rotOffset;
		}
	}
	
	public override void SetActive(bool state, bool recursively)
	{
		for (int i = 0; i < Graphics.Length; i++)
		{
			AdventureScene.Instance.SetObjectActive(Graphics[i], state, recursively);
		}
	}
	
	public override void SetVisible(bool state, bool recursively = true)
	{
		for (int i = 0; i < Graphics.Length; i++)
		{
			AdventureScene.Instance.SetObjectVisible(Graphics[i], state, recursively);
		}
	}
	
	public override void SetRenderQueue(int renderQueue, bool recursively)
	{
		for (int i = 0; i < Graphics.Length; i++)
		{
			AdventureScene.Instance.SetObjectRenderQueue(Graphics[i], renderQueue, recursively);
		}
	}
	
	public override void SetColliderEnabled(bool state, bool recursively)
	{
		for (int i = 0; i < Colliders.Length; i++)
		{
			AdventureScene.Instance.SetObjectCollider(Colliders[i].gameObject, state, recursively);
		}
	}
	
	public override void SetScale(ref Vector3 scale, bool local = true)
	{
		// Only localScale is set, whatever the value of local.
		GetMasterGameObject().transform.localScale = scale;
	}
	
	public override bool HasBroadcastCollider(BroadcastCollider bcoll)
	{
		return Array.IndexOf(Colliders, bcoll) >= 0;
	}

	public override GameObject GetMasterGameObject()
	{
		// Awake ensures this entry exists when no graphics were assigned, by filling in the item's
		// own object.
		return Graphics[0];
	}

	public Quaternion RotationOffset
	{
		get {
			return rotOffset;
		}
	}

	#region EDITOR
	/// <summary>
	/// Creates the lists on first use, then appends a default AngleData together with its name so
	/// both lists stay index-aligned.
	/// </summary>
	public void AddAngle(string angleName)
	{
		if (angleData == null)
		{
			angleData = new List<AngleData>();
		}
		
		if (angleNames == null)
		{
			angleNames = new List<string>();
		}
		
		AngleData data = new AngleData();
		angleData.Add(data);
		angleNames.Add(angleName);
	}

	public void RemoveAngle(int id)
	{
		// Removes the same index from both lists so the names stay aligned with their data.
		angleData.RemoveAt(id);
		angleNames.RemoveAt(id);
	}
	#endregion
}
