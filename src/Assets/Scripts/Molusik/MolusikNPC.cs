/*
 * Runs one moth NPC as a small state machine saved in adventure variable 1203 plus moldId. On
 * scene entry the saved state picks the pose, hint, idle and collider, and ChangeState writes back
 * each change made through it. While hiding, a coroutine makes the moth peek out at random
 * intervals, with a clickable window of one second. A touch in that window moves it to eating.
 */
using UnityEngine;
using System.Collections;

public class MolusikNPC : AdventureNPC {

	public enum MolState {
		BawiSie, ChowaSie, LeciNaObiad, JeObiad, LapieKlocek, LeciZKlockiem
	}

	public MolState molState;

	public MoleManager manager;
	public int moldId;
	[HideInInspector]
	public bool chowanego;
	public SoundPlayer molSfx;

	/// <summary>
	/// The collider is enabled only for BawiSie. Any other saved state, such as LeciNaObiad, gets
	/// no pose, idle or collider change here.
	/// </summary>
	public override int OnBeforeEnter (bool play) {
		collider.enabled = false;
		molState = (MolState)AdventureManager.Instance.GetVariable(1203 + moldId);
		if(particle != null) {
			particle.enableEmission = false;
		}
		SetOnStartPosition();
		if(molState == MolState.BawiSie ) {	
			idleBehaviour.StartIdle("Base");
			collider.enabled = true;
		}
		if(molState == MolState.ChowaSie) {
			idleBehaviour.StopIdle();
			manager.molAgent[moldId].PlayAnimation(9);
			StartCoroutine("ZabawaWchowanego");
		}
		if(molState == MolState.JeObiad) {
			idleBehaviour.StopIdle();
			ParticleState(true);
			collider.enabled = false;
			manager.molAgent[moldId].PlayAnimation(10);
		}
		return -1;
	}

	/// <summary>
	/// Samples the first frame of mol_run for playing, its last frame for hiding, and the last
	/// frame of mol_dinner for eating, so the moth appears already in place without the clip
	/// playing.
	/// </summary>
	private void SetOnStartPosition() {
		if(molState == MolState.BawiSie) {
			SetHint(AdventureItemHintIcon.Talk);
			if(molSfx.IsPlaying) molSfx.ForceStop(true);
			manager.molAgent[moldId].gameObject.SampleAnimation(manager.molAgent[moldId].animation["mol_run"].clip, 0);
		}
		
		if(molState == MolState.ChowaSie) {
			SetHint(AdventureItemHintIcon.Hand);
			if(molSfx.IsPlaying) molSfx.ForceStop(true);
			manager.molAgent[moldId].gameObject.SampleAnimation(manager.molAgent[moldId].animation["mol_run"].clip, manager.molAgent[moldId].animation["mol_run"].length);
		}

		if(molState == MolState.JeObiad) {
			SetHint(AdventureItemHintIcon.Ignore);
			molSfx.Play();
			manager.molAgent[moldId].gameObject.SampleAnimation(manager.molAgent[moldId].animation["mol_dinner"].clip, manager.molAgent[moldId].animation["mol_dinner"].length);
		}

	}

	public void ChangeState(MolState state) {
		molState = state;
		AdventureManager.Instance.SetVariable(1203+moldId, (int)state);
		if(molState == MolState.BawiSie && molSfx.IsPlaying) molSfx.ForceStop(true);
	}

	/// <summary>
	/// A touch in the hiding state only reaches here during the window opened by ZabawaWchowanego.
	/// It plays cutscene 58 plus moldId and switches the state to JeObiad.
	/// </summary>
	public override void OnTouchDown(BroadcastCollider broadcastCollider) {
		if(molState == MolState.ChowaSie) {
			RequestHint(AdventureItemHintType.Use);
			StopCoroutine("ZabawaWchowanego");
			CutsceneManager.Instance.PlayCutscene(58+moldId);
			PlaySound();
			ChangeState(MolState.JeObiad);
			SetHint(AdventureItemHintIcon.Ignore);
		 	CutsceneManager.Instance.PlayCutsceneChecked(68, true);
		} else {
			base.OnTouchDown(broadcastCollider);
		}

	}


	public override void Update() {
		base.Update();
	}

	public ParticleSystem particle;
	public void ParticleState(bool state) {
		particle.enableEmission = state;
	}

	/// <summary>
	/// Loops until stopped by name. After an initial 3 s, each cycle waits 3 to 8 s, plays the peek
	/// animation, enables the collider 0.2 s later and disables it again after 1 s.
	/// </summary>
	IEnumerator ZabawaWchowanego() {
		collider.enabled = false;
		ChangeState(MolState.ChowaSie);
		SetHint(AdventureItemHintIcon.Hand);
		yield return new WaitForSeconds(3f);
		while(true) {
			yield return new WaitForSeconds(3 + Random.Range(0f, 5f));
			manager.molAgent[moldId].PlayAnimation(8);
			yield return new WaitForSeconds(0.2f);
			collider.enabled = true;
			yield return new WaitForSeconds(1f);
			collider.enabled = false;
		}
	}

	/// <summary>
	/// Resets to playing. ChangeState saves the state before SetOnStartPosition samples the start
	/// pose.
	/// </summary>
	public void PlayAgain(string s, int p) {
		ParticleState(false);
		idleBehaviour.StartIdle("Base");
		molState = MolState.BawiSie;
		ChangeState(molState);
		SetOnStartPosition();
		collider.enabled = true;
	}

	public void PlaySound() {
		Debug.Log("MOL SOUND PLAY");
		molSfx.Play();
	}
	
	public void MoleJedza() {
		ParticleState(true);
	}

	/// <summary>
	/// Counts taken boxes in variable 30226, has the agent store its box id, then plays cutscene 61
	/// plus moldId.
	/// </summary>
	public void TakeBox(string s, int p) {
		AdventureManager.Instance.SetVariable(30226,AdventureManager.Instance.GetVariable(30226) + 1);
		manager.molAgent[moldId].SetBoxVar();
		CutsceneManager.Instance.PlayCutscene(61+moldId);
	}

}
