/*
 * Runs a spider fireball from throw to removal. After Fire turns on gravity and applies an
 * impulse, Update turns the effect in emitters[3] toward the flight direction and destroys the
 * ball outside x -2.2 to 2 or below y -1.4. A hit on the spider destroys it at once; hits on
 * violett, a shield or a plant stop its emission, freeze it and destroy it after a delay.
 */
using UnityEngine;

public class FinalSpidernessFireball : MonoBehaviour {
    public ParticleSystem[] emitters;

	public void SetFireballActive( bool state )
	{
		// With four emitters the first three change emission while the fourth is switched by
		// activating its object; at least four entries are needed.
		for(int i=0; i<emitters.Length -1; i++)
		{
			emitters[i].enableEmission = state;
		}
		emitters[3].gameObject.SetActive(state);
	}
	
	public void Fire( Vector3 dir, float power ) {
		rigidbody.useGravity = true;
		rigidbody.AddForce( dir*power, ForceMode.Impulse );
		
		float angle = Mathf.Atan2( rigidbody.velocity.y, rigidbody.velocity.x );
		emitters[3].transform.rotation = Quaternion.Euler(new Vector3(0,0,angle*Mathf.Rad2Deg));
	}
	
	void Update() {
		// Gravity is off until Fire, so a ball not yet thrown is neither turned nor
		// bounds-checked.
		if( rigidbody.useGravity ) {
			float angle = Mathf.Atan2( rigidbody.velocity.y, rigidbody.velocity.x );
			emitters[3].transform.rotation = Quaternion.Euler(new Vector3(0,0,angle*Mathf.Rad2Deg));
			
			if( transform.position.x > 2 || transform.position.y < -1.4f || transform.position.x < -2.2f )
			{
				OnThrowMissed();
			}
		}
	}
	
	private void OnThrowMissed() {
		Destroy( gameObject );
	}
	
	public void OnSpidernessHit( FinalViolettFireball fireball ) {
		Destroy( gameObject );
	}
	
	public void OnViolettHit( FinalViolettController ctrl ) {
		StopEmmisionAndDestroyAfterWhile();
	}

	public void OnViolettShieldHit( FinalForceShield shiled ) {
		StopEmmisionAndDestroyAfterWhile();
	}

	public void OnPlantHit( FinalShieldingPlant finalShieldingPlant ) {
		StopEmmisionAndDestroyAfterWhile();
	}

	/// <summary>
	/// The delay gives the particles already emitted time to fade before the object goes.
	/// </summary>
	private void StopEmmisionAndDestroyAfterWhile(float delay = 0.3f) {
		for( int i = 0; i < emitters.Length; ++i ) {
			emitters[i].enableEmission = false;
		}
		collider.enabled = false;
		rigidbody.Sleep();
		rigidbody.isKinematic = true;

		Destroy( gameObject, delay );
	}
}
