using UnityEngine;
using System.Collections;

// Script of the level "movie": shows the movie named by AdventureManager.MovieName (a blank
// placeholder of movieLength seconds), then goes on to AdventureManager.backLocation as if the
// hero came there from the location before the movie; the outro goes back to the menu, on The End.
public class MovieScene : MonoBehaviour
{
	public float movieLength = 1f;

	private IEnumerator Start()
	{
		AdventureManager manager = AdventureManager.Instance;
		if (DebuggerLog.AdventureScene)
		{
			Debug.Log("Movie " + manager.MovieName + ", then " + manager.backLocation);
		}

		yield return new WaitForSeconds(movieLength);

		Location back = manager.backLocation;
		if (back == Location.Menu)
		{
			ViolettMenuScene.IsTheEnd = true;
		}
		manager.SetLocation(manager.prevLocation, back, Location.Menu);
		Application.LoadLevel("loading");
	}
}
