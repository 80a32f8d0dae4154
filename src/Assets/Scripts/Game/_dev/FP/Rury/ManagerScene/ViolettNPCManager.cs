/*
 * Lets the player drag the ladder between sockets and relays cutscene callbacks to ControllerRury
 * and the follower. A press arms a drag only when neither the character nor the ladder is moving.
 * Dragging past 0.075 shows a ghost, and Update snaps the ghost to any socket within 0.15 that is
 * not the current one and is listed in posible for the character's position. Releasing while
 * snapped runs the LadderMove coroutine, which plays the "drabina_<from>_<to>" animation.
 * LadderOnPlace fires when the timer runs out and commits the new socket to a scene variable.
 * OnBeforeEnter restores the character and ladder from the saved variables.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using System.Collections.Generic;

public class ViolettNPCManager : AdventureItem
{
	[System.Serializable]
	public class LadderSocket
	{
		public Transform socket;
	}

	[System.Serializable]
	public class PosibleMoves
	{
		/// <summary>
		/// Socket indices the ladder may be moved to while the character stands on the position
		/// this entry is indexed by.
		/// </summary>
		public List<int> moves;
	}

	public NPCHeadController lookAt;

	public ControllerRury controller;

	public SwietlikTheFollower follower;

	public BroadcastCollider broadcastCollider;

	public GameObject ladder;
	public GameObject ghost;

	public LadderSocket[] ladderSocket;

	public PosibleMoves[] posible;
	public Transform defaultPos;

	/// <summary>
	/// -1 when the ghost is not snapped to any socket.
	/// </summary>
	int socketId = -1;

	void Start()
	{
		broadcastCollider.Input += OnInput;
		broadcastCollider.DragInput += OnDrag;
	}

	/// <summary>
	/// startDragg is armed by a press, dragg follows the pointer, canDragg means the threshold was
	/// passed and the ghost is shown, and delta is the grab offset from the ladder's origin.
	/// </summary>
	bool movingLadder;
	bool attached;
	float moveTime;
	bool dragg;
	bool startDragg;
	Vector3 delta;
	Vector3 targetPosition;
	bool canDragg;
	bool _cursorLocked;


	public override int OnBeforeEnter(bool play)
	{		
		controller.Initialize(AdventureManager.Instance.GetVariable((int)Variable.SCENA_3_RURY_VIOLETT_POSITION),
		                      AdventureManager.Instance.GetVariable((int)Variable.SCENA_3_RYRY_LADDER_POSITION));
		
		ladder.transform.position = ladderSocket[controller.ladderPosition].socket.position;
		ladder.transform.rotation = ladderSocket[controller.ladderPosition].socket.rotation;

		return -1;
	}

	public void SetActiveWalkMesh(string s, int p)
	{
		controller.Initialize(AdventureManager.Instance.GetVariable((int)Variable.SCENA_3_RURY_VIOLETT_POSITION),
		                      AdventureManager.Instance.GetVariable((int)Variable.SCENA_3_RYRY_LADDER_POSITION));
	}

	public void SetOnLadderHorizontal(string path, int id)
	{
		controller.SetPath(id);
	}

	/// <summary>
	/// attached and socketId are recomputed every frame while dragging, and the first qualifying
	/// socket in array order wins.
	/// </summary>
	public override void Update()
	{
		if(canDragg)
		{
			attached = false;
			socketId = -1;

			for(int i = 0; i < ladderSocket.Length; i++)
			{
				// Vector2.Distance compares only x and y, so the fixed z of targetPosition does
				// not matter.
				if(Vector2.Distance(targetPosition, ladderSocket[i].socket.position) < 0.15f && controller.ladderPosition != i && posible[controller.Violett_Position].moves.Contains(i))
				{
					attached = true;
					socketId = i;
					ghost.transform.position = ladderSocket[i].socket.position;
					break;
				}
			}

			if(!attached)
			{
				ghost.transform.position = Vector3.Lerp(ghost.transform.position, targetPosition, Time.deltaTime * 10.0f);
				ghost.transform.rotation = Quaternion.Lerp(ghost.transform.rotation, defaultPos.rotation, Time.deltaTime * 8.0f);
			}
			else
			{
				ghost.transform.rotation = Quaternion.Lerp(ghost.transform.rotation, ladderSocket[socketId].socket.rotation, Time.deltaTime * 8.0f);
			}
		}

		if(movingLadder)
		{
			moveTime -= Time.deltaTime;

			if(moveTime < 0)
				LadderOnPlace();
		}
	}

	public Transform[] followerSockets;

	/// <summary>
	/// Cutscenes stay blocked until LadderOnPlace. moveTime includes the 0.5 s wait, so the timer
	/// in Update ends with the clip. Example: a 2 s clip gives moveTime 2.5.
	/// </summary>
	IEnumerator LadderMove()
	{
		AdventureScene.Instance.AllowCutscene = false;

		ladder.transform.parent = parent_2.transform;
		controller.npcController.PlayAnimation(60);
		lookAt.SetTarget(ladder.transform, false);
		movingLadder = true;
		attached = false;
		// Example: moving from socket 1 to 3 plays "drabina_1_3", which must exist on the ladder.
		string animationName = string.Format("drabina_{0}_{1}", controller.ladderPosition, socketId);
		moveTime = ladder.animation[animationName].length + 0.5f;

		yield return new WaitForSeconds(0.5f);
		ladder.animation.Play(animationName);
	}

	public GameObject ruryLina;
	public Transform parent_1;
	public Transform parent_2;

	/// <summary>
	/// The ladder's socket changes only here, after the animation, so OnInput refuses new drags
	/// until then.
	/// </summary>
	void LadderOnPlace()
	{
		AdventureScene.Instance.AllowCutscene = true;

		ladder.transform.parent = parent_1.transform;

		controller.npcController.PlayAnimation(1);
		lookAt.SetTarget(null, false);
		controller.ladderPosition = socketId;
		movingLadder = false;

		SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "19/metal szczebel drabina");		


		AdventureManager.Instance.SetVariable((int)Variable.SCENA_3_RYRY_LADDER_POSITION, controller.ladderPosition);
	}

	void SetLadderOn(int id)
	{
		ladder.transform.position = ladderSocket[id].socket.position;
		ladder.transform.rotation = ladderSocket[id].socket.rotation;
	}

	void OnInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if(inputPhase == InputPhase.InputEntered)
		{
			if(!controller.IsMoving && !movingLadder)
			{
				startDragg = true;
			}
		}

		if(inputPhase == InputPhase.InputEnded)
		{
			if(_cursorLocked)
			{
				_cursorLocked = false;
				CursorScript.Instance.UnlockCursor();
			}

			if(canDragg)
			{
				// If the show animation is still running, the hide animation starts from the same
				// normalized time so the ghost does not jump.
				if(ghost.animation.isPlaying)
				{
					float lastTime = ghost.animation["ghostShow"].normalizedTime;
					ghost.animation.Play("ghostHide");
					ghost.animation["ghostHide"].normalizedTime = lastTime;
				}
				else
				{
					ghost.animation.Play("ghostHide");
				}
				
				ghost.animation.Sample();

				if(attached)
				{
					StartCoroutine("LadderMove");
				}
				else
				{
					lookAt.SetTarget(null, false);
				}
			}
			else
			{
				// A release that never passed the drag threshold counts as a tap and asks for a
				// hint.
				RequestHint(AdventureItemHintType.Input); 
			}

			dragg = false;
			canDragg = false;
		}	
	}

	void OnDrag(Vector3 position, BroadcastCollider broadcastCollider)
	{
		if(startDragg)
		{
			dragg = true;
			startDragg = false;
			canDragg = false;
			// Keeps the ladder's offset under the pointer so it does not jump to the grab point.
			delta = position - ladder.transform.position;

			ghost.transform.position = ladder.transform.position;
			ghost.transform.rotation = ladder.transform.rotation;
		}

		if(dragg)
		{
			targetPosition = position - delta;

			targetPosition.z = 2.2f;
		

			// The grab cursor, ghost, head tracking and cutscene 7 start once, on the first move
			// past 0.075.
			if(Vector2.Distance(targetPosition, ladder.transform.position) > 0.075f && !canDragg)
			{
				CursorScript.Instance.LockCursor(AdventureItemHintIcon.Grab);
				_cursorLocked = true;

				ghost.SetActive(true);
				ghost.animation.Play("ghostShow");
				ghost.animation.Sample();
				canDragg = true;
				lookAt.SetTarget(ghost.transform, false);
				CutsceneManager.Instance.PlayCutscene(7);
			}
		}
	}

	/// <summary>
	/// Leaving an area follows the socket with a side offset; entering follows it with none.
	/// </summary>
	public void CutOnLeaveArea(string s, int id)
	{
		follower.SetFollowTarget(followerSockets[id], true);
	}

	public void CutOnEnterArea(string s, int id)
	{
		follower.SetFollowTarget(followerSockets[id], false);
	}	

	public void ViolettPosition(string s, int poz)
	{
		controller.Violett_Position = poz;
	}

	/// <summary>
	/// RopePicked removes itself, so only the next pick after this call takes the rope.
	/// </summary>
	public void WaitForRopeTake(string s, int p)
	{
		controller.npcController.ItemPicked += RopePicked;
	}

	void RopePicked()
	{
		controller.npcController.ItemPicked -= RopePicked;
		AdventureScene.Instance.InventorySet((int)InventoryItem.LINA2, "kabel", 0);
		ruryLina.SetActive(false);
	}
}
