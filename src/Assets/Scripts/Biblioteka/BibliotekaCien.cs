/*
 * Each frame, shows a black overlay only while violett's layer variable is 64. Its alpha is 1.6
 * minus the distance to target, clamped to 0.5..1, so distance 0.8 gives alpha 0.8.
 */
using UnityEngine;

public class BibliotekaCien : MonoBehaviour
{
	public Transform target;

	public Renderer render;

	public AdventureNPC violett;

	private void LateUpdate()
	{
		if (violett.LayerVariableValue != 64)
		{
			render.enabled = false;
		}
		else
		{
			render.enabled = true;
		}
		float num = Vector3.Distance(target.transform.position, base.transform.position);
		num = 1.6f - num;
		num = Mathf.Clamp(num, 0.5f, 1f);
		render.material.color = new Color(0f, 0f, 0f, num);
	}
}
