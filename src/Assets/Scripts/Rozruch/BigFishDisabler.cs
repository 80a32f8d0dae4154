/*
 * Turns off this object's collider and broadcast input when the SplashBigFish scene can be loaded.
 */
using UnityEngine;

public class BigFishDisabler : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(Application.CanStreamedLevelBeLoaded("SplashBigFish")) {
			collider.enabled = false;
			GetComponent<BroadcastCollider>().enabled = false;
		}
	}

}
