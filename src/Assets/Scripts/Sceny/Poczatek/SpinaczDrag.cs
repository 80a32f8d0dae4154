/*
 * Lets the player drag spinacz between sockets by moving a ghost copy; the spinacz object itself
 * is never moved here. A press sets startDragg, and the first drag event turns that into dragg and
 * records the grab offset. Once the pointer moves 0.06 units away, canDrag shows the ghost. Update
 * then snaps it toward any socket within 30 screen pixels. On release, the (current position,
 * socket) pair picks a cutscene and tells PoczatekManager and Violett. A release before the
 * threshold only shows the drag hint.
 */
using UnityEngine;

public class SpinaczDrag : MonoBehaviour
{
	public BroadcastCollider broadcastCollider;

	public GameObject spinacz;

	public GameObject ghost;

	public Transform[] spinaczSocket;

	public PoczatekManager manager;

	/// <summary>
	/// Socket number counted from 1, matching the position values in variable 30137; -1 means no
	/// socket is near.
	/// </summary>
	private int socketId = -1;

	private bool attached;

	public GameObject ghostLookAt;

	public GameObject spinaczLookAt;

	public Transform ghostDefault;

	/// <summary>
	/// The same socket as a 0-based index into spinaczSocket.
	/// </summary>
	private int attachId;

	private bool dragg;

	private bool startDragg;

	/// <summary>
	/// Offset between the negated drag position and the ghost at grab time, so the ghost keeps its
	/// grab point.
	/// </summary>
	private Vector3 delta;

	private Vector3 targetPosition;

	/// <summary>
	/// Copy of variable 30137, taken on press and again on release.
	/// </summary>
	private int spinaczPos;

	private bool _cursorLocked;

	private bool touchDown;

	/// <summary>
	/// Becomes true once the drag passes the 0.06 threshold; release resets it.
	/// </summary>
	private bool canDrag;

	private void Start()
	{
		// Subscribed in Start, so the collider must exist before the first frame.
		broadcastCollider.Input += OnInput;
		broadcastCollider.DragInput += OnDrag;
		ghost.SetActive(value: false);
	}

	public void Update()
	{
		// The snap test is redone every frame of an active drag, so moving away from a socket
		// releases the ghost.
		if (dragg && canDrag)
		{
			attached = false;
			socketId = -1;
			for (int i = 0; i < spinaczSocket.Length; i++)
			{
				// Comparing in screen pixels keeps the 30-pixel snap radius the same at any depth.
				Vector2 a = Camera.main.WorldToScreenPoint(targetPosition);
				Vector2 b = Camera.main.WorldToScreenPoint(spinaczSocket[i].position);
				if (Vector2.Distance(a, b) < 30f && spinaczPos != socketId)
				{
					attached = true;
					// The first socket in array order that is within range wins.
					socketId = i + 1;
					attachId = i;
					break;
				}
			}
			if (attached)
			{
				// Each lerp moves 20 × deltaTime of the remaining gap, about a third per frame at
				// 60 fps. The snapped ghost is also scaled to 1.4 times the socket's scale.
				ghost.transform.position = Vector3.Lerp(ghost.transform.position, spinaczSocket[attachId].position, Time.deltaTime * 20f);
				ghost.transform.rotation = Quaternion.Lerp(ghost.transform.rotation, spinaczSocket[attachId].rotation, Time.deltaTime * 8f);
				ghost.transform.localScale = Vector3.Lerp(ghost.transform.localScale, spinaczSocket[attachId].localScale * 1.4f, Time.deltaTime * 8f);
			}
			else
			{
				ghost.transform.position = Vector3.Lerp(ghost.transform.position, targetPosition, Time.deltaTime * 20f);
				ghost.transform.rotation = Quaternion.Lerp(ghost.transform.rotation, ghostDefault.rotation, Time.deltaTime * 8f);
				ghost.transform.localScale = Vector3.Lerp(ghost.transform.localScale, ghostDefault.localScale, Time.deltaTime * 8f);
			}
			Vector3 position = ghost.transform.position;
			// ghostLookAt trails the ghost on a fixed z plane of -4.
			position.z = -4f;
			ghostLookAt.transform.position = position;
		}
		Vector3 position2 = spinacz.transform.position;
		// Runs every frame, even with no drag. The new z is z + (z + 0.7) × 1.2, so z = 0 gives
		// 0.84.
		position2.z = spinacz.transform.position.z + (spinacz.transform.position.z + 0.7f) * 1.2f;
		spinaczLookAt.transform.position = position2;
	}

