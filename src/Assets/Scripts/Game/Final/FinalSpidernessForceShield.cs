/*
 * Runs the spider's force shield: SetVisible switches its collider, physics, particle emission,
 * state and timer together and can play the on or off sound, and IsVisible reads the first
 * particle system's emission. A violett fireball striking it spawns a hit explosion with shield
 * sparks and is told it hit the shield. The spider controller also calls InstantiateHitExplosion
 * for body hits, without the sparks.
 */
using UnityEngine;

public class FinalSpidernessForceShield : MonoBehaviour
{
	public enum State
	{
		Active,
		Hit,
		Inactive
	}

	public State state;
	
	public ParticleSystem[] particles;
	
	public float timer;
	
	public FinalScene scene;
	
	private Color clr1;
	private Color clr2;
	
	public bool enabledOnAwake;
	
	public HitExplosion hitExplosion;
	public ParticleSystem hitShieldParticle;

	void Start()
	{
		// Start sets the initial look without playing a sound.
		SetVisible( enabledOnAwake, false );
	}
	
	public bool IsVisible {
		get {
			return particles[ 0 ].enableEmission;
		}
	}
	
	public void Toggle() {
		SetVisible( !IsVisible );
	}
	
	public void ForceFieldHit()
	{
		// Only an active shield moves to Hit; SetVisible resets it to Active or Inactive.
		if( state == State.Active)
		{
			state = State.Hit;
		}
	}
	
	public void SetVisible( bool state = true, bool playSfx = true ) {
		this.state = state ? State.Active : State.Inactive;
		timer = state ? 5 : -1;
		if( playSfx ) {
			scene.PlaySfx( state ? FinalSceneSFX.Tarcza_Wlacza : FinalSceneSFX.Tarcza_Wylacza_3 );
		}
		// The shield collides and is non-kinematic only while visible.
		collider.enabled = state;
		rigidbody.isKinematic = !state;
		
		for( int i = 0; i < particles.Length; ++i )
		{
			particles[i].enableEmission = state;
		}
	}
	
	protected void Update() {
		if( state == State.Hit ) {
			
		} else if( state == State.Active ) {
			
		}
	}

	public void OnForceShieldHit( FinalViolettFireball fireball, Vector3 contactPoint ) {
		// Power is 0.2 plus throw strength, scaled by 0.4 at display, e.g. strength 0.5 gives 0.7
		// and a scale of 0.28.
		InstantiateHitExplosion( contactPoint, 0.2f + fireball.throwStrength, true );
	}

	public void InstantiateHitExplosion( Vector3 position, float power = 1, bool shieldActive = true ) {
		GameObject obj = Instantiate( hitExplosion.gameObject, Vector3.zero, hitExplosion.transform.rotation ) as GameObject;
		obj.SetActive( true );
		obj.GetComponent< HitExplosion >().Show( position, 0.4f*power, -1.2f );
		
		// Eight shield sparks are emitted only for hits on an active shield.
		if( shieldActive ) {
			hitShieldParticle.Emit( 8 );
		}
	}
	
	void OnCollisionEnter( Collision collision ) {
		Debug.Log( "SPIDERNESS SHIELD HIT: " + collision.gameObject );
		
		if( collision.gameObject.CompareTag( "Fireball" ) ) {
			FinalViolettFireball fireball = collision.gameObject.GetComponent< FinalViolettFireball >();
			OnForceShieldHit( fireball, collision.contacts[0].point );
			fireball.OnSpidernessForceShieldHit( this );
		}
	}
}
