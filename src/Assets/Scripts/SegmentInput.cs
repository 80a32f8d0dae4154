/*
 * Empty MonoBehaviour; adding it to an object gives no behavior.
 */
using UnityEngine;

public class SegmentInput : MonoBehaviour 
{
	
}
