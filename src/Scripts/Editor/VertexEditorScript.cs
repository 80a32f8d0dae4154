/*
 * Empty MonoBehaviour component with no fields or methods of its own.
 */
using UnityEngine;
using UnityEditor;

public class VertexEditorScript : MonoBehaviour {

}
