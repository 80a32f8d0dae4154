/*
 * Drives the boss spider: each frame it counts down the shield timer, reads developer keys, lets
 * the AI pick a command while Idle, and then advances the current state. Position and state
 * endings follow animation progress: the climb clip moves it between the points, the fall clip
 * plays hit and death, and the cast clip releases a fireball aimed at the violett controller.
 * Fireball collisions call Hit, which takes hp and either recovers or starts the dying fall, which
 * ends in the final cutscene. The force shield is switched through SetShieldActive, whose rules
 * depend on hitCount and tauntPlayed. OnInitialize must inject the scene before Update runs, since
 * nearly every path reads it.
 */
using System;
using UnityEngine;

public class FinalSpidernessController : MonoBehaviour {
	public static readonly string IDLE1 = "Idle1";
	public static readonly string DOWN = "Down";
	public static readonly string DAZZED = "Dazzed";
	public static readonly string GOUP = "Up";
	public static readonly string TAUNT = "Taunt";
	public static readonly string CAST = "Cast2";
	
	/// <summary>
	/// SetCommand acts only on Hit, GoDown, GoUp, Taunt and Cast; the other values do nothing.
	/// </summary>
	public enum SpidernessCommand {
		None = -1,
		Idle,		
		Taunt,
		GoUp,
		GoDown,
		Hit,
		Cast,
		Fire,
		Die,
	}
	
	public enum State {
		Idle,
		Hit,
		GoUp,
		Cast,
		Fire,
		Taunt,
		Dying,
		Dead
	}
	
	/// <summary>
	/// Climbing stops: index 0 is the start, GoUp moves to a lower index and GoDown to a higher
	/// one.
	/// </summary>
	public Transform[] points;
	
	private FinalScene scene;
	
	private SpidernessCommand lastCmd = SpidernessCommand.None;
	private Animation spiderAnim;
	private int currentLevel;
	private int nextLevel;
	
	private State state;
	
	private System.Random random = new System.Random();
	
	public FinalSpidernessFireball fireballPrefab;
	public FinalSpidernessForceShield forceShield;
	/// <summary>
	/// Counts only fireball collisions, not Hit calls from SetCommand, and gates the shield rules.
	/// </summary>
	private int hitCount = 0;
	
	[NonSerialized]
	public int hp;
	
	public float dyingSpeed = 0.4f;
	
	private Vector3 startPoint;
	private SpidernessCommand hitCmd = SpidernessCommand.None;
	
	void Awake() {
		spiderAnim = animation;
		state = State.Idle;
		
		// Idle1 loops on layer -1 under the clips that the other states blend in.
		spiderAnim[IDLE1].wrapMode = WrapMode.Loop;
		spiderAnim[IDLE1].layer = -1;
		spiderAnim[DOWN].wrapMode = WrapMode.ClampForever;
		spiderAnim[GOUP].wrapMode = WrapMode.ClampForever;
        spiderAnim[DAZZED].wrapMode = WrapMode.Loop;
		
		spiderAnim.Play( IDLE1 );
		fireballPrefab.SetFireballActive( false );
	}

    public FinalSpidernessController.State CurrentState
    {
        get
        {
            return state;
        }
    }
	
	/// <summary>
	/// Resets hp to the scene value and the spider to point 0, and passes false to the shield.
	/// </summary>
	public void OnInitialize(FinalScene scene) {
		this.scene = scene;
		hp = scene.spidernessHP;
		
		spiderAnim["Idle1"].layer = -1;
		spiderAnim["Idle1"].wrapMode = WrapMode.Loop;
		spiderAnim.Play( "Idle1" );
		
		currentLevel = 0;
		transform.position = points[ currentLevel ].position;

		SetShieldActive( false );
	}
	
	public void SetCommand(SpidernessCommand cmd) {
		switch(cmd) {
        case SpidernessCommand.Hit:
            Hit(null, Vector3.zero);
            break;
		case SpidernessCommand.GoDown:
			GoDown();
			break;
		case SpidernessCommand.GoUp:
			GoUp();
			break;
		case SpidernessCommand.Taunt:
			Taunt();
			break;
		case SpidernessCommand.Cast:
			Cast();
			break;
		}
	}
	
