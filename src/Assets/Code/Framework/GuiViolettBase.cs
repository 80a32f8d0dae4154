using UnityEngine;

/// <summary>
/// GUI VIOLETT BASE: a gui element that is shown or hidden by moving to its destination.
/// </summary>
public class GuiViolettBase : GuiViolettMoverBase 
{
	
	public enum State
	{
		show,
		hide
	}
	
	//----------------------- Public Variables -----------------------
	
	public State state;
	
	/// <summary>
	/// Where the element moves to in its current state.
	/// </summary>
	public Transform destination;
	
	//----------------------- Private Variables -----------------------
	
	private State _state;
	private bool stateSet = false;
	
	//----------------------- Update Method -----------------------
	
	protected override void Update()
	{
		if (!stateSet || _state != state)
		{
			ChangeState(state);
		}
		base.Update();
	}
	
	//----------------------- Change State Method -----------------------
	
	protected virtual void ChangeState(State state)
	{
		this.state = state;
		_state = state;
		stateSet = true;
		if (destination != null)
		{
			Target = destination;
		}
	}
	
	//----------------------- End -----------------------
}
