/*
 * Declares SteamPlatform as a MonoBehaviour component with no fields or behaviour.
 */
using UnityEngine;

public class SteamPlatform : MonoBehaviour
{
        
}
