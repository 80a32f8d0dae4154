/*
 * Pillarboxes the view on screens wider than 16:9. Cameras get a centred viewport strip, and a
 * black solid-colour camera behind them fills the side bars. Awake and each level load force a
 * full pass, and SetCamera fits cameras added later using the stored x and width.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraCourtains : MonoBehaviour 
{
	public static float MAX_ASPECT = 16f / 9f;
	
	public static CameraCourtains instance;
	
	/// <summary>
	/// Finds an existing instance, or else adds one to the object named "Platform"; it returns null
	/// if neither exists.
	/// </summary>
	public static CameraCourtains Instance {
		get {
			if (instance == null) {
				instance = GameObject.FindObjectOfType<CameraCourtains>();
				if( instance == null ) {
					GameObject guiObject = GameObject.Find("Platform");
					if(guiObject != null) {
						instance = guiObject.AddComponent<CameraCourtains>();
					}
				}
			}
			return instance;
		}
	}
	
	public static CameraCourtains Initialize(GameObject go) {
		instance = go.AddComponent<CameraCourtains>();
		return instance;
	}
	
	public float currentAspect;
	public float width = 1f, x;
	
	private List<Camera> usedCameras;
	
	void Awake () 
	{
		currentAspect = (float)Screen.width / (float)Screen.height;
		if (currentAspect > MAX_ASPECT) {
			// Depth -10 and culling mask 0 make this camera draw only black, beneath every other
			// camera.
			var cam = Platform.Current.gameObject.AddComponent<Camera>();
			cam.depth = -10f;
			cam.clearFlags = CameraClearFlags.SolidColor;
			cam.backgroundColor = Color.black;
			cam.cullingMask = 0;
			cam.useOcclusionCulling = false;
		}
		usedCameras = new List<Camera>();
		CheckCameras(true);
	}
	
	void OnLevelWasLoaded(int level) {
		if( DebuggerLog.CameraCourtains )
			Debug.Log("OnLevelWasLoaded: " + level);
		usedCameras = new List<Camera>();
		CheckCameras(true);
	}
	
	public void CheckCameras (bool force = false) {
		float newAspect = (float)Screen.width / (float)Screen.height;
		if (!force && Mathf.Approximately(currentAspect , newAspect)) {
			return;
		}
		currentAspect = newAspect;
		
		if( DebuggerLog.CameraCourtains )
		Debug.Log ("CheckCameras: " + newAspect);
		
		Camera[] cams = Camera.allCameras;
		cams = GameObject.FindObjectsOfType<Camera>();
		
		if(cams.Length == 0) {
			return;
		}
		
		width = 16f;
		x = 0f;
		// Resetting the first camera to full screen makes its aspect measure the whole screen.
		cams[0].rect = new Rect(0f, 0f, 1f, 1f);
		if (cams[0].aspect > MAX_ASPECT) {
			width = cams[0].aspect * 9f;
		}
		// Example: an aspect of 2.0 gives 18, so x = 2/2/18 ≈ 0.056 and width ≈ 0.889; at 16:9 or
		// narrower, x is 0 and width is 1.
		x = (width - 16f) / 2f / width;
		width = 1f - 2f * x;
		
		for(int i=0; i < cams.Length; i++) {
			usedCameras.Add(cams[i]);
			
			if( DebuggerLog.CameraCourtains )
			Debug.Log ("CAM " + cams[i].name, cams[i]);
			
			if(cams[i].name.Equals("Platform")) {
				continue;
			}
			if (cams[i].aspect > MAX_ASPECT) {
				cams[i].rect = new Rect(x, 0f, width, 1f);
				cams[i].rect = new Rect(x, cams[i].rect.y, width, cams[i].rect.height);
			}
		}
	}
	
	public void SetCamera(Camera cam) {
		// Cameras already handled are skipped, and so is every camera when the screen is no wider
		// than 16:9.
		if(usedCameras.Contains(cam) || currentAspect <= MAX_ASPECT) {
			return;
		}
		
		if( DebuggerLog.CameraCourtains )
			Debug.Log ("CAM " + cam.name, cam);
		
		usedCameras.Add(cam);
		cam.rect = new Rect(x, cam.rect.y, width, cam.rect.height);
	}
}
