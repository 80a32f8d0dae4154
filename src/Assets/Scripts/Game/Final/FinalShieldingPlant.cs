/*
 * Runs a growable shield plant by scrubbing one clamped animation clip: animationTime is the
 * single position, and LateUpdate writes it into the clip and samples the pose each frame. The
 * player's growth (UserGrowing) moves it forward along the scene's growth curve and costs flora
 * power, and a fireball hit sends it back (Withering) to a lower band. While the plant grows or
 * withers, the box collider height and the scene's violett controller follow the normalized
 * position. Awake must run before OnInitialize, which injects the scene that RequestPlantGrowth
 * and the UserGrowing and Withering updates read.
 */
using UnityEngine;

public class FinalShieldingPlant : MonoBehaviour {
    public static readonly string ROZWIJANIE = "Rozwijanie";
	public int currentLevel, nextLevel;

	//set by controller
	[System.NonSerialized]
	public int index;

	public enum State {
		Idle,
		Growing,
		Withering,
		UserGrowing
	}

	public State state;
	
	/// <summary>
	/// Level marks as fractions of the clip; Awake multiplies them by the clip length, so a 2 s
	/// clip gives {0, 0.7, 1.0, 2.0} seconds.
	/// </summary>
	public float[] levelsAnimationTimes = new float[] { 0, 0.35f, 0.5f, 1.0f };
	
	private Animation anim;
	private AnimationState animState;
	private float animationTime;
	private float animationLength;
	
	private float plantSpeed = 1.5f;
	private BoxCollider boxCollider;
	
	//injected by scene
	private FinalScene scene;
	
	public GameObject hitExplotion;
	
	void Awake () {
		boxCollider = GetComponent<BoxCollider>();

		anim = animation;
		animState = anim[ROZWIJANIE];
		animationLength = animState.length;
        // ClampForever holds the last pose once time passes the clip end instead of looping.
        animState.wrapMode = WrapMode.ClampForever;
		
		for( int i = 0; i < levelsAnimationTimes.Length; ++i ) {
			levelsAnimationTimes[i] *= animState.length;
		}
	}
	
	/// <summary>
	/// Must be called before any growth request, since those paths dereference scene.
	/// </summary>
	public void OnInitialize( FinalScene scene, int index ) {
		this.scene = scene;
		this.index = index;
		
		//init
		anim.Play( animState.name );
		SetPlantLevel( 0 );
	}
	
	public void CancelGrowth() {
		if( state == State.UserGrowing )
		{
			StopPlantGrowth();
		}
	}
	
	/**
	 * Toggles plant growth state
	 */
	public bool TogglePlantGrowth() {
		if( state == State.UserGrowing ) {
			StopPlantGrowth();
			return true;
		}
		
		return RequestPlantGrowth();
	}
	
	/**
	 * Starts plant growth
	 */
	public bool RequestPlantGrowth() {
		// Growth starts only from Idle, below the clip end, and when the scene allows it; each
		// start charges floraWeight by adding its negative to flora power.
		if( scene.CanGrowPlant(this) && animationTime < animationLength && state == State.Idle )
		{
			scene.IncPower( FinalScene.powerFlora, -scene.floraWeight );
			
			scene.UseFlora = true;
			scene.StartGrowPlant( this );
			state = State.UserGrowing;
			// Enabled so the pose sampled in LateUpdate follows animationTime while growing.
			animState.enabled = true;
			
			return true;
		}
		
		return false;
	}
	
	
	/**
	 * Stops plant growth
	 */
	public void StopPlantGrowth() {
		// Leaving UserGrowing also ends the scene's growth and freezes the pose; leaving Withering
		// only returns to Idle and keeps the state enabled.
		if( state == State.UserGrowing)
		{
			scene.EndGrowPlant( this );

			state = State.Idle;
			animState.enabled = false;
		}
		else if( state == State.Withering )
		{
			state = State.Idle;
		}
	}
	
	/**
	 * Sets plant to desired level
	 */
	public void SetPlantLevel( int level ) {
		// With the default four marks a level of 7 becomes 3 and -2 becomes 0; nextLevel is reset
		// so Grow and Wither count from here.
		currentLevel = Mathf.Clamp( level, 0, levelsAnimationTimes.Length - 1 );
		nextLevel = currentLevel;
		animationTime = levelsAnimationTimes[currentLevel];
		anim.Sample();
		
		state = State.Idle;
	}
	
	public bool IsShieldingViolett() {
		return currentLevel > 0;
	}
	
	/**
	 * Grows to next level
	 */
	public bool Grow() {
		// Only raises the target; Update's Growing case then advances at plain real time until the
		// target mark, so repeated calls before arrival stack up.
		if( nextLevel >= levelsAnimationTimes.Length - 1 ) {
			return false;
		}
		
		nextLevel++;
		state = State.Growing;
		
		return true;
	}
	
	/**
	 * Wither to the state -1
	 */
	public bool Wither() {
		// The Withering branch of Update stops at targetNormalizedTime, which OnPlantHit sets, not
		// at nextLevel.
		if( nextLevel <= 0 ) {
			return false;
		}
		
		nextLevel--;
		state = State.Withering;
		
		return true;
	}
	
