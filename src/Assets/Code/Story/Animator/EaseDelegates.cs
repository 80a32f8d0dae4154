using UnityEngine;

/// <summary>
/// Ease float.
/// </summary>
[AddComponentMenu("Animation2D/Animate")]
public delegate float EaseFloat(float time, float valueStart, float valueEnd, float duration);

/// <summary>
/// Ease vector3.
/// </summary>
public delegate Vector3 EaseVector3(float time, Vector3 valueStart, Vector3 valueEnd, float duration);
