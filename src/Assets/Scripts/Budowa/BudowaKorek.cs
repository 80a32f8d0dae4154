/*
 * Lets the player drag one of two plugs between sockets owned by the BudowaKorki parent. Input
 * starts a drag only after a cutscene check. The drag callback records the grab offset and, once
 * the plug has moved far enough, lifts it out of its socket and recomputes water flow. Update
 * eases the plug toward the cursor, or toward a free socket when close enough to snap. On release
 * the plug either settles in that socket or flies back along a curve to the socket it left, and
 * both ends call main.KorekOnPlace.
 */
using UnityEngine;

public class BudowaKorek : AdventureItem {

	public BudowaKorki main;
	public NPCHeadController lookAt;
	public GameObject rotateTarget;
	public Transform defaultPos;
	public int _id;
	public MaterialRenderQueue renderQeue;

	public CurvePathMover pathMover;
	public CurvePaths path;

	private int secondId;

	private bool _startDragging;
	private bool _dragging;
	private bool isMoving;
	private bool isAproaching;
	private Vector3 _delta;
	private Vector3 _targetPosition;
	private bool isCursorLocked;

	private bool isAttached;
	private bool wasAttached;
	private int socketId;
	private float lerpTime;
	private bool canAttachLast;
	private int lastId;

	public bool IsMoving {
		get {
			return isMoving;
		}
	}

	/// <summary>
	/// Finds the other plug's index: _id 0 gives 1, and any other id gives 0. Update uses it to
	/// skip the socket that plug occupies.
	/// </summary>
	public override int OnBeforeEnter (bool play) {
		if(_id == 0) {
			secondId = 1;
		} else {
			secondId = 0;
		}
		return -1;
	}


	public override void Update () {
		if(isMoving && _dragging) {
			isAttached = false;
			socketId = -1;
			// Sprawdz czy w strefie wiekszej
			for(int i = 0; i < main.korekSocket.Length; i++) {

				// The socket just left is skipped until the drag target moves more than 0.6 away
				// from it, which sets canAttachLast in AdventureItem_Drag.
				if(!canAttachLast && lastId == i) continue;
			
				// A socket counts when it lies within 0.5 of the drag target; Vector2 drops z, so
				// only x and y matter. The other plug's socket never counts. The ghost animation
				// starts only on the first frame of a snap.
				if(Vector2.Distance(_targetPosition, main.korekSocket[i].position)<0.5f && i != main.korekState[secondId]) {

					if(!wasAttached) { 
						PlayGhostAnimation();
					}
					
					isAttached = true;
					wasAttached = true;
					socketId = i;
					break;
				}
				
			}

			// On leaving snap range the show animation plays once. The plug then follows the
			// cursor at rate 8 and eases back to defaultPos rotation and scale; while snapped it
			// eases toward the socket pose at twice that rate.
			if(!isAttached) {
				if(wasAttached) {
					socketId = -1;
					PlayShowAnimation();
					wasAttached = false;
				}
				transform.position = Vector3.Lerp(transform.position,_targetPosition,Time.deltaTime*8f);
				transform.rotation = Quaternion.Lerp(transform.rotation,defaultPos.rotation,Time.deltaTime*8f);
				transform.localScale = Vector3.Lerp(transform.localScale,defaultPos.localScale,Time.deltaTime*8f);
			} else {
				transform.position = Vector3.Lerp(transform.position,main.korekSocket[socketId].position,Time.deltaTime*16f);
				transform.rotation = Quaternion.Lerp(transform.rotation,main.korekSocket[socketId].rotation,Time.deltaTime*16f);
				transform.localScale = Vector3.Lerp(transform.localScale,main.korekSocket[socketId].localScale,Time.deltaTime*16f);
			}

		}

		// While the plug flies back, rotation and scale blend from the values saved in SetOnPath
		// by path progress. Speed ramps from 0.005 to 0.05 and reaches the top at procent 0.25,
		// since 0.25 times 4 is 1 and Mathf.Lerp clamps beyond that.
		if(isAproaching && pathMover.index < 1) {
			transform.rotation = Quaternion.Lerp(startRotation, main.korekSocket[lastId].rotation, pathMover.procent);
			transform.localScale = Vector3.Lerp(startScale, main.korekSocket[lastId].localScale, pathMover.procent);

			pathMover.speedMult = Mathf.Lerp(0.005f, 0.05f, pathMover.procent*4);
		}

	}

	private Quaternion startRotation;
	private Vector3 startScale;

	/// <summary>
	/// Builds a three-point curve from the current position to the last socket, with the middle
	/// point 0.1 left of and 0.6 below the socket. The path mover starts at zero speed, and the
	/// handler on the end waypoint completes the return.
	/// </summary>
	private void SetOnPath() {
		renderQeue.ChangeRenderQueue(601);
		isAproaching = true;
		startRotation = transform.rotation;
		startScale = transform.localScale;
		path.waypoints[0].transform.position = transform.position;
		path.waypoints[2].transform.position = main.korekSocket[lastId].position;
		Vector3 posi = main.korekSocket[lastId].position;
		posi.x -= 0.1f;
		posi.y -= 0.6f;
		path.waypoints[1].transform.position = posi;
		pathMover.speedMult = 0;
		pathMover.curvePaths.Add(path);
		path.waypoints[2].operations.ExecuteOperation += WaitPointReached;
	}

