using UnityEngine;

public class SmallResizer : MonoBehaviour
{
	private void Start()
	{
		float num = Screen.width;
		float num2 = Screen.height;
		Vector3 localPosition = base.transform.localPosition;
		localPosition.x *= Mathf.Clamp(num / num2, 0f, CameraCourtains.MAX_ASPECT) / 1.66f;
		base.transform.localPosition = localPosition;
	}
}