	/// <summary>
	/// L works alongside the other keys; K, J, P and O are checked in that order and only the first
	/// one pressed acts.
	/// </summary>
	private void CheatsUpdate() {
		if(AdventureManager.IsDeveloper) {
			if( Input.GetKeyDown( KeyCode.L ) ) {
                SetCommand( FinalSpidernessController.SpidernessCommand.Hit );
			}
			if( Input.GetKeyDown( KeyCode.K ) ) {
				SetCommand( FinalSpidernessController.SpidernessCommand.GoUp );
			}
			else if( Input.GetKeyDown( KeyCode.J ) ) {
			   SetCommand( FinalSpidernessController.SpidernessCommand.GoDown );
			}
			else if( Input.GetKeyDown( KeyCode.P ) ) {
			   SetCommand( FinalSpidernessController.SpidernessCommand.Taunt );
			}
			else if( Input.GetKeyDown( KeyCode.O ) ) {
			   SetCommand( FinalSpidernessController.SpidernessCommand.Cast );
			}
		}
	}

	private float Accuracy {
		get {
			//more HP == less accuracy
			float factor = scene.spidernessAccuracy * Mathf.Clamp( hp / (float)scene.spidernessHP * 2.0f, 0.5f, 5 );
			// Returns a uniform offset in [-factor, factor): with accuracy 0.3 at full hp the
			// factor is 0.6, at half hp 0.3, and at a quarter hp or below it bottoms out at 0.15.
			return -factor + (float)random.NextDouble() * factor * 2;
		}
	}
	
	void Update() {
		// Positive means armed; the first frame it drops below zero turns the shield off, and -1
		// marks it disarmed.
		if( turnOffShieldTimer > 0 )
		{
			turnOffShieldTimer -= Time.deltaTime;
			if( turnOffShieldTimer < 0 )
			{
				SetShieldActive( false );
			}
		}
		
		
		CheatsUpdate();
		// The AI runs before the switch, so a command chosen this frame is already handled by the
		// switch this frame.
		UpdateAI();
		
		switch( state )
		{
		case State.Idle:
		
			break;
			
		// The fall clip drives recovery; if the hit cut a climb short, the spider keeps sliding
		// from the hit position to the target point with the same progress, then takes that level.
		case State.Hit:
			switch( hitCmd )
			{
			case SpidernessCommand.GoUp:
				transform.position = Vector3.Lerp( startPoint,
					points[ nextLevel ].position,
					spiderAnim[DOWN].normalizedTime );
				break;
			}
			
			if( spiderAnim[DOWN].normalizedTime >= 1 )
				{
					if( hitCmd == SpidernessCommand.GoUp )
						currentLevel = nextLevel;
					hitCmd = SpidernessCommand.None;
					SetShieldActive( true );
					OnHitFinished();
				}
			break;
			
		case State.Dying:
			// The useGravity check runs the switch to free fall once: after 95% of the fall clip
			// it plays DAZZED and frees the rigidbody, then below y -1.5 it is deactivated and the
			// cutscene starts.
			if( spiderAnim[DOWN].normalizedTime > 0.95f )
			{
				if( !rigidbody.useGravity )
				{
					spiderAnim.Rewind( DAZZED );
					spiderAnim.Blend( DAZZED, 1, 0.1f );
					
					rigidbody.constraints = RigidbodyConstraints.None;
					rigidbody.useGravity = true;
					rigidbody.isKinematic = false;
				}
				
				bool disable = transform.position.y < -1.5f;
				if( disable )
				{
					gameObject.SetActive( false );
					state = State.Dead;
					scene.StartFinalCutscene();
				}
			}
			break;
		
		case State.GoUp:
			// Used for both directions, since GoDown also enters State.GoUp with the same clip.
			transform.position = Vector3.Lerp( points[ currentLevel ].position,
				points[ nextLevel ].position,
				spiderAnim[GOUP].normalizedTime );
				
			if( spiderAnim[GOUP].normalizedTime >= 1 )
			{
				OnGoUpFinished();
			}
			break;
		
		case State.Taunt:
			// The taunt ends once Unity reports its animation state disabled.
			if(!tauntState.enabled) {
                tauntState = null;
				
				state = State.Idle;
			}
			
			break;
			
		case State.Cast:
			// The fireball is released once, after 45% of the cast, aimed at violett in the
			// fireball's z plane plus vecViolettHIT scaled by 1 + Accuracy, e.g. -0.3 gives 0.7
			// times the offset.
			if(castState.enabled) {
				if( currentFireball != null ) {
					if( castState.normalizedTime > 0.45f ) {
												//position of violett
						Vector3 target = scene.violettCtrl.transform.position;
						target.z = currentFireball.transform.position.z;
						Vector3 dir = (target + vecViolettHIT + vecViolettHIT*Accuracy - currentFireball.transform.position).normalized; 
					
						currentFireball.SetFireballActive(true);
						currentFireball.Fire( dir, 0.9f );
						currentFireball = null;
					}
				}
			} else if(!castState.enabled) {
				state = State.Idle;
			}
			
			break;
		}
	}
	
