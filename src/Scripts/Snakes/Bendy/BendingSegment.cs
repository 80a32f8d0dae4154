/*
 * Serializable settings for bending a chain of transforms from firstTransform to lastTransform,
 * tuned in the inspector. The NonSerialized fields hold working state that Unity does not save, so
 * it starts at default values on load.
 */
using UnityEngine;

[System.Serializable]
public class BendingSegment
{
	public Transform firstTransform;
	public Transform lastTransform;
	
	public float bendingMultiplier = 0.6f;
	public float maxAngleDifference = 30f;
	public float maxBendingAngle = 80f;
	public float responsiveness = 5f;
	public float thresholdAngleDifference;
	
	
	/// <summary>
	/// Working values excluded from serialization and never shown in the inspector.
	/// </summary>
	[System.NonSerialized]
	internal float angleH;
	
	[System.NonSerialized]
	internal float angleV;
	
	[System.NonSerialized]
	internal Vector3 dirUp;

	[System.NonSerialized]
	internal Vector3 referenceLookDir;
	
	[System.NonSerialized]
	internal Vector3 referenceUpDir;

	[System.NonSerialized]
	internal int chainLength;

	[System.NonSerialized]
	internal Quaternion[] origRotations;
}
