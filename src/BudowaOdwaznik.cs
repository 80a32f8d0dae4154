/*
 * Implements a draggable item that sits in one of main.kranSocket's sockets and can be moved to
 * another. On press, the item arms dragging and plays cutscene 14. The first drag call stores the
 * grab offset. Once the cursor moves past a threshold, the item is taken off its socket
 * (odwaznikState set to 50, OdwaznikTakeOff). Each frame, Update either snaps toward a nearby
 * socket or follows the cursor. On release, the item lands on that socket, or it flies back along
 * a curve path to the socket it came from (lastId) and reports placement when the path's last
 * waypoint fires.
 */
using UnityEngine;

public class BudowaOdwaznik : AdventureItem {
	
	public BudowaUchwyty main;
	public NPCHeadController lookAt;
	
	 public GameObject rotateTarget;
    public Transform defaultPos;
    public int _id;
    public CurvePathMover pathMover;
    public CurvePaths path;
    public MaterialRenderQueue renderQeue;
    
    private bool isAttached;
    
    private bool wasAttached;
    private int socketId;
    
    private float lerpTime;
    
    private Quaternion startRotation;
    private Vector3 startScale;
    
    private bool _startDragging;
    private bool _dragging;
    private bool isMoving; 
    private bool isAproaching;
    
    private Vector3 _delta;
    private Vector3 _targetPosition;
    
    private bool isCursorLocked;
    private bool canAttachLast;
    private int lastId;
    
    
    public bool IsMoving  {
        get { return isMoving; }
        set { isMoving = value; }
    }
    

	
	public override int OnBeforeEnter(bool play) {
    
		return -1;
	}


	public override void Update() {
           
        // Runs only after the drag threshold was passed and the item was taken off its socket.
        if(isMoving && _dragging) {
            
            isAttached = false;
            socketId = -1;
            // The scan starts from "not attached" every frame, and the first socket within 0.5
            // wins. The Vector2 conversion drops z, so only x and y distances count.
            for(int i = 0; i < main.kranSocket.Length; i++) {
                
                // The socket the item came from is skipped until the cursor has been more than 0.6
                // away from it, so the item does not snap straight back on pickup.
                if(!canAttachLast && lastId == i) continue;
                
                if(Vector2.Distance( _targetPosition, main.kranSocket[i].position) < 0.5f) {
                    isAttached = true;
                    wasAttached = true;
                    socketId = 0 + i;
                    break;
                }
               
            }
            
            if(!isAttached) {
                if(wasAttached) { socketId = -1; wasAttached = false; }
                // Lerp with deltaTime * 8 closes a fixed share of the gap each frame, about 0.13
                // at 60 fps. Snapping to a socket uses 16, about 0.27, so it pulls twice as hard.
                transform.position = Vector3.Lerp(transform.position, _targetPosition, Time.deltaTime * 8f);
                transform.rotation = Quaternion.Lerp(transform.rotation, defaultPos.rotation, Time.deltaTime * 8f);
                transform.localScale = Vector3.Lerp(transform.localScale, defaultPos.localScale, Time.deltaTime * 8f);
            } else {
                transform.position = Vector3.Lerp(transform.position, main.kranSocket[socketId].position, Time.deltaTime * 16f);
               transform.rotation = Quaternion.Lerp(transform.rotation, main.kranSocket[socketId].rotation, Time.deltaTime * 16f);
                transform.localScale = Vector3.Lerp(transform.localScale, main.kranSocket[socketId].localScale, Time.deltaTime * 16f);
            }
        }
        
        if(isAproaching) {
            
            // On the first path segment, rotation and scale blend from the values captured in
            // SetOnPath toward the target socket. Scale is left alone while "show" plays.
            if(pathMover.index < 1) {
                transform.rotation = Quaternion.Lerp(startRotation, main.kranSocket[lastId].rotation, pathMover.procent);
                if(!animation.IsPlaying("show")) 
                    transform.localScale = Vector3.Lerp(startScale, main.kranSocket[lastId].localScale, pathMover.procent);
            
                // Speed ramps up over the first quarter: procent * 4 maps 0 to 0.25 onto 0 to 1,
                // so procent 0.125 gives 0.0225. It then holds 0.04 until 0.5.
                if(pathMover.procent <= 0.25f) 
                    pathMover.speedMult = Mathf.Lerp(0.005f, 0.04f, pathMover.procent * 4f);

                // Mathf.Lerp clamps t, so from 0.5 to 0.75 the speed stays 0.04. It then falls to
                // 0.01 at procent 1.0, where t = 4 - 3 = 1.
                if(pathMover.procent >= 0.50f) 
                    pathMover.speedMult = Mathf.Lerp(0.04f, 0.01f, pathMover.procent * 4f - 3f);
        
            } else {
                 // The second segment slows further, from 0.01 to 0.001.
                 pathMover.speedMult = Mathf.Lerp(0.01f, 0.001f, pathMover.procent);
            }
        }
        
	}
	
	/// <summary>
	/// Builds a three-waypoint path from the current position to socket lastId. The middle point
	/// sits 0.05 left of and 0.3 below the socket. The speed multiplier starts at 0 so that
	/// Update's profile sets it.
	/// </summary>
	public void SetOnPath(bool onViolett = false) {
        
        // Render queue 601 is used in flight, 602 while dragged and 600 once placed.
        renderQeue.ChangeRenderQueue(601);
        CutsceneManager.Instance.cutscenesBlockCursor = true;
        
        isAproaching = true;
        main.scene.AllowCutscene = false;
        
        // Only with onViolett is lastId read from odwaznikState. Otherwise it keeps the socket
        // recorded when the drag began.
        if(onViolett)
            lastId = main.odwaznikState[_id];
        
        // Get start values 
        startScale = transform.localScale;
        startRotation = transform.rotation;
        
        
        path.waypoints[0].transform.position = transform.position;
        // socket id == index on curve paths
        path.waypoints[2].transform.position = main.kranSocket[lastId].position;
        Vector3 v = main.kranSocket[lastId].position;
        v.x -= 0.05f;
        v.y -= 0.3f;
        
        path.waypoints[1].transform.position = v;
        
        pathMover.speedMult = 0;
        pathMover.curvePaths.Add(path);
        
        // WaitPointReached unsubscribes itself, so each arrival is handled once.
        path.waypoints[2].operations.ExecuteOperation += WaitPointReached;
	    
	}
	
