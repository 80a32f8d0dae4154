/*
 * Handles a draggable part that sits in one of several sockets, with its current socket saved in
 * game variable 30197. A press plays a cutscene; the first drag records the grab offset. Once the
 * pointer moves far enough and dragging is allowed, the part follows it and snaps toward any
 * nearby socket other than the one it left. On release, it is either fixed in the socket it is
 * near, or it flies back to its previous socket along a curve path and is fixed on arrival. A
 * release without movement only shows a hint and plays a socket-specific cutscene.
 */
using UnityEngine;

public class KuchniaKurek : AdventureItem
{
	public bool IsMoving
	{
		get { return isMoving; }
	}
	
	public Transform[] positionSocket;
	public NPCHeadController lookAt;
	public int _id;

	public CurvePathMover pathMover;
	public CurvePaths path;
	private bool isAttached;
	private bool wasAttached;
	private int socketId;
	private float lerpTime;
	public AdventureScene advScene;
	private Quaternion startRotation;

	private bool _startDragging = false;
	private bool _dragging = false;
	private bool isMoving = false;
	private bool isAproaching = false;
	private Vector3 _delta;
	private Vector3 _targetPosition;
	private bool isCursorLocked = false;

	public MaterialRenderQueue renderQueue;

	/// <summary>
	/// Keeps the part from snapping straight back into the socket it was pulled from until the
	/// pointer has left that socket's 0.15 radius.
	/// </summary>
	private bool canAttachLast;
	private int lastId;

	private bool canDragg;

	public override int OnBeforeEnter(bool play)
	{
		// The saved value must be a valid index into positionSocket.
		socketId = AdventureManager.Instance.GetVariable(30197);
		
		transform.position = positionSocket[socketId].transform.position;
		transform.rotation = positionSocket[socketId].transform.rotation;
		return -1;
	}

	public override void Update()
	{
		// While the part is being dragged, the socket is recomputed every frame; socketId stays -1
		// unless a socket is within range.
		if (isMoving && _dragging)
		{
			isAttached = false;
			socketId = -1;
			transform.LookAt(Camera.main.camera.transform);
			for (int i = 0; i < positionSocket.Length; i++)
			{
				if (!canAttachLast && lastId == i) continue;
				// Converting to Vector2 drops z, so socket proximity is measured in the x-y plane
				// only.
				if (Vector2.Distance(_targetPosition, positionSocket[i].position) < 0.15f)
				{
					isAttached = true;
					wasAttached = true;
					socketId = i;
					break;
				}
			}
			if (!isAttached)
			{
				if (wasAttached)
				{
					socketId = -1;
					wasAttached = false;
				}
				// Lerp with factor deltaTime*10 makes the part ease toward the pointer rather than
				// jump; a socket pulls harder, at factor 16.
				transform.position = Vector3.Lerp(transform.position, _targetPosition, Time.deltaTime * 10);
			}
			else
			{
				transform.position = Vector3.Lerp(transform.position, positionSocket[socketId].position, Time.deltaTime * 16);
				transform.rotation = Quaternion.Lerp(transform.rotation, positionSocket[socketId].rotation, Time.deltaTime * 16);
			}
		}
		// While flying back, rotation blends from the rotation at release to the socket's
		// rotation. Speed ramps from 0.0014 to 0.012 and reaches the top at procent 1/6; for
		// example, procent 0.05 gives t 0.3 and speed about 0.0046.
		if (isAproaching && pathMover.index < 1)
		{
			transform.rotation = Quaternion.Lerp(startRotation, positionSocket[lastId].rotation, pathMover.procent);
			pathMover.speedMult = Mathf.Lerp(0.0014f, 0.012f, pathMover.procent * 6);
		}
	}

	private void SetOnPath()
	{
		isAproaching = true;
		// Cutscenes are blocked until WaitPointReached, so nothing interrupts the return flight.
		advScene.AllowCutscene = false;
		startRotation = transform.rotation;
		// The curve starts at the release point and ends at the socket the part came from;
		// speedMult starts at 0 and is ramped in Update.
		path.waypoints[0].transform.position = transform.position;
		path.waypoints[1].transform.position = positionSocket[lastId].position;
		pathMover.speedMult = 0f;
		pathMover.curvePaths.Add(path);
		// Arriving at the end waypoint finishes the return; the handler removes itself, so it runs
		// once per flight.
		path.waypoints[1].operations.ExecuteOperation += new WayPointOperations.OnExecuteOperation(WaitPointReached);
	}

