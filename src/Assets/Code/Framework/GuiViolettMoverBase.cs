/*
 * Moves this transform toward Target each frame and reports the motion through overridable hooks.
 * Update calls ChangeState to step the position, then Moving compares the x gap with min, so the
 * hooks always see the position after this frame's step.
 */
using System;
using UnityEngine;

/// <summary>
/// GUI VIOLETT MOVER BASE.
/// </summary>
public class GuiViolettMoverBase : MonoBehaviour 
{
	
	public enum Movement
	{
		lerp,
		instant
	}
	
	//----------------------- Variables -----------------------
	
	//----------------------- Public Variables -----------------------

	public Transform Target;
	private Vector3 position;
	private const float min = 0.05f;
	
	public Movement movement;
	
	//----------------------- Private Variables -----------------------
	
	private bool _isMoving = false;
	
	//----------------------- Properties -----------------------
	
	public bool isMoving
	{
		get{
			return _isMoving;
		}
	}
	
	//----------------------- Methods -----------------------
	
	public bool ISMoving() {
		return System.Math.Abs(Target.position.x - transform.position.x) >= min;
	}
	
	protected virtual void Start() {
		
	}
	
	protected virtual void Update() {
		ChangeState();
		Moving();
	}
	
	//----------------------- Private Methods -----------------------
	
	private void Moving()
	{
		// OnMoveBegin and OnMoveEnd fire only when _isMoving changes, and only OnMoving and
		// OnStaing set that flag, so overrides of those two must call base.
		if(System.Math.Abs(Target.position.x - transform.position.x) < min)
		{
			if(_isMoving)
			{
				OnMoveEnd();
			}
			OnStaing();
 		}
		else
		{
			if(!_isMoving)
			{
				OnMoveBegin();
			}
			OnMoving();
		}
	}

	protected virtual void ChangeState()
	{
		if (movement == Movement.lerp) {
			if (Target != null) {
				Vector3 position = transform.position;
				// The factor 10 * deltaTime is about 0.17 at 60 fps, so an x gap of 1.0 shrinks to
				// about 0.83 in one frame; y and z are not touched in this mode.
				position.x = Mathf.Lerp(position.x, Target.position.x, 10f * Time.deltaTime);
				transform.position = position;
			}
		} else {
			transform.position = Target.position;
		}

	}

	protected virtual void OnMoveBegin()
	{
	
	}
	
	protected virtual void OnMoveEnd()
	{
		
	}
	
	protected virtual void OnMoving()
	{
		_isMoving = true;
	}
	
	protected virtual void OnStaing()
	{
		_isMoving = false;
	}
	
	//----------------------- End -----------------------
}