	bool outOfPowerLaughPlayed = false;
	private void UpdateAI() {
		if( state == State.Idle )	{
			if( scene.violettCtrl.state == FinalViolettController.State.OutOfPower ) {
				// Once violett is out of power the spider taunts on the first idle frame and
				// afterwards sends Idle, which SetCommand ignores, so it stays still.
				if( outOfPowerLaughPlayed ) {
					lastCmd = SpidernessCommand.Idle;
					
					SetCommand( SpidernessCommand.Idle );
				}
				else {
					lastCmd = SpidernessCommand.Taunt;
					
					SetCommand( SpidernessCommand.Taunt );
					
					outOfPowerLaughPlayed = true;
				}
				
				return;
			}
			
			// Chance to move next: 0.2 after a move, 0.5 after a cast, 0.7 otherwise.
			switch( lastCmd )
			{
			case SpidernessCommand.GoUp:
			case SpidernessCommand.GoDown:
				RandomMove( 0.2 );
			break;
			case SpidernessCommand.None:
			case SpidernessCommand.Idle:
			case SpidernessCommand.Taunt:
			case SpidernessCommand.Hit:
				RandomMove( 0.7 );
			break;
			case SpidernessCommand.Cast:
			default:
				RandomMove( 0.5 );
			break;
			}
		}
	}
	SpidernessCommand[] moveCmds = new SpidernessCommand[] { SpidernessCommand.GoDown, SpidernessCommand.GoUp };
	/// <summary>
	/// Three of the four action picks are Cast.
	/// </summary>
	SpidernessCommand[] actionCmds = new SpidernessCommand[] { SpidernessCommand.Cast, SpidernessCommand.Cast, SpidernessCommand.Taunt, SpidernessCommand.Cast};
	/// <summary>
	/// A move that fails at an end point leaves the state Idle, so a new pick follows next frame.
	/// </summary>
	private void RandomMove( double movement = 0.5 ) {
		if( random.NextDouble() < movement ) {
			int index = random.Next(moveCmds.Length);
			lastCmd = moveCmds[index];
		}
		else {
			int index = random.Next(actionCmds.Length);
			
			//do not taunt twice
			if( lastCmd == SpidernessCommand.Taunt && actionCmds[index] == SpidernessCommand.Taunt ) {
				// A repeated taunt becomes the next entry; from index 2 that is Cast.
				index = (index+1) % actionCmds.Length;
			}

			lastCmd = actionCmds[index];
		}

		// After the first fireball hit, the next pick is replaced by one forced taunt.
		if( !tauntPlayed && hitCount == 1 ) {
			tauntPlayed = true;
			lastCmd = SpidernessCommand.Taunt;
		}

		SetCommand( lastCmd );
	}
	
	void OnGUI() {
	}
	
	/// <summary>
	/// Fades the fall clip out.
	/// </summary>
	private void OnHitFinished() {
		state = State.Idle;
		
		spiderAnim.Blend( DOWN, 0 );
	}
	
	//damage test
	public bool Hit(FinalViolettFireball fireball, Vector3 contactPoint) {
		switch( state )
		{
		case State.Hit: break;
		case State.GoUp:
			startPoint = transform.position;
			hitCmd = SpidernessCommand.GoUp;
			break;
		case State.Taunt:
			spiderAnim.Blend( TAUNT, 0, 0.1f );
			break;
		case State.Cast:
			if( currentFireball != null )
			{
				currentFireball.OnSpidernessHit( fireball );
				currentFireball = null;
			}
			spiderAnim.Blend( CAST, 0, 0.1f );
			break;
		}

        int weight = scene.spidernessHitWeight;

        if (fireball != null)
        {
            forceShield.InstantiateHitExplosion(contactPoint, 0.3f + fireball.throwStrength*0.6f, false);
            //damage fireball by normal throw
            weight = Mathf.CeilToInt(fireball.throwStrength * scene.spidernessHitWeight);
        }
		
		hp -= weight;
		
		Debug.Log("SPIDERNESS DAMAGE " + weight + ", total: " + hp);
		
		if( hp > 0 )
		{
			scene.PlaySfx( FinalSceneSFX.Kula_Uderza_Pajak );

			animation.Rewind( DOWN );
			animation.Blend( DOWN, 1 );
			
			state = State.Hit;
		}
		else
		{
			// At zero hp control is taken from the player, the shield is hidden and the body stops
			// colliding before the fall starts.
			scene.DisableController();
			scene.PlaySfx( FinalSceneSFX.Pajak_Krzyk );
			forceShield.SetVisible(false);
			rigidbody.isKinematic = true;
			collider.enabled = false;
			
			state = State.Dying;
			
			//dying
			animation[DOWN].wrapMode = WrapMode.ClampForever;
			animation.Rewind( DOWN );
			animation.Blend( DOWN, 1 );
			
		}
		
		return true;
	}
	
