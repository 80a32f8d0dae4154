/*
 * Keeps one of several portals live. The active index lives in adventure variable 30273, and
 * OnBeforeEnter disables every portal's colliders before enabling only that one. OnPortalEnter
 * switches portals, playing a leave cutscene for the old index and an arrival cutscene for the new
 * one, with extra cutscenes chosen by other adventure variables. The three kladka items lose their
 * colliders unless the new portal is 2.
 */
using UnityEngine;

public class RasputinPortale : AdventureItem {
	[System.Serializable]
	public class PortalInfo {
		public Collider[] avaiable;
		
		public void SetActive() {
			for(int i=0; i<avaiable.Length; i++) {
				avaiable[i].enabled = true;
			}
		}
		
		public void SetDeactive() {
			for(int i=0; i<avaiable.Length; i++) {
				avaiable[i].enabled = false;
			}	
		}
	}
	
	public PortalInfo[] portal;
	public AdventureItem[] kladka;
	
	int activePortal;
	
	public override int OnBeforeEnter(bool play) {
		activePortal = AdventureManager.Instance.GetVariable(30273);
		
		for(int i=0; i<portal.Length; i++) {
			portal[i].SetDeactive();
		}
		
		// The stored variable is used directly as an index, so it must lie within the portal
		// array.
		portal[activePortal].SetActive();
		
		return -1;
	}
	
	public void OnPortalEnter(string s, int id) {
		
		// The new id is saved first, but activePortal keeps the old index until further down, so
		// the cutscene 76+activePortal belongs to the portal being left; e.g. leaving 1 for 2
		// plays 77 here and 65 on arrival.
		AdventureManager.Instance.SetVariable(30273, id);
		portal[activePortal].SetDeactive();
		
		CutsceneManager.Instance.PlayCutscene(76+activePortal);
		
		if(activePortal == 0) {
			CutsceneManager.Instance.PlayCutscene(86);
			
		}
		
		activePortal = id;
		portal[activePortal].SetActive();
		
		CutsceneManager.Instance.PlayCutscene(63+activePortal);
		
		if(activePortal == 0 && AdventureManager.Instance.GetVariable(1849) == 7) {
			CutsceneManager.Instance.PlayCutscene(73);
		}
		
		// Any portal other than 2 switches off all three kladka colliders; arriving at 2 instead
		// plays one of two cutscene sets, chosen by variable 30274.
		if(activePortal != 2) {
			kladka[0].SetColliderEnabled(false, true);
			kladka[1].SetColliderEnabled(false, true);
			kladka[2].SetColliderEnabled(false, true);
		} else {
			if(AdventureManager.Instance.GetVariable(30274) == 3) {
				CutsceneManager.Instance.PlayCutscene(68);
				CutsceneManager.Instance.PlayCutscene(69);
				CutsceneManager.Instance.PlayCutscene(70);
			} else {
				CutsceneManager.Instance.PlayCutscene(81);
				CutsceneManager.Instance.PlayCutscene(82);
				CutsceneManager.Instance.PlayCutscene(83);
				
				if(AdventureManager.Instance.GetVariable(1841) == 7) {
					CutsceneManager.Instance.PlayCutscene(68);
				}
				
				if(AdventureManager.Instance.GetVariable(1842) == 7) {
					CutsceneManager.Instance.PlayCutscene(69);
				}
			}
		}	
	}
}
