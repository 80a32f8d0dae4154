/*
 * Drives an NPC whose body follows a separately animated mover, and sets the speed of its own
 * "Walk" clip from how fast the mover travels or turns so the steps match the motion. OnInitialize
 * subscribes to the mover animation's events and samples a start pose chosen by a game variable.
 * RotateToViolett and Walk are message handlers that start the mover clips with walking frozen at
 * speed 0. Event ids from those clips then switch between position-based tracking, rotation-based
 * tracking or none, and return the NPC to idle.
 */
using UnityEngine;

public class BudowaKretMondrala : AdventureNPC {
	
	public enum KretState {
		RotateViolett,
		RotateDefault,
		WalkAway,
		WalkReturn
	};
	
	public Animation moveAnimation;
	
	public Transform mover;
	private AnimationState walkState;
	private bool getSpeedFromWalk;
	private bool getSpeedFromRotate;
	private Vector3 lastPosition;
	private Quaternion lastRotation;
	
	public Collider ladderCollider;
	
	
	public override void OnInitialize() {
		
		base.OnInitialize();
		
		// The subscription has to exist before any mover clip plays, or its events, and the speed
		// tracking they switch on, are missed.
		moveAnimation.gameObject.GetComponent<OnAnimationEvent>().onAnimationEvent += AnimationFinnished;
		
		SetOnPosition();
		
	}
	
	
	public override void Update() {
		
		base.Update();
		
		
		if(getSpeedFromWalk) {
			// Speed is distance per second, scaled to a playback rate: moving 0.05 units in a 0.02
			// s frame gives 2.5 units/s, so the walk plays at 4.375.
			float speed = Vector3.Distance(lastPosition, mover.position) / Time.deltaTime;
			lastPosition = mover.position;
			walkState.speed = speed * 1.75f;
		}
		
		if(getSpeedFromRotate) {
			// Angular speed is in degrees per second: turning 90 degrees per second gives a walk
			// speed of 0.72.
			float speed = Quaternion.Angle(lastRotation, mover.rotation) / Time.deltaTime;
			lastRotation = mover.rotation;
			walkState.speed = speed * 0.008f;
		}
	}
	
		
	private void SetOnPosition() {
		
		// Update, RotateToViolett and Walk all use this cached state, so it is set before any of
		// them runs.
		walkState = this.animation["Walk"];
		if(AdventureManager.Instance.GetVariable(2801) == 9) {
		    
			// Sampling at time 0 places the mover at the first frame of the clip without playing
			// it, so the NPC starts where that walk begins.
			moveAnimation.gameObject.SampleAnimation(moveAnimation.gameObject.animation["WalkReturn"].clip, 0.0f);
			ladderCollider.enabled = false;
			
		} else {
		    
			moveAnimation.gameObject.SampleAnimation(moveAnimation.gameObject.animation["WalkAway"].clip, 0.0f);
			ladderCollider.enabled = true;
		    
		}
	}
	
	
	public void RotateToViolett(string message, int param) {
		
		this.animation.CrossFade("Walk");
		// Walking stays frozen until event 11 or 12 turns on speed tracking.
		walkState.speed = 0.0f;
		
		// A param of 0 turns toward Violett; any other value turns back to default.
		if(param == 0)
			moveAnimation.Play("RotateToViolett");
		else
			moveAnimation.Play("RotateToDefault");

	}
	
	
	public void Walk(string message, int param) {
		
		this.animation.CrossFade("Walk");
		walkState.speed = 0.0f;
		
		// A param of 0 walks away; any other value walks back.
		if(param == 0) {
			
			SetColliderEnabled(false, true);
			moveAnimation.Play("WalkAway");
			
		} else {
			SetColliderEnabled(true, true);
			moveAnimation.Play("WalkReturn");
		}
		
	}
	
	
	/// <summary>
	/// Ids 1, 2 and 3 restart the Base idle, and 0 cross-fades to Idle4. Id 12 tracks position and
	/// id 11 tracks rotation, and every other id turns both off. The baseline is captured on
	/// switch-on so the first frame does not measure against a stale pose.
	/// </summary>
	private void AnimationFinnished(int id) {
      
        if(id == 1) {
			idleBehaviour.StartIdle("Base");
		}
         
        if(id == 0) {
			this.animation.CrossFade("Idle4");
		}
		
		if(id == 2) {
			idleBehaviour.StartIdle("Base");
		}
		if(id == 3) {
			idleBehaviour.StartIdle("Base");
		}
		
		if(id == 12) {
			getSpeedFromWalk = true;
			getSpeedFromRotate = false;
			lastPosition = mover.position;
		} else if(id == 11) {
			getSpeedFromWalk = false;
			getSpeedFromRotate = true;
			lastRotation = mover.rotation;
		} else {
			getSpeedFromWalk = false;
			getSpeedFromRotate = false;
		}

    }
	
}
