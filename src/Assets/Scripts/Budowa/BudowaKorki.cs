/*
 * Keeps each korek in sync with saved adventure variables: Init snaps it to the socket named by
 * its stored state, and KorekOnPlace saves a new socket, picks a cutscene, plays a sound and
 * recalculates water flow for the given hole.
 */
using UnityEngine;

public class BudowaKorki : AdventureItem {

	public BudowaScene scene;

	public GameObject[] korek;
	public Transform[] korekSocket;
	public int[] dziuraId;

	public BudowaKorek[] korekScr;

	public int[] korekState = new int[2];

	public void Init() {
		for(int i = 0; i < korekState.Length; i++) {
			// Index 0 reads variable 2809 and index 1 reads 2810; each value is a korekSocket
			// index.
			korekState[i] = AdventureManager.Instance.GetVariable(2809 + i);
			InitKorek(i, korekState[i]);
		}
	}

	private void InitKorek(int id, int state) {
		korek[id].transform.position = korekSocket[state].position;
		korek[id].transform.rotation = korekSocket[state].rotation;
		korek[id].transform.localScale = korekSocket[state].localScale;
	}

	public bool IsMoving {
		get {
			// Only the first two korekScr entries are checked, whatever the length of korekState.
			for(int i = 0; i < 2; i++) {
				if(korekScr[i].IsMoving) {
					return true;
				}
			}
			return false;
		}
	}

	public void KorekOnPlace(int id, int targetId, int idDziury) {
		korekState[id] = targetId;
		// Uses the same variable id that Init reads, so Init restores this socket.
		AdventureManager.Instance.SetVariable(2809 + id, targetId);
		if(!scene.CanViolettDragg) {
			CutsceneManager.Instance.StopCutscene(14);
		} else {
			CutsceneManager.Instance.QueueCutscene(15);
		}
		SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "14/korek");
		scene.CalculateWaterFlow("",idDziury);
	}


}
