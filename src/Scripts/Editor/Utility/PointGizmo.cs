/*
 * Component that holds a gizmo color and size, which default to yellow and 0.1.
 */
using UnityEngine;
using UnityEditor;

public class PointGizmo : MonoBehaviour {
	
	public Color color = Color.yellow;
	public float size = 0.1f;
}
