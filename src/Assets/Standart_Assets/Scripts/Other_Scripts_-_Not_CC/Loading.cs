/*
 * Loading-screen coroutine that shows an icon for the target location or a clock, frees unused
 * assets, and loads the location's scene asynchronously, falling back to the menu scene. After a
 * short pause it frees unused assets again.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
	public GameObject clock;
	private AsyncOperation asyncLoad;
	private AsyncOperation unload;
	public GameObject[] sceneIcons;

	private IEnumerator Start()
	{
		int idx = (int)AdventureManager.Instance.currentLocation;
		if (idx < 0 || idx >= sceneIcons.Length - 1) {
			clock.SetActive(true);
			SetClockPosition ();
		} else {
			sceneIcons[idx].SetActive (true);
			if (sceneIcons[idx].animation != null)
			{
				sceneIcons[idx].animation.Play();
			}
		}
		
		unload = Resources.UnloadUnusedAssets ();
		yield return unload;

		asyncLoad = Application.LoadLevelAsync(GetSceneLocation(AdventureManager.Instance.currentLocation));
		// If the requested level did not start loading, the menu scene is requested instead.
		if (!Application.isLoadingLevel) {
			Debug.LogWarning(string.Format("Level \"{0}\" not found, loading menu...", GetSceneLocation(AdventureManager.Instance.currentLocation)));
			asyncLoad = Application.LoadLevelAsync(Location.Menu.ToString().ToLower());
		}
		yield return asyncLoad;
		
		yield return new WaitForSeconds(0.3f);
		
		unload = Resources.UnloadUnusedAssets ();
		yield return unload;
	}

	public static string GetSceneLocation(Location loc) {
		if (loc == Location.Slimaki) {
			// Slimaki replaces Slimak
			return "slimak";
		}
		return loc.ToString().ToLower();
	}
	
	private void SetClockPosition()
	{
		// Visible width of the orthographic camera: size 10 and aspect 1.5 give 30, which places
		// the clock at x 10.
		float width = Camera.main.orthographicSize * 2 * Camera.main.aspect;
		clock.transform.position = new Vector3(width * 0.5f -5, -9, 5);
	}
}
