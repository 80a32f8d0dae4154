/*
 * On each left mouse press, logs the camera ray through the cursor position.
 */
using UnityEngine;

public class MouseClick : MonoBehaviour
{
	public Camera cam;
	
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			Debug.Log(cam.ScreenPointToRay(Input.mousePosition));
		}
	}
}
