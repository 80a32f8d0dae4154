/*
 * Violett's side of the final fight, driven by SendCommand, which works only after OnInitialize
 * has set the scene. A State value guards each command: plant growth goes through scene.plants,
 * walking runs WalkToLevel, which moves her between the levels transforms, and charging holds a
 * fireball from the scene at her hand until Fire throws it. A SpidernessFireball hit costs
 * vitality, cancels what she was doing and plays the hit clip. Coroutines wait on clips through
 * PlayAndWait, and each one returns to Idle only if its own state still holds.
 */
using System.Collections;
using UnityEngine;

// Violett's side of the final fight: the commands of FinalScene's input (ViolettInputCommand)
// move her between the levels, grow the plant of her level, raise her force shield and
// charge and throw fireballs at Her Spiderness.
// Her clips are the ones the battle cutscene plays on her.
public class FinalViolettController : MonoBehaviour {
	public static readonly string WALK_IN = FinalBattleCutscene.WALK_IN;
	public static readonly string WALK_OUT = FinalBattleCutscene.WALK_OUT;
	public static readonly string WALK = FinalBattleCutscene.WALK;
	public static readonly string GROWTH = FinalBattleCutscene.GROWTH;
	public static readonly string HIT = FinalBattleCutscene.HIT;
	public static readonly string IDLE1 = FinalBattleCutscene.IDLE1;
	public static readonly string IDLE2 = FinalBattleCutscene.IDLE2;
	public static readonly string STRONG_CAST = FinalBattleCutscene.STRONG_CAST;
	
	public enum State {
		Idle,
		GrowPlant,
		Walk,
		Charge,
		Hit,
		OutOfPower
	}
	
	[System.NonSerialized]
	public State state = State.Idle;
	
	// level Violett stands on (the index of its plant); set in the scene as the start level
	public int currentLevel;
	public Transform[] levels;
	
	public FinalForceShield shield;
	public ParticleSystem[] violettSpells;
	public Vector3 CastPosition = new Vector3( 0.02f, 0.18f, 0 );
	
	private FinalScene scene;
	private FinalViolettFireball currentFireball;
	private bool shieldActive = false;
	
	public void OnInitialize( FinalScene scene ) {
		this.scene = scene;
		state = State.Idle;
		
		// Out-of-range start levels are clamped: with 3 levels a value of 5 becomes 2.
		currentLevel = Mathf.Clamp( currentLevel, 0, levels.Length - 1 );
		transform.position = levels[ currentLevel ].position;
		
		if( HasClip( IDLE1 ) ) {
			animation[ IDLE1 ].wrapMode = WrapMode.Loop;
			animation.Play( IDLE1 );
		}
		
		SetSpellActive( false );
	}
	
	public void SendCommand( ViolettInputCommand cmd ) {
		// Commands are ignored before OnInitialize, while the component is disabled, and in
		// OutOfPower.
		if( !enabled || scene == null || state == State.OutOfPower ) {
			return;
		}
		
		switch( cmd ) {
		case ViolettInputCommand.TogglePlantGrowth:
			TogglePlantGrowth();
			break;
		case ViolettInputCommand.ToggleShield:
			ToggleShield();
			break;
		case ViolettInputCommand.WalkUp:
			// WalkUp moves to the lower index and WalkDown to the higher one.
			Walk( currentLevel - 1 );
			break;
		case ViolettInputCommand.WalkDown:
			Walk( currentLevel + 1 );
			break;
		case ViolettInputCommand.BeginCharge:
			BeginCharge();
			break;
		case ViolettInputCommand.Fire:
			Fire();
			break;
		}
	}
	
	void Update() {
		// While charging, the held fireball follows her every frame at CastPosition.
		if( state == State.Charge && currentFireball != null ) {
			currentFireball.transform.position = transform.position + CastPosition;
		}
	}
	
	#region Plant
	
	private void TogglePlantGrowth() {
		if( state != State.Idle && state != State.GrowPlant ) {
			return;
		}
		if( currentLevel < scene.plants.Length ) {
			scene.plants[ currentLevel ].TogglePlantGrowth();
		}
	}
	
	public bool CanGrowPlant() {
		return state == State.Idle;
	}
	
	public void StartGrowPlant() {
		state = State.GrowPlant;
		PlayClip( GROWTH );
		SetSpellActive( true );
	}
	
	/// <summary>
	/// Idle is restored only if she is still growing, so a Hit or Walk state is not overwritten.
	/// The spell particles go off either way.
	/// </summary>
	public void EndGrowPlant() {
		if( state == State.GrowPlant ) {
			state = State.Idle;
			PlayClip( IDLE1 );
		}
		SetSpellActive( false );
	}
	
	// normalized growth of the plant Violett grows or sees withering
	public void UpdateGrowth( float normalizedTime ) {
		if( state == State.GrowPlant && HasClip( GROWTH ) ) {
			// The growth pose is capped at 60% of the clip's length.
			animation[ GROWTH ].normalizedTime = Mathf.Min( normalizedTime, 0.6f );
		}
	}
	
	#endregion
	
	#region Shield
	
	private void ToggleShield() {
		// Turning the shield off is free. Turning it on needs shield power above 0 and costs
		// shieldWeight.
		if( shieldActive ) {
			SetShieldActive( false );
		}
		else if( scene.GetPower( FinalScene.powerShield ) > 0 ) {
			scene.IncPower( FinalScene.powerShield, -scene.shieldWeight );
			SetShieldActive( true );
		}
	}
	
