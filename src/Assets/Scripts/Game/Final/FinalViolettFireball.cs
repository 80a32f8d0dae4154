using UnityEngine;

// Violett's fireball in the final fight: held at her hand while she charges it,
// then thrown; it is spent on Her Spiderness, on her force shield, or when it leaves the arena.
public class FinalViolettFireball : MonoBehaviour {
	// fireballs alive, the scene's own one included
	public static int TOTAL_COUNT = 0;
	
	public ParticleSystem[] emitters;
	
	[System.NonSerialized]
	public float throwStrength;
	
	private bool thrown = false;
	
	void Awake() {
		TOTAL_COUNT++;
		
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
	}
	
	void OnDestroy() {
		TOTAL_COUNT--;
	}
	
	public void Throw( Vector3 dir, float strength ) {
		throwStrength = strength;
		thrown = true;
		
		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;
		rigidbody.AddForce( dir * (0.6f + strength * 0.6f), ForceMode.Impulse );
	}
	
	void Update() {
		if( thrown ) {
			if( transform.position.x > 2 || transform.position.y < -1.4f || transform.position.x < -2.2f )
			{
				OnThrowMissed();
			}
		}
	}
	
	private void OnThrowMissed() {
		Destroy( gameObject );
	}
	
	public void OnSpidernessHit( FinalSpidernessController ctrl ) {
		Destroy( gameObject );
	}
	
	public void OnSpidernessForceShieldHit( FinalSpidernessForceShield shield ) {
		StopEmmisionAndDestroyAfterWhile();
	}
	
	private void StopEmmisionAndDestroyAfterWhile( float delay = 0.3f ) {
		for( int i = 0; i < emitters.Length; ++i ) {
			emitters[i].enableEmission = false;
		}
		collider.enabled = false;
		rigidbody.Sleep();
		rigidbody.isKinematic = true;
		
		Destroy( gameObject, delay );
	}
}
