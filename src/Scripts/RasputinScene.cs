/*
 * Plays a looping bridge sound only while Violett is on the bridge and the NPC controller is idle,
 * and otherwise fades it out and remembers where to resume. The on-bridge flag is set from
 * adventure variable 30278 on entry, or by later ViolettMostek calls.
 */
using UnityEngine;

public class RasputinScene : AdventureScene {
	public NPCController npcController;
	
	private bool violettNaMostku = false;
	
	public SoundPlayer mostekSound;
	private float mostekTime;
	
	public override void Update() {
		base.Update();
		
		if(AdventureManager.IsDeveloper && Input.GetKeyDown(KeyCode.Alpha1)) {
			CutsceneManager.Instance.PlayCutscene(40);
		}
		
		if(npcController.state == NPCController.State.Idle && violettNaMostku) {
			PlayMostekSound();
		} else {
			if(mostekSound.IsPlaying && mostekSound.FadeState != SoundPlayer.FadeType.FadeOut) {
				// The resume point is saved half a second past the stop point, and only while not
				// already fading out, so later frames don't overwrite it.
				mostekTime = mostekSound.audioSource.time + 0.5f;
				mostekSound.Stop(true);
			}
		}
	}
	
	public override int OnBeforeEnter(bool play) {
		ViolettMostek("", AdventureManager.Instance.GetVariable(30278));
		
		return -1;
	}
	
	public void ViolettMostek(string s, int p) {
		// Values other than 0 and 1 leave the flag unchanged.
		if(p == 0) {
			violettNaMostku = false;
		}
		
		if(p == 1) {
			violettNaMostku = true;
		}
	}
	
	private void PlayMostekSound() {
		
		if(!mostekSound.IsPlaying) {
			mostekSound.Play();
			// The seek comes after Play so playback resumes from the saved position.
			mostekSound.audioSource.time = mostekTime;
		}
	}
}
