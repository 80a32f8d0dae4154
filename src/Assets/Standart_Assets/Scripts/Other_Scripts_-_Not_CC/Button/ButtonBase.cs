/*
 * Base button component that subscribes to a BroadcastCollider's input and drag events, sends each
 * input phase to a virtual hook that subclasses override, then raises public events. An enabled
 * flag gates the input, and SetEnable switches the collider together with that flag.
 */
using UnityEngine;

public class ButtonBase : MonoBehaviour
{
	public BroadcastCollider broadCollider;
	public bool playClick;
	
	public event OnButtonClick OnClick;
	public event OnButtonDrag OnDrag;
	public event OnButtonBegin OnTouchBegin;
	
	private bool buttonEnabled = true;
	
	public virtual void Start()
	{
		ConnectInput();
	}
	
	/// <summary>
	/// Call once per DisconnectInput, because calling it twice subscribes the handlers twice; drag
	/// is only hooked when the collider reports Drag.
	/// </summary>
	public void ConnectInput()
	{
		broadCollider.Input += OnMouseClick;
		if(broadCollider.Drag)
		{
			broadCollider.DragInput += OnMouseMove;
		}
	}
	public void DisconnectInput()
	{
		broadCollider.Input -= OnMouseClick;
		broadCollider.DragInput -= OnMouseMove;
	}
	
	public virtual void Initialize(){}

	public virtual void SetEnable(bool state)
	{
		// Does nothing when the requested state equals the current one.
		if(buttonEnabled != state)
		{
			buttonEnabled = state;
			broadCollider.collider.enabled = state;
		}
	}
	
	public bool IsButtonEnabled{get{return buttonEnabled;}}
	
	public void SetActive(bool state)
	{
		SetEnable(state);
		gameObject.SetActive(state);
	}
	
	public bool IsButtonActive{get{return gameObject.activeSelf;}}
	
	private void OnMouseClick(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		// Input still passes while disabled when ViolettPlayerPrefs.NewHints is set; OnMouseMove
		// has no such exception.
		if(buttonEnabled || ViolettPlayerPrefs.NewHints)
		{
			bool playSound = false;
			switch(inputPhase)
			{
				case InputPhase.InputBegan:
					playSound = true;
					OnBegin();
					if(OnTouchBegin != null)
						OnTouchBegin(this);
					break;
				case InputPhase.InputEnded:
					OnEnded();
					break;
				case InputPhase.InputFocusOn:
					OnFocusOn();
					break;
				case InputPhase.InputFocusOff:
					OnFocusOff();
					break;
			}
			
			// Raised for every phase, after the matching virtual hook has run.
			if(OnClick != null)
			{
				OnClick(inputPhase, this);
			}
			
			// The click sound plays only on InputBegan, and only when playClick is set.
			if(playSound && playClick)
			{
				SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "click");
			}
		}
	}
	
	public virtual void OnFocusOn(){}
	public virtual void OnFocusOff(){}
	public virtual void OnBegin(){}
	public virtual void OnEnded(){}
	
	public void OnMouseMove(Vector3 position, BroadcastCollider broadcastCollider)
	{
		if(buttonEnabled)
		{
			if(OnDrag != null)
			{
				OnDrag(position, this);
			}
		}
	}
	
	public Collider GetCollider
	{
		get{return broadCollider.collider;}
	}
}