	//normTime <0,FinalScene.plantGrowthCurve.length>
	private void AdjustCollider( float normTime ) {
		if( normTime > 0 && normTime <= 1 ) {
			//image plant is taken as 140 percent height of cover area
			//box center is taken as half height
			if( !boxCollider.enabled) {
				boxCollider.enabled = true;
				// The body takes part in physics only while its collider is on.
				rigidbody.isKinematic = false;
			}
			
			float y = 140f * scene.plantColliderSizeCurve.Evaluate( normTime ) * 0.5f;
			
			Vector3 temp = boxCollider.center;
			temp.y = y * 0.5f;
			boxCollider.center = temp;
			temp = boxCollider.size;
			temp.y = y;
			boxCollider.size = temp;
		}
		else if( normTime < 1 ) {
			if( boxCollider.enabled ) {
				boxCollider.enabled = false;
				rigidbody.isKinematic = true;
			}
		}
		else {
			//leave as it is
		}
	}
	
	/// <summary>
	/// Shared with OnPlantHit: normalizedTime is the clamped clip position and targetNormalizedTime
	/// is the floor that withering stops at.
	/// </summary>
	private float normalizedTime, targetNormalizedTime;
	void Update() {
		switch( state ) {
		case State.Growing:
			// No curve and no scene calls here, so the collider and the violett growth are not
			// updated while growing by level.
			animationTime += Time.deltaTime;
			
			//stop growing
			if( animationTime >= levelsAnimationTimes[nextLevel] ) {
				animationTime = levelsAnimationTimes[nextLevel];
				currentLevel = nextLevel;
				state = State.Idle;
			}
			
			break;
		
		case State.Withering:
			normalizedTime = Mathf.Clamp01( animationTime / animationLength );
			
			// The stop test runs before the step: when it holds, the target is reported to violett
			// and the collider, while animationTime still gets one more decrement.
			bool cond = normalizedTime <= targetNormalizedTime || normalizedTime < 0.01f || animationTime < 0.01f;
			if( cond ) {
				normalizedTime = targetNormalizedTime;
			}

		// Rate is 1.5 times the curve at the current position, e.g. deltaTime 0.02 and curve 0.8
		// give 0.024 s per frame.
		animationTime -= Time.deltaTime * plantSpeed*scene.plantGrowthCurve.Evaluate(normalizedTime);

			scene.violettCtrl.UpdateGrowth( normalizedTime );
			AdjustCollider( normalizedTime );

			//stop wittering
			if( cond ) {
				StopPlantGrowth();
			}
			
			break;
		
		case State.UserGrowing:
			normalizedTime = Mathf.Clamp01( animationTime / animationLength );
			
			// Same rate as withering, applied upward.
			animationTime += Time.deltaTime * plantSpeed * scene.plantGrowthCurve.Evaluate(normalizedTime);
			
			scene.violettCtrl.UpdateGrowth( normalizedTime );
			AdjustCollider( normalizedTime );

			//if plant pass threshold of swich colider
			if( animationTime > animationLength ) {
				StopPlantGrowth();
			}

			break;
		}
	}
	
	/// <summary>
	/// Runs after Update so the pose always matches the animationTime computed this frame rather
	/// than Unity's own playback clock.
	/// </summary>
	private void LateUpdate() {
		animState.time = animationTime;
		anim.Sample();
	}
	
	/// <summary>
	/// A hit during withering lowers the existing target one more band; otherwise withering starts
	/// from the current position, e.g. 0.7 targets 0.498, a second hit 0.398, a third 0.
	/// </summary>
	protected void OnPlantHit(FinalSpidernessFireball fireball, Vector3 position, float power) {
		GameObject obj = Instantiate( hitExplotion.gameObject, Vector3.zero, hitExplotion.transform.rotation ) as GameObject;
		obj.SetActive( true );
		
		obj.GetComponent< HitExplosion >().Show( position, 0.2f * power, transform.position.z );
		
		float orig;
		if (state == State.Withering)
		{
			
			orig = targetNormalizedTime;
			targetNormalizedTime = GetLowerLevelAnimationTime(targetNormalizedTime);
			
		}
		else
		{
			orig = normalizedTime = Mathf.Clamp01( animationTime / animationLength );
			targetNormalizedTime = GetLowerLevelAnimationTime( normalizedTime );
			state = State.Withering;
		}
		// Also re-enables the state after StopPlantGrowth disabled it, so the withering pose is
		// sampled.
		animState.enabled = true;
		
		Debug.Log(orig + " -> " + targetNormalizedTime);

	}
	
	/// <summary>
	/// Targets lie just under the band thresholds, so calling again on a returned target drops
	/// exactly one band: 0.498 to 0.398 to 0.
	/// </summary>
	private float GetLowerLevelAnimationTime(float t)
	{
		if(t > 0.5f)
			return 0.498f;
		if(t > 0.4f)
			return 0.398f;
		else 
			return 0;
	}
	
	void OnCollisionEnter( Collision collision ) {
		Debug.Log( "PLANT HIT: " + collision.gameObject );
		
		if( collision.gameObject.CompareTag( "SpidernessFireball" ) ) {
			// Ends any user growth first so the scene's EndGrowPlant runs; the fireball is then
			// stopped and the plant withers with power 1.2, an explosion scale of 0.24.
			CancelGrowth();
			
			FinalSpidernessFireball fireball = collision.gameObject.GetComponent< FinalSpidernessFireball >();
			fireball.OnPlantHit( this );
            OnPlantHit( fireball, collision.contacts[0].point, 1.2f );
		}
	}
}
