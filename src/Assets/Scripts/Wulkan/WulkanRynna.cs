/*
 * Stores a serialized Left or Right placement and has no behaviour of its own.
 */
using UnityEngine;

public class WulkanRynna : MonoBehaviour 
{
    public placement placed;
    
    public enum placement
    {
        Left = 0,
        Right = 1
    }
}
