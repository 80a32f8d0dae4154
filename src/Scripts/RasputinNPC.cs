/*
 * Plays Rasputin's refusal reactions and a delayed tea idle. InvokeIdle waits 15.8 s before
 * starting the Herbata idle, and PlayNoNo cancels that wait and picks a refusal animation.
 */
using UnityEngine;
using System.Collections;

public class RasputinNPC : AdventureNPC {
	public SoundPlayer siorbanie;
	
	public void InvokeIdle(string s, int p) {
		StartCoroutine("StartIdle");
	}
	
	private IEnumerator StartIdle() {
		yield return new WaitForSeconds(15.8f);
		idleBehaviour.StartIdle("Herbata");
	}
	
	private void PlayOdkladanie() {
		animation.Play("NopeZHerbataOdkladanie");
	}
	
	public void PlayNoNo(string s, int p) {
		StopCoroutine("StartIdle");
		
		if(animation.IsPlaying("Idle3")) {
			// The plain refusal is used only within the first second of Idle3. Later, the sip
			// sound is stopped and the tea variant plays, followed by PlayOdkladanie once that
			// clip's length has passed.
			if(animation["Idle3"].time < 1) {
				animation.CrossFade("Nope", 0.3f);
			} else {
				siorbanie.Stop(true);
				animation.CrossFade("NopeZHerbata", 0.5f);
				
				Invoke("PlayOdkladanie", animation["NopeZHerbata"].clip.length);
			}
		} else {
			animation.CrossFade("Nope", 0.3f);
		}
	}
	
}
