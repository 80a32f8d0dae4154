/*
 * Editor gizmo that draws a sphere of the given size and color at this object's position.
 */
using UnityEngine;

public class BawialniaBallNode : MonoBehaviour {
	
	public float size;
	
	public Color color = Color.red;
	
	void OnDrawGizmos()
	{
		Gizmos.color = color;
		Gizmos.DrawSphere(transform.position, size);
	}
}
