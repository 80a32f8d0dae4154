/*
 * Drives burner animations and colliders from the distance between palnikTransform and violett.
 * Initialize must be called first: it sets waterPower when variable 30009 is 16, starts the
 * burners fully on, disables powerBalls and enables fireColliders. Only with waterPower does
 * Update keep recomputing the distance. Shield particles switch when the raw value crosses 1, and
 * below 0.2 the powerBalls replace the fireColliders.
 */
using UnityEngine;

public class WiezaFireControl : MonoBehaviour
{

    public GameObject[] palnik;
    public float normalizedDistance;
    public Transform palnikTransform;
    public Transform violett;
    public bool waterPower;
    public Collider[] powerBalls;
    public Collider[] fireColliders;
    public ParticleSystem[] shieldParticle;

    private float lastDistance;

    public void Initialize()
    {
        if (AdventureManager.Instance.GetVariable(30009) == 16)
        {
            waterPower = true;
        }
        for (int i = 0; i < palnik.Length; i++)
        {
            // Full fire_up weight and zero fire_down leave the burners in their full pose until
            // UpdatePalniki blends them.
            palnik[i].animation.Blend("fire_up", 1.0f);
            palnik[i].animation.Blend("fire_down", 0.0f);
        }

        for (int i = 0; i < powerBalls.Length; i++)
        {
            powerBalls[i].enabled = false;
        }
        for (int i = 0; i < fireColliders.Length; i++)
        {
            fireColliders[i].enabled = true;
        }
        if (waterPower)
        {
            // Distance is scaled by 0.8 and shifted down by 0.4, so 0.5 units gives 0, 1.0 gives
            // 0.4 and 1.75 gives 1.
            normalizedDistance = Vector3.Distance(palnikTransform.position, violett.position) * (1 / 1.25f) - (1 / 1.25f) / 2.0f;
            // lastDistance keeps the unclamped value so a crossing of 1 can be seen on the next
            // update.
            lastDistance = normalizedDistance;
            normalizedDistance = Mathf.Clamp01(normalizedDistance);
            for (int i = 0; i < shieldParticle.Length; i++)
            {
                if (normalizedDistance < 1f)
                {
                    shieldParticle[i].enableEmission = true;
                }
                else
                {

                    shieldParticle[i].enableEmission = false;
                    shieldParticle[i].Clear();
                }
            }
            UpdatePalniki();
        }
        else
        {
            normalizedDistance = 1.1f;
            lastDistance = normalizedDistance;
            for (int i = 0; i < shieldParticle.Length; i++)
            {
                shieldParticle[i].enableEmission = false;
                shieldParticle[i].Clear();
            }
        }
    }

    void UpdatePalniki()
    {
        normalizedDistance = Vector3.Distance(palnikTransform.position, violett.position) * (1 / 1.25f) - (1 / 1.25f) / 2.0f;
        // Emission toggles only when the value crosses 1 between updates, not every frame. A value
        // of exactly 1 on either side triggers nothing.
        if (lastDistance > 1.0f && normalizedDistance < 1.0f)
        {
            for (int i = 0; i < shieldParticle.Length; i++)
            {
                shieldParticle[i].enableEmission = true;
            }
        }
        if (lastDistance < 1.0f && normalizedDistance > 1.0f)
        {
            for (int i = 0; i < shieldParticle.Length; i++)
            {
                shieldParticle[i].enableEmission = false;
            }
        }
        lastDistance = normalizedDistance;
        normalizedDistance = Mathf.Clamp01(normalizedDistance);
        for (int i = 0; i < palnik.Length; i++)
        {
            // The two weights sum to 1: at 0.25 fire_up gets 0.25 and fire_down gets 0.75.
            palnik[i].animation.Blend("fire_up", normalizedDistance);
            palnik[i].animation.Blend("fire_down", 1.0f - normalizedDistance);
        }

        for (int i = 0; i < powerBalls.Length; i++)
        {
            // Below 0.2, which means closer than 0.75 units, the powerBalls colliders turn on and
            // the fireColliders turn off.
            if (normalizedDistance < 0.2f)
            {
                powerBalls[i].enabled = true;
            }
            else
            {
                powerBalls[i].enabled = false;
            }
        }

        for (int i = 0; i < fireColliders.Length; i++)
        {
            if (normalizedDistance < 0.2f)
            {
                fireColliders[i].enabled = false;
            }
            else
            {
                fireColliders[i].enabled = true;
            }
        }

    }

    void Update()
    {
        if (waterPower)
        {
            UpdatePalniki();
        }
    }
}
