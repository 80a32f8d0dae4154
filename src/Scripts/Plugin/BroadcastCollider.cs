/*
 * Keeps one collider's input state and turns input phases pushed in through AddInputPhase into
 * events for subscribers. Callers record the input type with SetInputType, which refuses to switch
 * between mouse and touch while the other's newest phase is still InputBegan or InputFocusOn.
 * ClearObject resets the type, the phase list and dragging, but only once that newest phase is
 * neither. OnDragInput either sets a world target that Update or FixedUpdate eases the object
 * toward, or, with InsideDrag off, forwards a world point to DragInput subscribers. OnInputBegan
 * and OnInputEnded save and restore the Rigidbody's freezeRotation around a drag, and sourceCamera
 * must be set before any drag call.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class BroadcastCollider : MonoBehaviour
{

	public bool DistanceFromCamera; //インプットのポジションにカメラからの距離を保持させる
	public bool ReverseDistanceFromCamera; //インプットのポジションにカメラとの和を保持させる
	public bool Drag;
	public bool NoInputFocus = true; //InputFocus系の連絡を無視する
	public bool InputFocus = true;
	public bool InsideDrag = true; //ドラッグをこのコライダの中で演算する。
	public float DragSpeed = 10f; //ドラッグの移動速度
	public Vector3 mobileColliderScale = Vector3.one;
	public bool RigidbodyFreezeRotation = true; //ドラッグ中Rigidbodyのフリーズ
	public AdventureItemHintIcon cursor = AdventureItemHintIcon.Arrow;
	public GUIText InputText;

	[System.NonSerialized] public int fingerId;
	[System.NonSerialized] public bool isDoubleClick;

	private InputType inputType = InputType.None;
	/// <summary>
	/// Each phase appears at most once, and the last element is the newest phase, which
	/// SetInputType and ClearObject inspect.
	/// </summary>
	List<InputPhase> inputPhaseList = new List<InputPhase>(); //気にしないならリストにする必要はない
	private Vector3 mousePostion;

	//InsideDrag
	private Vector3 colliderScreenPosition;
	/// <summary>
	/// World offset from the point under the pointer to the object, captured on the first drag call
	/// so the object keeps its grab point instead of snapping its centre onto the pointer.
	/// </summary>
	private Vector3 colliderScreenOffset;
	private Vector3 pointerScreenPosition;
	/// <summary>
	/// Target world position that Update or FixedUpdate moves the object toward while dragging is
	/// true.
	/// </summary>
	private Vector3 expectedPosition;
	/// <summary>
	/// Set by OnDragInput and cleared only by ClearObject; while it is true the object keeps moving
	/// toward expectedPosition every frame.
	/// </summary>
	private bool dragging = false;
	//rigidbodyFreezeRotation
	private bool rigidbodyRotationFlag = false;

	/// <summary>
	/// Not serialized, so it must be assigned from code; every screen and world conversion here
	/// goes through it.
	/// </summary>
	[System.NonSerialized] public Camera sourceCamera;

	void Awake()
	{

	}

	void Start()
	{

	}

	public InputType GetInputType()
	{
		return inputType;
	}
	
	/// <summary>
	/// Setting the same type, or any type while the current one is None, succeeds. Otherwise a
	/// Mouse/Touch switch returns false and changes nothing if the current type's newest phase is
	/// InputBegan or InputFocusOn; for example, a touch still held blocks a mouse takeover. The
	/// check reads the last list element, so the list must be non-empty whenever a type is set.
	/// </summary>
	public bool SetInputType(InputType type)
	{
		//登録済みのInputTypeでない場合、ブレークする
		if (inputType != InputType.None)
		{
			switch (type)
			{
				case InputType.Mouse:
					if (inputType == InputType.Touch && 
						(inputPhaseList[inputPhaseList.Count - 1] == InputPhase.InputBegan ||
						 inputPhaseList[inputPhaseList.Count - 1] == InputPhase.InputFocusOn))
					{
						return false;
					}
					break;
					
				case InputType.Touch:
					if (inputType == InputType.Mouse && 
					    (inputPhaseList[inputPhaseList.Count - 1] == InputPhase.InputBegan ||
					 	 inputPhaseList[inputPhaseList.Count - 1] == InputPhase.InputFocusOn))
					{
						return false;
					}
					break;
			}
		}

		inputType = type;
		return true;
	}

	public delegate void InputBeganEventHandler();
	public event InputBeganEventHandler InputBegan;
	public delegate void InputEndedEventHandler();
	public event InputEndedEventHandler InputEnded;
	public delegate void InputFocusOnEventHandler();
	public event InputFocusOnEventHandler InputFocusOn;
	public delegate void InputFocusOffEventHandler();
	public event InputFocusOffEventHandler InputFocusOff;

	public delegate void FocusOnEventHandler();
	public event FocusOnEventHandler FocusOn;
	public delegate void FocusOffEventHandler();
	public event FocusOffEventHandler FocusOff;

	public delegate void DragInputEventHandler(Vector3 position, BroadcastCollider broadcastCollider); //被ったら厄介なので別のにスイッチに通す
	public event DragInputEventHandler DragInput;

	public delegate void InputEventHandler(InputPhase inputPhase, BroadcastCollider broadcastCollider);
	public event InputEventHandler Input;

	//外部からこのクラスのOnXXXXを呼ぶのは禁止してその窓口
	public void AddInputPhase(InputPhase phase, bool sendInfo)
	{
		// Removing an existing entry before Add keeps each phase unique and moves a repeated phase
		// to the end, so the newest phase is always last.
		if (inputPhaseList.Contains(phase))
		{
			inputPhaseList.Remove(phase);
		}

		//同じ操作の場合は一番右にもっていくようにしてみる。
		inputPhaseList.Add(phase);
		
		// With sendInfo false the phase is only recorded and no event fires.
		if (!sendInfo) return;

		switch (phase)
		{
			case InputPhase.InputBegan:
				OnInputBegan();
				break;
				
			case InputPhase.InputEnded:
				OnInputEnded();
				break;
				
			case InputPhase.InputFocusOn:
				OnInputFocusOn();
				break;
				
			case InputPhase.InputFocusOff:
				OnInputFocusOff();
				break;
				
			case InputPhase.FocusOn:
				// FocusOn and FocusOff events fire only when NoInputFocus is true; otherwise the
				// phase is recorded silently.
				if (!NoInputFocus) return;
				OnFocusOn();
				break;
				
			case InputPhase.FocusOff:
				if (!NoInputFocus) return;
				OnFocusOff();
				break;
		}
	}

	public bool FindInputPhase(InputPhase phase)
	{
		return inputPhaseList.Contains(phase);
	}
	
	// If a hit missed this raycast, clean up the object of previous
	public void ClearObject(InputType type)
	{
		// Clears only when the type matches and the newest phase is not a press or input focus, so
		// an object that is still held survives a missed raycast.
		if (inputType != type) return;
		if (inputPhaseList.Count == 0) return;
		if (inputPhaseList[inputPhaseList.Count - 1] == InputPhase.InputBegan ||
			inputPhaseList[inputPhaseList.Count - 1] == InputPhase.InputFocusOn) return;

		inputType = InputType.None;
		inputPhaseList.Clear();
		// Resetting this stops Update and FixedUpdate from moving the object any further.
		dragging = false;
	}

	/// <summary>
	/// point is a screen position, and its z is replaced in both branches before conversion.
	/// </summary>
	public void OnDragInput(Vector3 point)
	{
		if (InsideDrag)
		{
			// On the first call the collider's screen depth is kept while its x and y are replaced
			// by the pointer's. For example, with the object at world (0,0,5) and the pointer one
			// unit to its left at that depth, the offset is (1,0,0), and the object keeps that gap
			// while it follows.
			if (!dragging) 
			{
				// Store the screen position
				colliderScreenPosition = sourceCamera.WorldToScreenPoint(transform.position);
				colliderScreenPosition.x = point.x;
				colliderScreenPosition.y = point.y;
				// Store the offset between the collider and the pointer position
				colliderScreenOffset = transform.position - sourceCamera.ScreenToWorldPoint(colliderScreenPosition);
			}
			//move the pointer
			pointerScreenPosition = point;
			
			// Set the screen z position to be the same as the collider
			pointerScreenPosition.z = colliderScreenPosition.z;
			
			// Perform any conversions to get from screen position to world position.
			expectedPosition = sourceCamera.ScreenToWorldPoint(pointerScreenPosition) + colliderScreenOffset;
			
			dragging = true;
		}
		else
		{
			if (DragInput != null)
			{
				// ScreenToWorldPoint reads z as depth from the camera. DistanceFromCamera uses the
				// absolute z gap, so an object at z 10 and a camera at z -10 gives 20. The reverse
				// option negates that gap, and otherwise the object's world z is used as it is.
				if (DistanceFromCamera)
				{
					point.z = Mathf.Abs(transform.position.z - sourceCamera.transform.position.z);
				}
				else if (ReverseDistanceFromCamera)
				{
					point.z = -Mathf.Abs(transform.position.z - sourceCamera.transform.position.z);
				}
				else
				{
					point.z = transform.position.z;
				}
				DragInput(sourceCamera.ScreenToWorldPoint(point), this);
			}
		}
	}

	void FixedUpdate()
	{
		if (dragging && GetComponent<Rigidbody>() != null)
		{
			// Each physics step closes the fraction fixedDeltaTime*DragSpeed of the gap between
			// the last step and the remaining distance; for example, 0.02*10 gives 0.2.
			// MovePosition then applies the result to the Rigidbody.
			movePosition = Vector3.Lerp(movePosition, expectedPosition - transform.position, Time.fixedDeltaTime * DragSpeed);
			GetComponent<Rigidbody>().MovePosition(GetComponent<Rigidbody>().position + movePosition);
		}
	}
	/// <summary>
	/// Kept between physics steps, so the displacement eases in instead of jumping.
	/// </summary>
	private Vector3 movePosition;
	
	void Update()
	{
		if (dragging && GetComponent<Rigidbody>() == null)
		{
			// Without a Rigidbody the transform itself covers deltaTime*DragSpeed of the remaining
			// distance each frame.
			transform.position = Vector3.Lerp(transform.position, expectedPosition, Time.deltaTime * DragSpeed);
		}
	}

	public void OnInputBegan()
	{
		if (Drag && InsideDrag && GetComponent<Rigidbody>() != null)
		{
			// The current freezeRotation is saved before being forced on, so OnInputEnded can put
			// it back.
			rigidbodyRotationFlag = GetComponent<Rigidbody>().freezeRotation;
			if (RigidbodyFreezeRotation)
			{
				GetComponent<Rigidbody>().freezeRotation = true;
			}
		}

		if (InputBegan != null)
		{
			// The specific event fires first, then the general Input event with the phase and this
			// collider; the other On methods keep the same order.
			InputBegan();
		}

		if (Input != null)
		{
			Input(InputPhase.InputBegan, this);
		}
	}

	public void OnInputEnded()
	{
		if (Drag && InsideDrag && GetComponent<Rigidbody>() != null)
		{
			//rigitbody用の補正
			if (RigidbodyFreezeRotation)
			{
				// Restores the value saved in OnInputBegan, and only when RigidbodyFreezeRotation
				// had forced it.
				GetComponent<Rigidbody>().freezeRotation = rigidbodyRotationFlag;
			}
		}

		if (InputEnded != null)
		{
			InputEnded();
		}

		if (Input != null)
		{
			Input(InputPhase.InputEnded, this);
		}
	}

	public void OnInputFocusOn()
	{
		if (InputFocusOn != null)
		{
			InputFocusOn();
		}

		if (Input != null)
		{
			Input(InputPhase.InputFocusOn, this);
		}
	}
	
	public void OnInputFocusOff()
	{
		if (InputFocusOff != null)
		{
			InputFocusOff();
		}
		
		if (Input != null)
		{
			Input(InputPhase.InputFocusOff, this);
		}
	}
	
	public void OnFocusOn()
	{
		if (FocusOn != null)
		{
			FocusOn();
		}
		
		if (Input != null)
		{
			Input(InputPhase.FocusOn, this);
		}
	}
	
	public void OnFocusOff()
	{
		if (FocusOff != null)
		{
			FocusOff();
		}
		
		if (Input != null)
		{
			Input(InputPhase.FocusOff, this);
		}
	}
}
