/*
 * Moves the Violett NPC onto and off the lokomotywa through the Animator integer CustomAnimation.
 * ChangeParent picks a value by mode; modes 1 and 2 also parent Violett to parent and disable her
 * controller. While her controller is disabled, OnAnimationUpdate applies the animator's root
 * motion delta by hand. OnObjectUpdate zeroes the value once the animator moves into a tagged jump
 * state, and JumpOff hands control back after one second.
 */
using UnityEngine;

public class BawialniaLokomotywa : AdventureItem
{
	/// <summary>
	/// Parent dla Violett, ustawiany przy wejsciu na lokomotywe
	/// </summary>
	public Transform parent;

	/// <summary>
	/// Miejsce, w którym nalezy zatrzymac lokomotywe w połowie animacji
	/// </summary>
	public Transform upRails;

	/// <summary>
	/// Zmienna przechowuj¹ca wskazania na Adv_Violett
	/// </summary>
	public NPCController violett;

	private int customAnimationId;
	private int customAnimation;

	protected override void Awake()
	{
		base.Awake();
		// The hash is computed once and reused for every SetInteger call.
		customAnimationId = Animator.StringToHash("CustomAnimation");
	}

	public void ChangeParent(string x, int a)
	{
		// Mode 0 detaches Violett and sets 112; modes 1 and 2 set 111 and 113; any other mode
		// changes nothing.
		if (a == 0)
		{
			violett.transform.parent = null;
			customAnimation = 112;
			violett.Animator.SetInteger(customAnimationId, customAnimation);
		}
		if (a == 1)
		{
			DisableCon();
			violett.transform.parent = parent;
			customAnimation = 111;
			violett.Animator.SetInteger(customAnimationId, customAnimation);
		}
		if (a == 2)
		{
			DisableCon();
			violett.transform.parent = parent;
			customAnimation = 113;
			violett.Animator.SetInteger(customAnimationId, customAnimation);
		}
	}

	private void DisableCon()
	{
		violett.DisableController();
		// These handlers stay subscribed until EnableCon removes them.
		violett.AnimatorUpdated += OnAnimationUpdate;
		violett.ObjectUpdated += OnObjectUpdate;
	}

	private void EnableCon()
	{
		violett.AnimatorUpdated -= OnAnimationUpdate;
		violett.ObjectUpdated -= OnObjectUpdate;
		violett.EnableController();
	}

	public void SetCurentPos(string x, int a)
	{
		violett.SetPosition(violett.transform.position);
		violett.SetRotation(violett.transform.rotation);
	}

	public void SetLokomotywaOnUpperRails(string x, int a)
	{
		transform.position = upRails.transform.position;
	}

	public void OnAnimationUpdate()
	{
		// Adds this frame's animator deltaPosition to the current position, moving Violett by root
		// motion while her controller is off.
		Vector3 delta = violett.Animator.deltaPosition + violett.transform.position;
		violett.transform.position = delta;
	}

	private void OnObjectUpdate()
	{
		if (violett.Animator.GetNextAnimatorStateInfo(0).IsTag("JumpOnGwizdek"))
		{
			// Once a jump transition has begun, the integer is cleared so the request is not held.
			customAnimation = 0;
		}
		if (violett.Animator.GetNextAnimatorStateInfo(0).IsTag("JumpOn"))
		{
			customAnimation = 0;
		}
		if (violett.Animator.GetNextAnimatorStateInfo(0).IsTag("JumpOff"))
		{
			customAnimation = 0;
			// EnableCon runs one second later, unsubscribing both handlers and re-enabling the
			// controller.
			Invoke("EnableCon", 1);
		}

		violett.Animator.SetInteger(customAnimationId, customAnimation);
	}
}