	public void SetShieldActive( bool state ) {
		if( shieldActive == state ) {
			return;
		}
		shieldActive = state;
		if( shield != null ) {
			shield.SetVisible( state );
		}
	}
	
	#endregion
	
	#region Walk
	
	private void Walk( int level ) {
		if( level < 0 || level >= levels.Length ) {
			return;
		}
		// Growth is cancelled first. The walk starts in this call only if the state is Idle after
		// that.
		if( state == State.GrowPlant && scene.currentPlant != null ) {
			scene.currentPlant.CancelGrowth();
		}
		if( state != State.Idle ) {
			return;
		}
		StartCoroutine( WalkToLevel( level ) );
	}
	
	private IEnumerator WalkToLevel( int level ) {
		state = State.Walk;
		
		yield return StartCoroutine( PlayAndWait( WALK_IN ) );
		// Between the two clips she jumps straight to the new level and takes on its index.
		transform.position = levels[ level ].position;
		currentLevel = level;
		yield return StartCoroutine( PlayAndWait( WALK_OUT ) );
		
		// If a hit replaced the Walk state meanwhile, that state is left alone.
		if( state == State.Walk ) {
			state = State.Idle;
			PlayClip( IDLE1 );
		}
	}
	
	#endregion
	
	#region Cast
	
	private void BeginCharge() {
		// Only one fireball can be charged at a time, and only when the scene allows a cast.
		if( currentFireball != null || !scene.CanCastBall() ) {
			return;
		}
		
		state = State.Charge;
		currentFireball = scene.GetFireball();
		currentFireball.transform.position = transform.position + CastPosition;
		PlayClip( STRONG_CAST );
		SetSpellActive( true );
	}
	
	private void Fire() {
		if( state != State.Charge || currentFireball == null ) {
			return;
		}
		
		// Charge time relative to additionalChargeTime, for example 0.5 / 2 = 0.25. The curve
		// reshapes this when set, and strength never goes below 0.1.
		float t = scene.additionalChargeTime > 0 ? Mathf.Clamp01( scene.ThrowMagnitude / scene.additionalChargeTime ) : 1;
		float strength = scene.violettBallCurve != null && scene.violettBallCurve.length > 0 ? scene.violettBallCurve.Evaluate( t ) : t;
		
		// the drag pulls the ball back like a sling: it flies the other way
		FinalViolettFireball fireball = currentFireball;
		// The field is cleared before the throw so Update stops pinning the ball to her hand.
		currentFireball = null;
		fireball.Throw( -scene.ThrowDirection, Mathf.Max( strength, 0.1f ) );
		scene.IncPower( FinalScene.powerCast, -scene.castWeight );
		scene.EndCast( fireball );
		
		SetSpellActive( false );
		state = State.Idle;
		PlayClip( IDLE1 );
	}
	
	private void DropFireball() {
		if( currentFireball != null ) {
			Destroy( currentFireball.gameObject );
			currentFireball = null;
		}
	}
	
	#endregion
	
	public void SetSpellActive( bool state ) {
		for( int i = 0; i < violettSpells.Length; ++i ) {
			violettSpells[i].enableEmission = state;
		}
	}
	
	void OnCollisionEnter( Collision collision ) {
		if( !collision.gameObject.CompareTag( "SpidernessFireball" ) ) {
			return;
		}
		
		FinalSpidernessFireball fireball = collision.gameObject.GetComponent< FinalSpidernessFireball >();
		scene.InstantiateViolettHit( collision.contacts.Length > 0 ? collision.contacts[0].point : transform.position );
		fireball.OnViolettHit( this );
		// Vitality is reduced even when she is OutOfPower; only the reaction below is skipped.
		scene.IncPower( FinalScene.powerVitality, -scene.violettHitWeight );
		
		if( state == State.OutOfPower ) {
			return;
		}
		if( state == State.GrowPlant && scene.currentPlant != null ) {
			scene.currentPlant.CancelGrowth();
		}
		DropFireball();
		SetSpellActive( false );
		// This ends any running walk or earlier hit reaction, so only one HitReaction drives the
		// state.
		StopAllCoroutines();
		StartCoroutine( HitReaction() );
	}
	
	private IEnumerator HitReaction() {
		if( state == State.Walk ) {
			// she is already on her way to the new level
			transform.position = levels[ currentLevel ].position;
		}
		state = State.Hit;
		yield return StartCoroutine( PlayAndWait( HIT ) );
		if( state == State.Hit ) {
			state = State.Idle;
			PlayClip( IDLE1 );
		}
	}
	
	private bool HasClip( string clip ) {
		return animation != null && animation[ clip ] != null;
	}
	
	private void PlayClip( string clip ) {
		if( HasClip( clip ) ) {
			animation.Rewind( clip );
			animation.CrossFade( clip );
		}
	}
	
	private IEnumerator PlayAndWait( string clip ) {
		if( !HasClip( clip ) ) {
			yield break;
		}
		animation.Rewind( clip );
		// A fade time of 0 with StopAll starts the clip at once. The one-frame yield lets it start
		// before the loop waits for it to become disabled.
		animation.CrossFade( clip, 0, PlayMode.StopAll );
		yield return 0;
		while( animation[ clip ].enabled ) {
			yield return 0;
		}
	}
}
