/*
 * Logs a label with the cutscene time, using globalTime plus the clip time while a state plays and
 * the controller's last currentTime otherwise.
 */
using UnityEngine;

public class TimeCheck : MonoBehaviour {

	public void CheckCurrentTime(string testName)
	{
		CutsceneController c = FindObjectOfType(typeof(CutsceneController)) as CutsceneController;
		float currentTime = 0;
		currentTime = c.currentTime;
		if (c.state != null && c.state.enabled)
		{
			currentTime = c.globalTime + c.state.time;
		}
	
		Debug.Log(testName + ": " + currentTime);
	}
}