	private void OnInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		// A press counts only when the position variable is not negative and cutscenes can play,
		// so position -1 never starts a drag.
		if (inputPhase == InputPhase.InputBegan && AdventureManager.Instance.GetVariable(30137) >= 0 && AdventureScene.Instance.CanPlayCutscene)
		{
			touchDown = true;
			startDragg = true;
			spinaczPos = AdventureManager.Instance.GetVariable(30137);
		}
		// Release is handled only after an accepted press, because of touchDown.
		if (inputPhase == InputPhase.InputEnded && AdventureManager.Instance.GetVariable(30137) >= 0 && touchDown)
		{
			touchDown = false;
			// The cursor is unlocked only if OnDrag locked it.
			if (_cursorLocked)
			{
				_cursorLocked = false;
				CursorScript.Instance.UnlockCursor();
			}
			dragg = false;
			// The threshold was never passed, so the ghost was never shown; only the drag hint
			// appears.
			if (!canDrag)
			{
				AdventureScene.Instance.gameUI.hintManager.SetInputHint(GuiHintManager.DRAG);
				return;
			}
			if (ghost.animation.isPlaying)
			{
				// If ghostShow is still playing, ghostHide starts from the same normalized time
				// instead of from its start. Sample applies that pose at once.
				float normalizedTime = ghost.animation["ghostShow"].normalizedTime;
				ghost.animation.Play("ghostHide");
				ghost.animation["ghostHide"].normalizedTime = normalizedTime;
			}
			else
			{
				ghost.animation.Play("ghostHide");
			}
			ghost.animation.Sample();
			canDrag = false;
			spinaczPos = AdventureManager.Instance.GetVariable(30137);
			if (spinaczPos > -1)
			{
				ViolettCancelHeadTrack();
			}
			// A move needs a snapped socket other than the current position. Pairs map to
			// cutscenes 20–35 in order of source then target: 0→1..4 gives 20–23, 1→2..4 gives
			// 24–26, and so on up to 4→3, which gives 35. Example: 2→3 plays cutscene 28 and
			// forces Violett for "pozycja_2_3" plus 0.8 s. Socket numbers above 4 match no branch.
			if (spinaczPos != socketId && attached)
			{
				if (spinaczPos == 0 && socketId == 1)
				{
					CutsceneManager.Instance.PlayCutscene(20);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.animation["pozycja_0_1"].length);
				}
				if (spinaczPos == 0 && socketId == 2)
				{
					CutsceneManager.Instance.PlayCutscene(21);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.animation["pozycja_0_2"].length);
				}
				if (spinaczPos == 0 && socketId == 3)
				{
					CutsceneManager.Instance.PlayCutscene(22);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.animation["pozycja_0_3"].length);
				}
				if (spinaczPos == 0 && socketId == 4)
				{
					CutsceneManager.Instance.PlayCutscene(23);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.animation["pozycja_0_4"].length);
				}
				if (spinaczPos == 1 && socketId == 2)
				{
					CutsceneManager.Instance.PlayCutscene(24);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.animation["pozycja_1_2"].length);
				}
				if (spinaczPos == 1 && socketId == 3)
				{
					CutsceneManager.Instance.PlayCutscene(25);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.animation["pozycja_1_3"].length);
				}
				if (spinaczPos == 1 && socketId == 4)
				{
					CutsceneManager.Instance.PlayCutscene(26);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.animation["pozycja_1_4"].length);
				}
				if (spinaczPos == 2 && socketId == 1)
				{
					CutsceneManager.Instance.PlayCutscene(27);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.animation["pozycja_2_1"].length);
				}
				if (spinaczPos == 2 && socketId == 3)
				{
					CutsceneManager.Instance.PlayCutscene(28);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.animation["pozycja_2_3"].length);
				}
				if (spinaczPos == 2 && socketId == 4)
				{
					CutsceneManager.Instance.PlayCutscene(29);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.animation["pozycja_2_4"].length);
				}
				if (spinaczPos == 3 && socketId == 1)
				{
					CutsceneManager.Instance.PlayCutscene(30);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.animation["pozycja_3_1"].length);
				}
				if (spinaczPos == 3 && socketId == 2)
				{
					CutsceneManager.Instance.PlayCutscene(31);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.animation["pozycja_3_2"].length);
				}
				if (spinaczPos == 3 && socketId == 4)
				{
					CutsceneManager.Instance.PlayCutscene(32);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.animation["pozycja_3_4"].length);
				}
				if (spinaczPos == 4 && socketId == 1)
				{
					CutsceneManager.Instance.PlayCutscene(33);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.animation["pozycja_4_1"].length);
				}
				if (spinaczPos == 4 && socketId == 2)
				{
					CutsceneManager.Instance.PlayCutscene(34);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.animation["pozycja_4_2"].length);
				}
				if (spinaczPos == 4 && socketId == 3)
				{
					CutsceneManager.Instance.PlayCutscene(35);
					manager.SpinaczMove();
					manager.violett.ForceMove(0.8f + spinacz.animation["pozycja_4_3"].length);
				}
			}
		}
	}

	private void OnDrag(Vector3 position, BroadcastCollider broadcastCollider)
	{
		// First drag event after a press: the ghost starts exactly on spinacz, and delta is
		// measured against it.
		if (startDragg)
		{
			dragg = true;
			startDragg = false;
			ghost.transform.position = spinacz.transform.position;
			ghost.transform.rotation = spinacz.transform.rotation;
			delta = -position - ghost.transform.position;
		}
		if (dragg)
		{
			targetPosition = -position - delta;
			// Vector2.Distance ignores z. Passing 0.06 starts Violett's PlayIdle1, locks the Grab
			// cursor and fades the ghost in, once per drag.
			if (Vector2.Distance(targetPosition, spinacz.transform.position) > 0.06f && !canDrag)
			{
				manager.violett.StartCoroutine("PlayIdle1");
				CursorScript.Instance.LockCursor(AdventureItemHintIcon.Grab);
				_cursorLocked = true;
				canDrag = true;
				ghost.SetActive(value: true);
				ghost.animation.Play("ghostShow");
				ghost.animation.Sample();
			}
		}
	}

	/// <summary>
	/// Stops the PlayIdle1 coroutine that OnDrag started by name, then restarts Violett's idle.
	/// </summary>
	private void ViolettCancelHeadTrack()
	{
		manager.violett.StopCoroutine("PlayIdle1");
		manager.violett.StartIdle(0f, 1);
	}
}
