using UnityEngine;

/// <summary>
/// A place node of the gui (the slots' places on the inventory line), drawn in the editor only.
/// </summary>
public class GizmoNode : MonoBehaviour {
  public float size=1;

  /// <summary>
  /// Unity calls this only in the editor; size is the sphere's radius in world units.
  /// </summary>
  void OnDrawGizmos() {
    Gizmos.DrawSphere(transform.position,size);
  }
}
