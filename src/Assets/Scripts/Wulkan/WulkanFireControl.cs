/*
 * Blends burner flames by violett's distance to palnikTransform. Begin runs 0.03 s after Start: it
 * sets waterPower when variable 30012 is 2 and blends every palnik fully to fire_up. With
 * waterPower on, Update recomputes each frame a weight between 0 and 1. It blends fire_up by that
 * weight and fire_down by the rest, and turns particle emission on only when the weight is 0.2 or
 * less. Without waterPower, the flames keep their initial blend.
 */
using UnityEngine;

public class WulkanFireControl : MonoBehaviour
{
    public GameObject[] palnik;
    /// <summary>
    /// The weight is distance*dM - dA, clamped to 0..1. With 32 and 16, a distance of 0.5 or less
    /// gives 0, 0.53125 or more gives 1, and 0.515 gives 0.48.
    /// </summary>
    public float dM=32;
    public float dA=16;
    public float normalizedDistance;
    public Transform palnikTransform;
    public Transform violett;
    private float targetWeight;
    public bool waterPower;
    
    public ParticleSystem [] particles;
    
    public void Start()
    {
        Invoke("Begin",0.03f);       
    }
    void Begin()
    {
        if(AdventureManager.Instance.GetVariable(30012) == 0x02)
        {
            waterPower = true;
        }
        
        for(int i =0 ; i<palnik.Length; i++)
        {
           palnik[i].animation.Blend("fire_up",1.0f);
           palnik[i].animation.Blend("fire_down",0.0f);
        }
        if(waterPower)
        {
            normalizedDistance= Vector3.Distance(palnikTransform.position,violett.position)*dM - dA;
            normalizedDistance = Mathf.Clamp01(normalizedDistance);
            targetWeight = normalizedDistance;
        }
        else
        {
            targetWeight = 1.0f;
        }
    }
    void UpdatePalniki()
    {
        normalizedDistance= Vector3.Distance(palnikTransform.position,violett.position)*dM - dA;
        normalizedDistance = Mathf.Clamp01(normalizedDistance);
        targetWeight = normalizedDistance;
        
        for(int i =0 ; i<palnik.Length; i++)
        {
            palnik[i].animation.Blend("fire_up",targetWeight);
            palnik[i].animation.Blend("fire_down",1.0f-targetWeight);
        }
        for(int i =0 ; i<particles.Length; i++)
        {
            if(targetWeight > 0.2f)
            particles[i].enableEmission = false;
            else
            particles[i].enableEmission = true;
        }
    }
    void Update()
    {
        if(waterPower)
        UpdatePalniki();
    }
}
