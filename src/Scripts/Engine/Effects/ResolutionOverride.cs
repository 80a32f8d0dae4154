/*
 * Component whose only method, Awake, is empty.
 */
using UnityEngine;

public class ResolutionOverride : MonoBehaviour {
	void Awake()
	{
	}
}
