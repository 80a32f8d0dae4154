/*
 * Slider part set by dragging. Drag puts the object at the cursor at depth z and keeps only its
 * local x, clamped to 0.19 to 1.4. Act derives the state, the waypoint speed and the tangent
 * height from that x. Start calls Act so the starting position applies.
 */
using UnityEngine;

public class BawialniaSmiglo : BawialniaBasic
{

	public enum State
	{
		Niepoprawinie,
		Poprawnie
	}

	public State state = State.Niepoprawinie;
	public Transform wpTangent;
	public ButtonBase button;
	public AnimationClip clipRotate;
	public WayPoint wp;
	public Camera cam;
	private bool cursorLock;
	public float z = 43;

	public float validXmin = 0.19f;
	public float validXmax = 0.31f;	


	public override void Start()
	{
		base.Start();
		button.OnClick += Click;
		button.OnDrag += Drag;
		Act();
	}


	void Click(InputPhase inputPhase, ButtonBase button)
	{
		if (inputPhase == InputPhase.ButtonDown)
		{
			if (!cursorLock)
			{
				cursorLock = true;
				CursorScript.Instance.LockCursor(AdventureItemHintIcon.Grab);
			}
			button.OnFocusOff();
		}

		if (inputPhase == InputPhase.InputEnded)
		{
			if (cursorLock)
			{
				cursorLock = false;
				CursorScript.Instance.UnlockCursor();
			}
			button.OnFocusOff();
		}
	}

	void Drag(Vector3 position, ButtonBase button)
	{
		// Setting the world position and then zeroing local y and z limits movement to the local x
		// axis.
		transform.position = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, z));
		transform.localPosition = new Vector3(transform.localPosition.x, 0, 0);
		if (transform.localPosition.x < 0.19f)
		{
			transform.localPosition = new Vector3(0.19f, 0, 0);
		}
		if (transform.localPosition.x > 1.4f)
		{
			transform.localPosition = new Vector3(1.4f, 0, 0);
		}

		Act();
	}

	void Act()
	{
		// The band is inclusive; with the defaults, x of 0.25 is Poprawnie and 0.4 is not.
		if (transform.localPosition.x >= validXmin && transform.localPosition.x <= validXmax)
		{
			state = State.Poprawnie;
		}
		else
		{
			state = State.Niepoprawinie;
		}

		// Speed grows linearly with x: 0.19 gives 17.85 and 1.4 gives 36; the tangent height is 5
		// times x.
		wp.speed = 15 + transform.localPosition.x * 15;
		wpTangent.localPosition = new Vector3(wpTangent.localPosition.x, transform.localPosition.x * 5, wpTangent.localPosition.z);
	}

	public override void ResetAnim()
	{
		base.ResetAnim();
		state = State.Niepoprawinie;
		// Act is not called here, so wp and wpTangent keep the values from the last drag.
		transform.localPosition = new Vector3(0, 0, 0);
	}
}
