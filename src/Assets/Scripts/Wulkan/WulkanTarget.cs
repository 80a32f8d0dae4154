/*
 * Hit target for WulkanArmata: distance is its hit radius, drawn as a gizmo sphere, and
 * AdventureVarible reads and writes its saved state value.
 */
using UnityEngine;

public class WulkanTarget : AdventureItem
{
    public float distance;
    public Color color = Color.red;
    
    void OnDrawGizmos()
    {
        Gizmos.color = color;
        Gizmos.DrawSphere(transform.position,distance);
    }
    
    public int AdventureVarible
    {
        get{return Data.State.value;}
        set{Data.State.value = value;}
    }
}
