using UnityEngine;

// A hit flash of the final fight: shown where a fireball struck, at the given scale and depth,
// and removed when its particles have played.
public class HitExplosion : MonoBehaviour {
	public ParticleSystem[] particles;
	public float lifetime = 1.5f;
	
	public void Show( Vector3 pos, float scale, float z ) {
		pos.z = z;
		transform.position = pos;
		transform.localScale = Vector3.one * scale;
		
		if( particles == null || particles.Length == 0 ) {
			particles = GetComponentsInChildren< ParticleSystem >();
		}
		for( int i = 0; i < particles.Length; ++i ) {
			particles[i].enableEmission = true;
			particles[i].Play();
		}
		
		if( animation != null && animation.clip != null ) {
			animation.Play();
		}
		
		if( lifetime > 0 ) {
			Destroy( gameObject, lifetime );
		}
	}
}