	public bool GoUp() {
		
		if( currentLevel == 0 )
			return false;
		
		// Next(10) > 7 means 8 or 9, a 20% chance to drop the shield before climbing.
		if( random.Next(10) > 7 )
		{
			SetShieldActive( false );
		}
		
		nextLevel = currentLevel -1;
		
		animation.Rewind( GOUP );
		animation.Blend( GOUP, 1 );
		state = State.GoUp;
		
		scene.PlaySfx( FinalSceneSFX.Pajak_WdrapujeSie );
		
		return true;
	}
	
	public bool GoDown() {
		if( currentLevel + 1 == points.Length )
			return false;
		
		nextLevel = currentLevel + 1;
		
		animation.Rewind( GOUP );
		animation.Blend( GOUP, 1 );
		state = State.GoUp;
		
		scene.PlaySfx( FinalSceneSFX.Pajak_WdrapujeSie );
		
		return true;
	}

	private void OnGoUpFinished() {
		state = State.Idle;
		spiderAnim.Blend( GOUP, 0 );
		currentLevel = nextLevel;
	}
	
	float turnOffShieldTimer = -1;
	bool tauntPlayed = false;
	
	AnimationState tauntState;
	public void Taunt() {
		SetShieldActive( true );
		
		state = State.Taunt;
		
		spiderAnim.Rewind( TAUNT );
		spiderAnim.Blend( TAUNT, 1, 0.1f );
		tauntState = spiderAnim[TAUNT];
		
		scene.PlaySfx( FinalSceneSFX.Pajak_Smiech1 );
	}
	
	public void SetShieldActive( bool state ) {
		// The request is overridden: dying or no fireball hits yet forces it off, the first hit
		// before the taunt forces it on, otherwise a true request arms the timer and a false one
		// disarms it.
		if( CurrentState == State.Dying ) state = false;
		else if( hitCount == 0 ) state = false;
		else if( !tauntPlayed && hitCount == 1 ) state = true;
		else if( state ) turnOffShieldTimer = scene.spidernessShieldInterval;
		else turnOffShieldTimer = -1;
		
		// The body collider is always the opposite of the shield: when turning on, the body stops
		// colliding before the shield appears; when turning off, the shield hides before the body
		// collides again.
		if( state ) {		
			//only state needs recalculation - but this might be too expensive
			collider.enabled = !state;
			rigidbody.isKinematic = state;
			forceShield.SetVisible( state );
		}
		else {
			forceShield.SetVisible( state );
			
			//only state needs recalculation
			collider.enabled = !state;
			rigidbody.isKinematic = state;
		}
	}
	
	public Vector3 CastPosition = new Vector3(-0.1f, 0.2f, 0);

	AnimationState castState;
	private FinalSpidernessFireball currentFireball = null;
	/// <summary>
	/// The spawn point is projected to the screen and back at violett's distance from the camera,
	/// so the fireball shows at the same screen spot but lies in violett's depth.
	/// </summary>
	public void Cast() {
		state = State.Cast;
		
		Vector3 point = transform.position + CastPosition;		
		Vector3 screenPos = Camera.main.WorldToScreenPoint( point );
		screenPos.z = scene.violettCtrl.transform.position.z - Camera.main.transform.position.z;
		point = Camera.main.ScreenToWorldPoint( screenPos );
		
		// A copy of the prefab whose emitters Awake switched off, so it stays dark until thrown.
		GameObject obj = Instantiate(fireballPrefab.gameObject, point, Quaternion.identity ) as GameObject;
		currentFireball = obj.GetComponent< FinalSpidernessFireball >();

		spiderAnim.Rewind( CAST );
		spiderAnim.Blend( CAST, 1, 0.1f );
		castState = spiderAnim[CAST];

		scene.PlaySfx( FinalSceneSFX.Pajak_RzucaKula );
	}
	
	public Vector3 vecViolettHIT;
	
	void OnCollisionEnter( Collision collision ) {
		Debug.Log( "SPIDERNESS HIT: " + collision.gameObject );
		
		if( collision.gameObject.CompareTag( "Fireball" ) ) {
			
			FinalViolettFireball fireball = collision.gameObject.GetComponent< FinalViolettFireball >();
            Hit( fireball, collision.contacts[0].point );
			
			fireball.OnSpidernessHit( this );

			// Counted after Hit, so the damage is applied before the shield rules see this hit.
			hitCount++;
			if( hitCount == 1 ) {
				SetShieldActive( true );
			}
		}
	}
}
