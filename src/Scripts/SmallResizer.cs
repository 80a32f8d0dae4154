/*
 * Scales this object's local x once at start by the screen aspect, capped at
 * CameraCourtains.MAX_ASPECT and divided by 1.66.
 */
using UnityEngine;

public class SmallResizer : MonoBehaviour
{
	private void Start()
	{
		float width = Screen.width;
		float height = Screen.height;
		Vector3 localPosition = base.transform.localPosition;
		localPosition.x *= Mathf.Clamp(width / height, 0f, CameraCourtains.MAX_ASPECT) / 1.66f;
		base.transform.localPosition = localPosition;
	}
}
