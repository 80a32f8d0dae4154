/*
 * When destroyed, calls OnLevelWasUnloaded on the assigned texture loader target.
 */
using UnityEngine;

public class UnloadNotifier : MonoBehaviour {

	public ITextureLoader target;

	void OnDestroy()
	{
		target.OnLevelWasUnloaded();
	}


}
