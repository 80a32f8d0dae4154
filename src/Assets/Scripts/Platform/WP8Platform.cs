/*
 * Declares WP8Platform as a MonoBehaviour component with no fields or behaviour.
 */
using UnityEngine;

public class WP8Platform : MonoBehaviour
{
}
