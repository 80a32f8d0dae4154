/*
 * Declares IOSPlatform as a MonoBehaviour component with no fields or behaviour.
 */
using UnityEngine;

public class IOSPlatform : MonoBehaviour
{
        
}
