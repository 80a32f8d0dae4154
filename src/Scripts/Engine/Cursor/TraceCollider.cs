/*
 * Each LateUpdate picks the input mode, then routes input through ray casts from the configured
 * cameras into BroadcastCollider components; it handles touches, or the mouse when there is no
 * touch. detectedColliderDict maps an input id (a touch fingerId, or mouseButtonID for the mouse)
 * to the collider that owns that input. The Began, Move, Ended and NoInput monitors add and remove
 * entries while sending InputPhase events to colliders. The ray methods leave their result in the
 * shared fields ray, raycastHit, detectedCollider and currentCamIndex, which each caller reads
 * right after the call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TraceCollider : MonoBehaviour
{
	/// <summary>
	/// Mouse and touch emulation are kept mutually exclusive by SetInputDetected and
	/// ToggleEmulation; Start overwrites this value with the detected input mode, so it is hidden
	/// in the Inspector.
	/// </summary>
	[HideInInspector]
	public bool MouseEmulation = true;

	/// <summary>
	/// When false, a held mouse button no longer moves focus between colliders in InputMoveMonitor,
	/// though dragging still continues.
	/// </summary>
	public bool MouseButtonPressedFocus = true;

	/// <summary>
	/// When false, hover focus with no button held is skipped entirely.
	/// </summary>
	public bool MouseButtonReleasedFocus = true;

	public bool TouchEmulation = true;

	/// <summary>
	/// Touches are read while the index is not greater than this value, so the default 5 lets
	/// indices 0 to 5, six touches, through.
	/// </summary>
	public int IncludedTouchCount = 5;

	/// <summary>
	/// Touch counterpart of MouseButtonPressedFocus: when false, moving touches still drag but do
	/// not shift focus.
	/// </summary>
	public bool TouchFoucs = true;

	/// <summary>
	/// Dictionary key for the mouse pointer, kept in the same dictionary as touch finger ids.
	/// </summary>
	public readonly int mouseButtonID = 10;

	/// <summary>
	/// Empty array that takes the place of a missing camera list, so loops see zero cameras.
	/// </summary>
	public static CameraData[] NullCameraData = new CameraData[0];

	private static TraceCollider instance = null;

	private Ray ray;

	private RaycastHit raycastHit;

	/// <summary>
	/// Scratch result of the latest ray cast, written by the ray methods and read right after by
	/// their callers.
	/// </summary>
	private BroadcastCollider detectedCollider;

	/// <summary>
	/// Maps each input id to the collider that currently owns it; an entry lasts from begin or
	/// focus until end or focus loss.
	/// </summary>
	public Dictionary<int, BroadcastCollider> detectedColliderDict;

	public CameraData[] cameras;

	public bool StationaryDrag;

	/// <summary>
	/// Static, so the detected mode outlives this component, and any new instance reapplies it in
	/// Start.
	/// </summary>
	public static InputType detectedInput = InputType.None;

	public int UsedMouseButtonNumber;

	/// <summary>
	/// lastPosition and lastTime hold the previous mouse press for double-click detection.
	/// </summary>
	private Vector3 lastPosition = Vector3.zero;

	private int touchID;

	private float lastTime;

	/// <summary>
	/// Compared with the squared pixel distance, so a second click counts only when it lands less
	/// than 1 pixel from the first.
	/// </summary>
	public static readonly float DoubleClickSqrDistance = 1f;

	public static readonly float DoubleClickMaximumInterval = 0.3f;

	private bool isDoubleClick;

	[NonSerialized]
	public Vector3 lastTouchPos = Vector3.zero;

	private Vector3 zOffset;

	private int currentCamIndex;

	private BroadcastCollider[] broadcastColliderArray;

	/// <summary>
	/// Frame countdown that keeps the last owner's cursor for one extra frame after the mouse entry
	/// disappears.
	/// </summary>
	private int _delayArrowChange;

	private Touch touch;

	public enum RaycastResult
	{
		BroadcastColliderDetected = 0,
		NothingDetected = 1,
		OtherColliderDetected = 2
	}

	/// <summary>
	/// Finds the scene's TraceCollider on first use and caches it; it searches again only while the
	/// cached reference is null.
	/// </summary>
	public static TraceCollider Instance
	{
		get
		{
			if (instance == null)
			{
				instance = UnityEngine.Object.FindObjectOfType(typeof(TraceCollider)) as TraceCollider;
			}
			return instance;
		}
	}

	/// <summary>
	/// Holds the last hit from ScreenPointToRay; the exclude variant does not update it.
	/// </summary>
	public RaycastHit Hit
	{
		get
		{
			return raycastHit;
		}
	}

	public bool IsEnabled
	{
		get
		{
			return cameras != null && cameras.Length > 0;
		}
	}

	private void Awake()
	{
		// Turns off Unity's touch-to-mouse simulation, so a touch is not also reported as a mouse
		// click and handled twice.
		Input.simulateMouseWithTouches = false;
	}

	private void Start()
	{
		CheckAllValues();
	}

	/// <summary>
	/// Replaces each negative layer distance with the camera's clip range; for example, near 0.3
	/// and far 1000 give 999.7. It edits the array passed in and does not store it in cameras.
	/// </summary>
	public void InitCameras(CameraData[] cameraData)
	{
		for (int i = 0; i < cameraData.Length; i++)
		{
			for (int j = 0; j < cameraData[i].layerData.Length; j++)
			{
				if (cameraData[i].layerData[j].distance < 0f)
				{
					cameraData[i].layerData[j].distance = cameraData[i].camera.farClipPlane - cameraData[i].camera.nearClipPlane;
				}
			}
		}
	}

	/// <summary>
	/// Runs from Start so the camera list and the dictionary are non-null before the first
	/// LateUpdate, then reapplies the static input mode.
	/// </summary>
	private void CheckAllValues()
	{
		if (cameras == null)
		{
			cameras = NullCameraData;
		}
		if (detectedColliderDict == null)
		{
			detectedColliderDict = new Dictionary<int, BroadcastCollider>();
		}
		SetInputDetected(detectedInput);
	}

	/// <summary>
	/// Tries the cameras in array order, and for each camera its layer entries in order.
	/// Physics.Raycast gives only the nearest hit per entry, so a closer collider without
	/// BroadcastCollider hides ones behind it on that layer. The first BroadcastCollider found gets
	/// the camera as sourceCamera and stays in detectedCollider.
	/// </summary>
	private RaycastResult ScreenPointToRay(Vector3 point)
	{
		if (cameras == null || cameras.Length == 0)
		{
			return RaycastResult.NothingDetected;
		}
		for (int i = 0; i < cameras.Length; i++)
		{
			ray = cameras[i].camera.ScreenPointToRay(point);
			currentCamIndex = i;
			for (int j = 0; j < cameras[i].layerData.Length; j++)
			{
				if (!Physics.Raycast(ray.origin, ray.direction, out raycastHit, cameras[i].layerData[j].distance, cameras[i].layerData[j].layerMask.value))
				{
					continue;
				}
				detectedCollider = raycastHit.collider.GetComponent(typeof(BroadcastCollider)) as BroadcastCollider;
				if (detectedCollider != null)
				{
					detectedCollider.sourceCamera = cameras[currentCamIndex].camera;
					return RaycastResult.BroadcastColliderDetected;
				}
				continue;
			}
		}
		// OtherColliderDetected is never returned; a hit without BroadcastCollider counts as
		// nothing.
		return RaycastResult.NothingDetected;
	}

	private bool IsColliderExcluded(Collider hit, Collider[] exclude)
	{
		for (int i = 0; i < exclude.Length; i++)
		{
			if (hit == exclude[i])
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Takes every hit along the ray, sorts them by distance from the camera, and skips colliders
	/// that lack BroadcastCollider or are excluded, so plain colliders never block. It does not set
	/// raycastHit or sourceCamera.
	/// </summary>
	private RaycastResult ScreenPointToRayWithExclude(Vector3 point, params Collider[] exclude)
	{
		if (cameras == null)
		{
			return RaycastResult.NothingDetected;
		}
		for (int i = 0; i < cameras.Length; i++)
		{
			ray = cameras[i].camera.ScreenPointToRay(point);
			currentCamIndex = i;
			for (int j = 0; j < cameras[i].layerData.Length; j++)
			{
				Vector3 camPos = cameras[i].camera.transform.position;
				RaycastHit[] array = Physics.RaycastAll(ray.origin, ray.direction, cameras[i].layerData[j].distance, cameras[i].layerData[j].layerMask.value);
				Array.Sort(array, (RaycastHit h1, RaycastHit h2) => Vector3.Distance(h1.point, camPos).CompareTo(Vector3.Distance(h2.point, camPos)));
				for (int k = 0; k < array.Length; k++)
				{
					detectedCollider = array[k].collider.GetComponent(typeof(BroadcastCollider)) as BroadcastCollider;
					if (detectedCollider != null)
					{
						if (IsColliderExcluded(array[k].collider, exclude))
						{
							continue;
						}
						return RaycastResult.BroadcastColliderDetected;
					}
				}
			}
		}
		return RaycastResult.NothingDetected;
	}

	/// <summary>
	/// Returns the first non-excluded BroadcastCollider under the screen point, or null; the result
	/// also stays in detectedCollider.
	/// </summary>
	public BroadcastCollider Raycast(Vector3 point, params Collider[] exclude)
	{
		if (ScreenPointToRayWithExclude(point, exclude) == RaycastResult.BroadcastColliderDetected)
		{
			return detectedCollider;
		}
		return null;
	}

	/// <summary>
	/// Hands an input id from source to target: drops the source's entry, copies the finger id, the
	/// double-click flag and the input type to the target, then registers the target under the same
	/// rules as BeganMonitor.
	/// </summary>
	public void TransferColliderID(BroadcastCollider source, BroadcastCollider target)
	{
		int fingerId = source.fingerId;
		detectedColliderDict.Remove(fingerId);
		detectedCollider = target;
		InputType inputType = source.GetInputType();
		detectedCollider.fingerId = fingerId;
		detectedCollider.isDoubleClick = isDoubleClick;
		if (detectedCollider.SetInputType(inputType))
		{
			if (detectedColliderDict.ContainsKey(fingerId))
			{
				if (detectedColliderDict[fingerId].FindInputPhase(InputPhase.FocusOn))
				{
					detectedColliderDict[fingerId] = detectedCollider;
					detectedCollider.AddInputPhase(InputPhase.InputBegan, true);
				}
			}
			else
			{
				detectedColliderDict.Add(fingerId, detectedCollider);
				detectedCollider.AddInputPhase(InputPhase.InputBegan, true);
			}
		}
	}

	/// <summary>
	/// If another collider already owns this id, the new one takes over only when the owner is in
	/// its FocusOn (hover) phase; otherwise the owner keeps the input and the new collider gets no
	/// InputBegan. SetInputType returning false means the collider declines this input type.
	/// </summary>
	private void BeganMonitor(InputType inputType, Vector3 point, int inputID)
	{
		if (ScreenPointToRay(point) != RaycastResult.BroadcastColliderDetected)
		{
			return;
		}
		detectedCollider.fingerId = inputID;
		detectedCollider.isDoubleClick = isDoubleClick;
		if (detectedCollider.SetInputType(inputType))
		{
			if (detectedColliderDict.ContainsKey(inputID))
			{
				if (detectedColliderDict[inputID].FindInputPhase(InputPhase.FocusOn))
				{
					detectedColliderDict[inputID] = detectedCollider;
					detectedCollider.AddInputPhase(InputPhase.InputBegan, true);
				}
			}
			else
			{
				detectedColliderDict.Add(inputID, detectedCollider);
				detectedCollider.AddInputPhase(InputPhase.InputBegan, true);
			}
		}
	}

	/// <summary>
	/// Sends InputEnded to the owner and frees the id, then asks every active BroadcastCollider in
	/// the scene to clear its state for this input type, whether or not it owned the input.
	/// </summary>
	private void EndedMonitor(InputType inputType, Vector3 point, int inputID)
	{
		if (detectedColliderDict.ContainsKey(inputID))
		{
			detectedColliderDict[inputID].AddInputPhase(InputPhase.InputEnded, true);
			detectedColliderDict.Remove(inputID);
		}
		broadcastColliderArray = UnityEngine.Object.FindObjectsOfType(typeof(BroadcastCollider)) as BroadcastCollider[];
		BroadcastCollider[] array = broadcastColliderArray;
		foreach (BroadcastCollider broadcastCollider in array)
		{
			broadcastCollider.ClearObject(inputType);
		}
	}

	/// <summary>
	/// A drag takes priority: if the owner is dragging, this only forwards the position. Otherwise,
	/// a different focusable collider under the point takes the id, the old owner getting
	/// InputFocusOff and the new one InputFocusOn. An owner with InputFocus loses the id when
	/// nothing is hit.
	/// </summary>
	private void InputMoveMonitor(InputType inputType, Vector3 point, int inputID)
	{
		if (DragMonitor(point, inputID) || (inputType == InputType.Mouse && !MouseButtonPressedFocus) || (inputType == InputType.Touch && !TouchFoucs))
		{
			return;
		}
		if (ScreenPointToRay(point) == RaycastResult.BroadcastColliderDetected)
		{
			if (detectedColliderDict.ContainsKey(inputID))
			{
				if (!detectedColliderDict[inputID].Equals(detectedCollider) && detectedCollider.InputFocus && detectedCollider.SetInputType(inputType))
				{
					detectedColliderDict[inputID].AddInputPhase(InputPhase.InputFocusOff, true);
					detectedColliderDict[inputID] = detectedCollider;
					detectedColliderDict[inputID].AddInputPhase(InputPhase.InputFocusOn, true);
				}
			}
			else if (detectedCollider.InputFocus && detectedCollider.SetInputType(inputType))
			{
				detectedColliderDict.Add(inputID, detectedCollider);
				detectedColliderDict[inputID].AddInputPhase(InputPhase.InputFocusOn, true);
			}
		}
		else if (detectedColliderDict.ContainsKey(inputID) && detectedColliderDict[inputID].InputFocus && detectedColliderDict[inputID].SetInputType(inputType))
		{
			detectedColliderDict[inputID].AddInputPhase(InputPhase.InputFocusOff, true);
			detectedColliderDict.Remove(inputID);
		}
	}

	/// <summary>
	/// Tracks hover for the mouse with no button held, using the FocusOn and FocusOff phases under
	/// mouseButtonID; a replaced owner receives no FocusOff.
	/// </summary>
	private void NoInputMoveMonitor()
	{
		if (!MouseButtonReleasedFocus)
		{
			return;
		}
		if (ScreenPointToRay(Input.mousePosition) == RaycastResult.BroadcastColliderDetected)
		{
			if (detectedColliderDict.ContainsKey(mouseButtonID))
			{
				if (!detectedColliderDict[mouseButtonID].Equals(detectedCollider) && detectedCollider.NoInputFocus && detectedCollider.SetInputType(InputType.Mouse))
				{
					detectedColliderDict[mouseButtonID] = detectedCollider;
					detectedColliderDict[mouseButtonID].AddInputPhase(InputPhase.FocusOn, true);
				}
			}
			else if (detectedCollider.NoInputFocus && detectedCollider.SetInputType(InputType.Mouse))
			{
				detectedColliderDict.Add(mouseButtonID, detectedCollider);
				detectedColliderDict[mouseButtonID].AddInputPhase(InputPhase.FocusOn, true);
			}
		}
		else if (detectedColliderDict.ContainsKey(mouseButtonID) && detectedColliderDict[mouseButtonID].NoInputFocus && detectedColliderDict[mouseButtonID].SetInputType(InputType.Mouse))
		{
			detectedColliderDict[mouseButtonID].AddInputPhase(InputPhase.FocusOff, true);
			detectedColliderDict.Remove(mouseButtonID);
		}
	}

	/// <summary>
	/// Returns true only when the owner has begun input and has Drag set, after passing it the
	/// point.
	/// </summary>
	private bool DragMonitor(Vector3 point, int inputID)
	{
		if (detectedColliderDict.ContainsKey(inputID) && detectedColliderDict[inputID].FindInputPhase(InputPhase.InputBegan) && detectedColliderDict[inputID].Drag)
		{
			detectedColliderDict[inputID].OnDragInput(point);
			return true;
		}
		return false;
	}

	private void RaycastMouseMonitor()
	{
		if (!MouseEmulation)
		{
			return;
		}
		// Updated even when no button is pressed, so it follows the pointer every frame.
		lastTouchPos = Input.mousePosition;
		if (Input.GetMouseButtonDown(UsedMouseButtonNumber))
		{
			// Example: a press at (100,100) at 2.0 s and the next at (100.5,100) at 2.2 s give a
			// squared distance of 0.25 < 1 and an interval of 0.2 < 0.3, so it is a double click.
			isDoubleClick = (lastPosition - Input.mousePosition).sqrMagnitude < DoubleClickSqrDistance && Time.timeSinceLevelLoad - lastTime < DoubleClickMaximumInterval;
			lastTime = Time.timeSinceLevelLoad;
			lastPosition = Input.mousePosition;
			// Begin and move run on the same frame, so the pressed collider gets focus without
			// waiting a frame.
			BeganMonitor(InputType.Mouse, Input.mousePosition, mouseButtonID);
			InputMoveMonitor(InputType.Mouse, Input.mousePosition, mouseButtonID);
		}
		else if (Input.GetMouseButton(UsedMouseButtonNumber))
		{
			InputMoveMonitor(InputType.Mouse, Input.mousePosition, mouseButtonID);
		}
		else if (Input.GetMouseButtonUp(UsedMouseButtonNumber))
		{
			EndedMonitor(InputType.Mouse, Input.mousePosition, mouseButtonID);
		}
		else
		{
			NoInputMoveMonitor();
		}
		// While the mouse id has an owner, the cursor follows that owner's icon; after release it
		// holds for one more frame (the counter goes from 1 to 0), then returns to Arrow.
		if (detectedColliderDict.ContainsKey(mouseButtonID))
		{
			_delayArrowChange = 1;
			AdventureItemHintIcon current = detectedColliderDict[mouseButtonID].cursor;
			CursorScript.Current = current;
		}
		else if (_delayArrowChange > 0)
		{
			_delayArrowChange--;
		}
		else
		{
			CursorScript.Current = AdventureItemHintIcon.Arrow;
		}
	}

	/// <summary>
	/// Returns true whenever any touch exists, which makes LateUpdate skip mouse handling for that
	/// frame.
	/// </summary>
	private bool RaycastTouchMonitor()
	{
		if (!TouchEmulation)
		{
			return false;
		}
		if (Input.touchCount > 0)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				if (i > IncludedTouchCount)
				{
					break;
				}
				touch = Input.touches[i];
				lastTouchPos = touch.position;
				switch (touch.phase)
				{
				case TouchPhase.Began:
					// A tapCount above 1 marks a double tap, the touch counterpart of the mouse
					// timing test.
					isDoubleClick = touch.tapCount > 1;
					BeganMonitor(InputType.Touch, touch.position, touch.fingerId);
					InputMoveMonitor(InputType.Touch, touch.position, touch.fingerId);
					break;
				case TouchPhase.Stationary:
				case TouchPhase.Moved:
					InputMoveMonitor(InputType.Touch, touch.position, touch.fingerId);
					break;
				case TouchPhase.Ended:
				case TouchPhase.Canceled:
					// Move runs before end, so focus is updated at the lift position before
					// InputEnded is sent.
					InputMoveMonitor(InputType.Touch, touch.position, touch.fingerId);
					EndedMonitor(InputType.Touch, touch.position, touch.fingerId);
					break;
				}
			}
			return true;
		}
		return false;
	}

	private void ToggleEmulation()
	{
		if (MouseEmulation)
		{
			MouseEmulation = false;
			TouchEmulation = true;
		}
		else
		{
			MouseEmulation = true;
			TouchEmulation = false;
		}
	}

	/// <summary>
	/// None is treated as mouse, so mouse handling is the default until a touch is seen.
	/// </summary>
	private void SetInputDetected(InputType input)
	{
		detectedInput = input;
		switch (input)
		{
		case InputType.None:
		case InputType.Mouse:
			MouseEmulation = true;
			TouchEmulation = false;
			if (CursorScript.Instance != null)
			{
			}
			break;
		case InputType.Touch:
			MouseEmulation = false;
			TouchEmulation = true;
			if (CursorScript.Instance != null)
			{
			}
			break;
		}
	}

	/// <summary>
	/// Touch mode is sticky: once set, it is never switched back. From None, any touch selects
	/// touch, and a left or right button with no touches selects mouse; from Mouse, any touch
	/// selects touch.
	/// </summary>
	private void InputAutoDetector()
	{
		switch (detectedInput)
		{
		case InputType.Mouse:
			if (Input.touchCount > 0)
			{
				SetInputDetected(InputType.Touch);
			}
			break;
		case InputType.None:
			if (Input.touchCount > 0)
			{
				SetInputDetected(InputType.Touch);
			}
			else if (Input.touchCount == 0 && (Input.GetMouseButton(0) || Input.GetMouseButton(1)))
			{
				SetInputDetected(InputType.Mouse);
			}
			break;
		case InputType.Touch:
			break;
		}
	}

	private void LateUpdate()
	{
		// The F1 key flips between the two exclusive modes only when AdventureManager.IsDeveloper
		// is set.
		if (AdventureManager.IsDeveloper && Input.GetKeyDown(KeyCode.F1))
		{
			ToggleEmulation();
		}
		InputAutoDetector();
		// Mode detection runs first, then touch, then mouse only when there is no touch.
		if (!RaycastTouchMonitor())
		{
			RaycastMouseMonitor();
		}
	}
}
