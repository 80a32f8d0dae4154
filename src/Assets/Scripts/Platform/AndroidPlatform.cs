/*
 * Declares AndroidPlatform as a MonoBehaviour component with no fields or behaviour.
 */
using UnityEngine;
using System.Security.Cryptography;

public class AndroidPlatform : MonoBehaviour
{

}
