/*
 * Aimable gun that starts the machine chain. Dragging its button sets a world-space target under
 * the cursor, at the parent's screen depth, and Update turns the parent toward it. Activate fires
 * and, depending on the aim, activates the kuchenka or the balonik. Any other aim schedules a full
 * machine reset.
 */
using UnityEngine;

public class BawialniaPistolet : BawialniaBasic
{
	public Camera cam;
	public Transform parent;
	public ButtonBase button;
	private bool cursorLock;
	public AnimationClip clipShoot;
	public ParticleSystem particle;
	public Vector3 up;
	public float z = 43;
	private Vector3 target = Vector3.zero;

	public override void Start()
	{
		base.Start();
		button.OnDrag += Drag;
		button.OnClick += Click;
	}

	void Update()
	{
		// Vector3.zero means no target, so nothing rotates before the first drag.
		if (target != Vector3.zero)
		{
			Quaternion targetRotation = Quaternion.LookRotation(target - parent.transform.position, up);
			// At 60 fps the factor is 0.25, so each frame covers a quarter of the remaining turn.
			parent.transform.rotation = Quaternion.Slerp(parent.transform.rotation, targetRotation, Time.deltaTime * 15);
		}
	}

	void Click(InputPhase inputPhase, ButtonBase button)
	{
		if (inputPhase == InputPhase.ButtonDown)
		{
			// The flag keeps the cursor locked from button down until input ends, without locking
			// or unlocking twice.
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
		Vector3 v = cam.WorldToScreenPoint(parent.transform.position);
		// Using the parent's own screen depth puts the target in a plane through the gun.
		target = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, v.z));
	}

	public override void Activate()
	{
		((SoundPlayer)GetComponent(typeof(SoundPlayer))).Play();
		animation.Play(clipShoot.name);
		// Aim is judged by the raw quaternion x component, only when euler z is above 180; the
		// kuchenka band is checked first.
		if (parent.transform.eulerAngles.z > 180)
		{
			if ((parent.transform.rotation.x > 0.3f && parent.transform.rotation.x < 0.41f) || (parent.transform.rotation.x > -0.41f && parent.transform.rotation.x < -0.33f))
			{
				machine.kuchenka.Activate();
				return;
			}
			if ((parent.transform.rotation.x > 0.05f && parent.transform.rotation.x < 0.23f) || (parent.transform.rotation.x > -0.22f && parent.transform.rotation.x < -0.11f))
			{
				machine.balonik.Activate();
				return;
			}
		}
		Invoke("WaitReset", 2);
	}

	void WaitReset()
	{
		machine.ResetAnim();
	}

	public override void ResetAnim()
	{
		base.ResetAnim();
	}
}