	void WaitPointReached()
	{
		advScene.AllowCutscene = true;
		path.waypoints[1].operations.ExecuteOperation -= new WayPointOperations.OnExecuteOperation(WaitPointReached);
		isAproaching = false;
		// Completes the same way as a drop onto a socket, with the original socket saved back to
		// variable 30197.
		socketId = lastId;
		CutsceneManager.Instance.cutscenesBlockCursor = false;
		AdventureManager.Instance.SetVariable(30197, socketId);
		CutsceneManager.Instance.PlayCutscene(165);
		SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "4/kurek_mocowanie");
		isMoving = false;
	}

	public override void AdventureItem_Input (InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		// A press is only accepted while the scene can play a cutscene; cutscene 164 plays, and
		// cutscenes block the cursor until release.
		if (inputPhase == InputPhase.InputStarted && advScene.CanPlayCutscene)
		{
			_startDragging = true;
			CutsceneManager.Instance.cutscenesBlockCursor = true;
			CutsceneManager.Instance.PlayCutscene(164);
		}
		// Release is handled only if a drag actually began, that is, if AdventureItem_Drag ran
		// after the press.
		if (inputPhase == InputPhase.InputEnded && _dragging)
		{
			if (isCursorLocked)
			{
				isCursorLocked = false;
				CursorScript.Instance.UnlockCursor();
			}
			if (isMoving)
			{
				if (isAttached)
				{
					transform.position = positionSocket[socketId].position;
					transform.rotation = positionSocket[socketId].rotation;
					CutsceneManager.Instance.cutscenesBlockCursor = false;
					AdventureManager.Instance.SetVariable(30197, socketId);
					CutsceneManager.Instance.PlayCutscene(165);
					SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "4/kurek_mocowanie");
					isMoving = false;
				}
				else
				{
					// Released away from every socket, the part returns to lastId along the curve
					// path.
					SetOnPath();
				}
			}
			else
			{
				CutsceneManager.Instance.cutscenesBlockCursor = false;
				AdventureScene.Instance.gameUI.hintManager.SetInputHint(GuiHintManager.DRAG);
				// A release without movement plays cutscene 166 or 167 for socket 0 or 1,
				// immediately if dragging is allowed and queued otherwise.
				if (canDragg)
				{
					if (socketId == 0) CutsceneManager.Instance.PlayCutscene(166);
					if (socketId == 1) CutsceneManager.Instance.PlayCutscene(167);
				}
				else
				{
					if (socketId == 0) CutsceneManager.Instance.QueueCutscene(166);
					if (socketId == 1) CutsceneManager.Instance.QueueCutscene(167);
				}
			}
			// Resetting these flags, including canDragg, means dragging must be re-enabled through
			// CanDragg before the next move.
			isAttached = false;
			wasAttached = false;
			canDragg = false;

			_dragging = false;
			isMoving = false;

		}

	}

	public override void AdventureItem_Drag (Vector3 position, BroadcastCollider broadcastCollider)
	{
		if (_startDragging)
		{
			// The grab offset keeps the part from jumping so that its centre sits under the
			// pointer.
			_delta = position - transform.position;
			_startDragging = false;
			_dragging = true;
			isMoving = false;
			CursorScript.Instance.LockCursor(AdventureItemHintIcon.Grab);
			isCursorLocked = true;
		}
		
		if (_dragging)
		{
			_targetPosition = position - _delta;
			
			// Movement begins only after the pointer has moved more than 0.08 from the part and
			// CanDragg has allowed it; lastId records the socket being left.
			if (Vector2.Distance(_targetPosition, transform.position) > 0.08f && !isMoving && canDragg)
			{
				renderQueue.ChangeRenderQueue(600);
				isMoving = true;
				canAttachLast = false;
				lookAt.SetTarget(transform, false);
				lastId = socketId;
			}

			// Once the pointer is more than 0.15 from the original socket, that socket becomes a
			// valid snap target again.
			if (isMoving && Vector2.Distance(_targetPosition, positionSocket[lastId].position) > 0.15f && !canAttachLast)
			{
				canAttachLast = true;
			}
		}
	}

	public void CanDragg(string s, int p)
	{
		// Only 0 and 1 change the flag; other values are ignored.
		if (p == 0)
			canDragg = false;
		if (p == 1)
			canDragg = true;

	}
}
