/*
 * Each frame, mutes this object's audio while the game is paused and otherwise sets it to master
 * times SFX volume times 0.25.
 */
using UnityEngine;

public class WulkanFallingRockSound : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        if (AdventureScene.Instance.gameUI.pause.IsPaused)
	    {
	        audio.volume = 0.0f;
        }
	    else
	    {
            audio.volume = SoundSystem.Instance.MasterVolume * SoundSystem.Instance.SfxVolume * 0.25f;
	    }

	}
}
