/*
 * Empty MonoBehaviour component with no fields or methods of its own.
 */
using UnityEngine;
using UnityEditor;
using System.Linq.Expressions;

public class QuadEditorScript : MonoBehaviour {

}
