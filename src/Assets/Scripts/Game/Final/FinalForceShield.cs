/*
 * Runs Violett's force shield, which follows violettRoot each physics step and reacts to
 * collisions with objects tagged SpidernessFireball. SetVisible changes the collider, the
 * rigidbody kinematic flag, particle emission and state together, and arms a countdown from
 * scene.shieldInterval. When Update sees the countdown pass zero, it asks scene.violettCtrl to
 * switch the shield off. Hits spawn a copy of hitExplosion and a particle burst.
 */
using UnityEngine;

public class FinalForceShield : MonoBehaviour 
{
	public enum State { Active, Hit, Inactive }
	public FinalForceShield.State state;

	public ParticleSystem[] particles;
	public float timer;
	public FinalScene scene;
	private Color clr1, clr2;
    public bool enabledOnAwake = false;
    float elapsed = 0;
    public Transform violettRoot;

    public HitExplosion hitExplosion;
    public ParticleSystem hitShieldParticle;

    void Start()
    {
        SetVisible(enabledOnAwake, false);
    }

	public bool IsVisible {
		// Visibility is read from the first particle system only, so particles must not be empty.
		get { return particles[0].enableEmission; }
	}

	public void SetVisible(bool state = true, bool playSfx = true)
	{
		this.state = state ? State.Active : State.Inactive;
		// -1 leaves the countdown idle, because Update only counts while the timer is above zero.
		timer = state ? scene.shieldInterval : -1;
		if(playSfx) scene.PlaySfx( state ? FinalSceneSFX.ViolettEnchantShield : FinalSceneSFX.ViolettDisenchantShield );
		collider.enabled = state;
		rigidbody.isKinematic = !state;
		for(int a = 0; a < particles.Length; ++a) particles[a].enableEmission = state;
	}

    void FixedUpdate()
    {
        // The position is copied in FixedUpdate so the collider sits on Violett for each physics
        // step.
        transform.position = violettRoot.transform.position;
    }

	protected void Update()
	{
		// Fires once. For example, 0.01 minus a 0.02 frame gives -0.01, which turns the shield
		// off, and later frames skip this block.
		if(timer > 0) {
			timer -= Time.deltaTime;
			if(timer < 0) scene.violettCtrl.SetShieldActive(false);
		}
	}

	void OnCollisionEnter(Collision collision) {
		Debug.Log("VIOLETT SHIELD HIT: "+collision.gameObject);
		if(collision.gameObject.CompareTag("SpidernessFireball"))
        {
			FinalSpidernessFireball fireball = collision.gameObject.GetComponent<FinalSpidernessFireball>();
            // Fireball hits get a 1.5 power explosion at the first contact point, using that
            // point's own z.
            InstantiateHitExplosion(collision.contacts[0].point, 1.5f, collision.contacts[0].point.z);
			fireball.OnViolettShieldHit( this );
			state = State.Hit;
			// After a hit, the shield is turned off through violettCtrl half a second later.
			timer = 0.5f;
        }
	}

	public void OnForceShieldHit(FinalViolettFireball fireball, Vector3 contactPoint)
	{
        InstantiateHitExplosion(contactPoint);
	}

    public void InstantiateHitExplosion(Vector3 position, float power = 1, float z = -1.2f)
    {
        // Created at the origin. Show then places it at the hit position.
        GameObject explosion = Instantiate(hitExplosion.gameObject, Vector3.zero
            , hitExplosion.transform.rotation) as GameObject;
        explosion.SetActive(true);
        // Passes 0.3 times power to Show, which is 0.45 for a fireball hit.
        explosion.GetComponent<HitExplosion>().Show(position, 0.3f * power, z);
        hitShieldParticle.Emit(8);
    }

    public bool SetTempInactive()
    {
        // Returns the previous collider state. State, timer and particles are left as they were.
        bool wasActive = collider.enabled;
        collider.enabled = false;
        rigidbody.isKinematic = true;
        return wasActive;
    }
}
