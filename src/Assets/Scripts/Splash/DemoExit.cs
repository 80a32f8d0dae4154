/*
 * Shows the system cursor and wires two buttons: exit starts loading the menu scene on press, and
 * buy only logs.
 */
using UnityEngine;

public class DemoExit : MonoBehaviour {

	public Button exitBtn;
	public Button buyButton;

	void Start() {
		Cursor.SetCursor(null, Vector3.zero, CursorMode.Auto);
		Screen.showCursor = true;
		exitBtn.OnClick += exitClick;
		buyButton.OnClick += buyClick;
	}

	void exitClick (InputPhase inputPhase, ButtonBase button)
	{
		if(inputPhase == InputPhase.InputBegan) {
			Application.LoadLevelAsync(Location.Menu.ToString().ToLower());
		}
	}

	void buyClick(InputPhase inputPhase, ButtonBase button) {
		if(inputPhase == InputPhase.InputBegan) {
			Debug.Log("BANG!");
		}
	}

}