	/// <summary>
	/// Unsubscribes itself so it runs once per return, then records the plug in its original
	/// socket.
	/// </summary>
	private void WaitPointReached() {
		renderQeue.ChangeRenderQueue(600);
		path.waypoints[2].operations.ExecuteOperation -= WaitPointReached;
		isAproaching = false;
		main.KorekOnPlace(_id,lastId, main.dziuraId[lastId]);
		CutsceneManager.Instance.cutscenesBlockCursor = true;
		isMoving = false;

	}

	/// <summary>
	/// If show is mid-play, ghost starts at the mirrored point, 1 minus show's normalized time, so
	/// a switch at 0.3 starts ghost at 0.7. PlayShowAnimation does the same in reverse.
	/// </summary>
	private void PlayGhostAnimation() {
		if(!animation.IsPlaying("ghost")) {
			if(animation.IsPlaying("show")) {
				float w = animation["show"].normalizedTime;
				animation.Play("ghost",PlayMode.StopAll);
				animation["ghost"].normalizedTime = 1-w ;
				animation.Sample();
			} else {
				animation.Play("ghost");
			}
		}
	}

	private void PlayShowAnimation() {
		if(!animation.IsPlaying("show")) {
			if(animation.IsPlaying("ghost")) {
				float w = animation["ghost"].normalizedTime;
				animation.Play("show",PlayMode.StopAll);
				animation["show"].normalizedTime = 1-w ;
				animation.Sample();
			} else {
				animation.Play("show");
			}
		}
	}


	/// <summary>
	/// A press starts a drag only when Violett is on the bike; otherwise cutscene 70 plays. The
	/// drag itself begins on the next AdventureItem_Drag call, through _startDragging.
	/// </summary>
	public override void AdventureItem_Input (InputPhase inputPhase, BroadcastCollider broadcastCollider) {
		// brak scii - tekst o scii
		if(inputPhase == InputPhase.InputBegan && !main.scene.CanViolettDragg && main.scene.CanPlayCutscene) {
			if(main.scene.IsViolettOnBike) {
				_startDragging = true;
				CutsceneManager.Instance.cutscenesBlockCursor = false;
				CutsceneManager.Instance.PlayCutscene(14);
			} else {
				CutsceneManager.Instance.PlayCutscene(70);
			}
		}
		if(inputPhase == InputPhase.InputEnded && main.scene.IsViolettOnBike && _dragging) {
			if(isCursorLocked) {
				isCursorLocked = false;
				CursorScript.Instance.UnlockCursor();
			}
			// A release after real movement snaps the plug into the chosen socket at once or sends
			// it back along the curve. A release without movement only shows the drag hint, then
			// stops or queues cutscenes depending on main.IsMoving and CanViolettDragg.
			if(isMoving) {
				CutsceneManager.Instance.cutscenesBlockCursor = true;
				if(isAttached) {
					transform.position = main.korekSocket[socketId].position;
					transform.rotation = main.korekSocket[socketId].rotation;
					transform.localScale = main.korekSocket[socketId].localScale;
					PlayShowAnimation();
					// KOREK U PISZESZCZEK / ZMIEN DZIURE
					main.KorekOnPlace(_id, socketId ,main.dziuraId[socketId]);
					renderQeue.ChangeRenderQueue(600);
					isMoving = false;
				} else {
					SetOnPath();
				}
				lookAt.SetTarget(null, false);
			} else {
				AdventureScene.Instance.gameUI.hintManager.SetInputHint(GuiHintManager.DRAG);
				CutsceneManager.Instance.cutscenesBlockCursor = true;
				renderQeue.ChangeRenderQueue(600);
				if(!main.IsMoving) {
					if(!main.scene.CanViolettDragg) {
						main.scene.CurrentHero.NPCController.Stop(false);
						CutsceneManager.Instance.StopCutscene();
					} else {
						CutsceneManager.Instance.QueueCutscene(15);
					}
				} else {
					CutsceneManager.Instance.QueueCutscene(15);
				
				}
			}
			isAttached = false;
			wasAttached = false;
			_dragging = false;
		}
	}
	
	/// <summary>
	/// The first drag call after a press stores the offset between pointer and plug, so the plug
	/// keeps its grab point. The cursor stays locked until release.
	/// </summary>
	public override void AdventureItem_Drag (Vector3 position, BroadcastCollider broadcastCollider) {
		if(_startDragging) {
			_delta = position - transform.position;
			_startDragging = false;
			_dragging = true;
			isMoving = false;
			// Zablokuj kursor
			CursorScript.Instance.LockCursor(AdventureItemHintIcon.Grab);
			isCursorLocked = true;
		}
		
		if(_dragging) {
			_targetPosition = position-_delta;
			// Lifting out needs more than 0.35 of movement in x and y. The old socket is kept in
			// lastId and the state is set to 99, which matches no socket index, and water flow is
			// recomputed for that socket's hole.
			if(Vector2.Distance(_targetPosition, transform.position) > 0.35f && !isMoving && main.scene.CanViolettDragg) {
				// DRAG START!
				// DZWIEK!
				SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "14/korek");
				isMoving = true;
				canAttachLast = false;
				lookAt.SetTarget(transform, false);
				// WYZERUJ
				renderQeue.ChangeRenderQueue(602);
				lastId = main.korekState[_id];
				main.korekState[_id] = 99;
				main.scene.CalculateWaterFlow("", main.dziuraId[lastId]);

			}
			
			if( isMoving && Vector2.Distance(_targetPosition, main.korekSocket[lastId].position) > 0.6f && !canAttachLast) {
				canAttachLast = true;
			}

		}
	}
}
