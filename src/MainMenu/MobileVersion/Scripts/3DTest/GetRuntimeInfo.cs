/*
 * Logs the projection matrix of the assigned camera, or of the main camera if none is assigned,
 * when key 1 is pressed.
 */
using UnityEngine;

public class GetRuntimeInfo : MonoBehaviour
{
	public Camera cam = null;

	void Start()
	{
		if (cam == null) cam = Camera.main;
	}
	
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Alpha1))
		{
			DumpMatrixes();
		}
	}

	void DumpMatrixes()
	{
		Debug.Log(cam.projectionMatrix);
	}
}
