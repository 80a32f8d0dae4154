/*
 * Serializable pairing of a joint transform with a float effect value, set in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class NonAffectedJoints {
	
	public Transform joint;
	public float effect;
}