	private void WaitPointReached() {
	    
	    path.waypoints[2].operations.ExecuteOperation -= WaitPointReached; 
        renderQeue.ChangeRenderQueue(600);
    
        isAproaching = false;
        // Arrival reports the item as placed back on lastId, with that socket's ruryId entry.
        main.OdwaznikOnPlace(_id, lastId, main.ruryId[lastId]);
        
        main.scene.AllowCutscene = true;
        CutsceneManager.Instance.cutscenesBlockCursor = true;
        isMoving = false;
	    
	}
    
    
	public override void AdventureItem_Input(InputPhase inputPhase, BroadcastCollider broadcastCollider) {
		
        // The else belongs to the IsViolettOnBike test. With the scene not in drag mode and a
        // cutscene allowed, being on the bike arms dragging and plays 14; otherwise, cutscene 70
        // plays.
        if(inputPhase == InputPhase.InputStarted) 
            if(!main.scene.CanViolettDragg && main.scene.CanPlayCutscene)
                if(main.scene.IsViolettOnBike) {
                    _startDragging = true;
                    CutsceneManager.Instance.cutscenesBlockCursor = false;
                    CutsceneManager.Instance.PlayCutscene(14);
                } else {
                    CutsceneManager.Instance.PlayCutscene(70);
                }
                
		 // Drag stopped
        if(inputPhase == InputPhase.InputEnded) {
            // Release is handled only while IsViolettOnBike is true.
            if(main.scene.IsViolettOnBike) {
            
                if(isCursorLocked) {
                    isCursorLocked = false;
                    CursorScript.Instance.UnlockCursor();
                }
                
                // Moved to postion
                if(isMoving) {
                    CutsceneManager.Instance.cutscenesBlockCursor = true;
                    
                    if(isAttached) {

                        // The pose is set exactly to the socket's transform before placement is
                        // reported, so no Lerp residue remains.
                        transform.position = main.kranSocket[socketId].position;
                        transform.rotation = main.kranSocket[socketId].rotation;
                        transform.localScale = main.kranSocket[socketId].localScale;
						
                        main.OdwaznikOnPlace(_id, socketId, main.ruryId[socketId]);
                        
                        renderQeue.ChangeRenderQueue(600);
                        
                        isMoving = false;
                        
                    } else {
                        
                        // If released away from any socket, the item returns along a path to the
                        // socket it was taken from.
                        SetOnPath(false);
                    }
                    lookAt.SetTarget(null, false);
                } else {
                    // A release before the drag threshold counts as a click. It shows the drag
                    // hint, and it stops cutscene 14 or queues 15, depending on main and scene
                    // state.
                    AdventureScene.Instance.gameUI.hintManager.SetInputHint(GuiHintManager.DRAG);
                    
                    CutsceneManager.Instance.cutscenesBlockCursor = true;
                    renderQeue.ChangeRenderQueue(600);
                    
                    if(!main.IsMoving) {
                        
                        if(!main.scene.CanViolettDragg) {
                            CutsceneManager.Instance.StopCutscene(14);
                        } else {
                            CutsceneManager.Instance.QueueCutscene(15);
                        }
                        
                    } else {
                        CutsceneManager.Instance.QueueCutscene(15);
                    }
                } 
                // These flags are cleared on every release so the next press starts fresh.
                isAttached = false;
                wasAttached = false;
                
                _dragging = false;
                
            }
        }
		
	}
	
	public override void AdventureItem_Drag(Vector3 position, BroadcastCollider broadcastCollider) {
				
		// Drag started
        if(_startDragging) {
			
            // Get delta between object position and first intersection with drag plane
            _delta = position - transform.position;
            _startDragging = false;
            
            _dragging = true;
            isMoving = false;
            
            CursorScript.Instance.LockCursor(AdventureItemHintIcon.Grab);
            isCursorLocked = true;
            
        }
        if(_dragging) {
            

            // Get target position 
            _targetPosition = position - _delta;
                
            // After some drag distance start moving 
            if(Vector2.Distance(_targetPosition, transform.position) > 0.35f && !isMoving)
                if(main.scene.CanViolettDragg) {
                    
                    isMoving = true;
                    canAttachLast = false;
                    animation.CrossFade("idle_dragg", 0.3f);
                  
                    lookAt.SetTarget(transform, false);
                    SoundSystem.Instance.PlayAudioClip(
                                 SoundSystem.SoundPlayFlags.Sfx, "14/odwaznik");
                    
                    // The source socket is recorded before the state is overwritten with 50,
                    // because both TakeOff and any later return path need it.
                    lastId = main.odwaznikState[_id];
                    main.odwaznikState[_id] = 50;
                   
                    main.OdwaznikTakeOff(_id, lastId, main.ruryId[lastId]);
                    renderQeue.ChangeRenderQueue(602);  
                }    
            if(isMoving) 
                if(Vector2.Distance(_targetPosition, main.kranSocket[lastId].position) > 0.6f && !canAttachLast)
                    canAttachLast = true;
            
        }
	
	}

}
