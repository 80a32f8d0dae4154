/*
 * On start, flags devices with a shader level under 20 or less than 64 MB of video memory. The
 * first OnGUI then schedules a dialog 2.2 s later that pauses time and offers to continue or quit.
 */
using UnityEngine;

public class BigFishRequirementsChecker : MonoBehaviour {

	public SplashScene splash;


	void Start() {
		if(SystemInfo.graphicsShaderLevel < 20 | SystemInfo.graphicsMemorySize < 64) {
			quit = true;
		}
	}

	bool quit;
	bool message;

	void OnGUI() {
		// quit is cleared right after Invoke, so the message is scheduled only once.
		if(quit) {
			Invoke("QuitMessage",2.2f);
			quit = false;
		}
		if(message) {
			GUI.Box(new Rect(20, Screen.height - 150, Screen.width - 40, 130),"");
			GUIStyle l = GUI.skin.GetStyle("Label");
			l.alignment = TextAnchor.UpperCenter;
			GUI.Label(new Rect(40, Screen.height - 130, Screen.width - 80, 80), "Your video card does not meet the minimum requirements for running this game. This game requires at least video card with pixel shader 2.0 and 512mb of visual memory!", l);
			// Ignore restores time scale, hides the cursor and loads the splash's next scene.
			if(GUI.Button(new Rect(Screen.width * 0.5f -150, Screen.height-80, 80,40),"Ignore")) {
				Time.timeScale = 1;
				Screen.showCursor = false;
				Application.LoadLevel(splash.nextSceneName);
			}
			if(GUI.Button(new Rect(Screen.width * 0.5f + 150 - 80, Screen.height-80, 80,40),"Quit")) {
				Application.Quit();
			}
		}
	}

	void QuitMessage() {
		message = true;
		Time.timeScale = 0;
		splash.inputEnabled = false;
		Cursor.SetCursor(null, Vector3.zero, CursorMode.Auto);
		Screen.showCursor = true;
	}

}
