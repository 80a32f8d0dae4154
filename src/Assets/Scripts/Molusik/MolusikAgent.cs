/*
 * Drives one moth's legacy animations and the box it carries. PlayAnimation maps ids 1 to 10 to
 * crossfades, some of which also trigger sound, particles or cutscenes on the linked MolusikNPC.
 * The box id comes from the manager and is stored in an adventure variable. The box is parented to
 * the socket after a delay, and later released to glide toward the manager's target for that id.
 */
using UnityEngine;
using System.Collections;

public class MolusikAgent : MonoBehaviour {
	
	public Animation mol;
	public MolusikNPC npc;

	void Start() {
		mol.animation["Wychylanie"].speed = 1.4f;
	}

	public void PlayAnimation(int id) {
		switch(id) {
			case 1: mol.CrossFade("Lot", 0.3f); npc.PlaySound();
					break;
			case 2: mol.CrossFade("ZabieranieKlocka", 0.3f);
					break;
			case 3: mol.CrossFade("LatanieZKlockiem", 0.3f); npc.PlaySound();
					break;
			case 4: mol.CrossFade("UkladanieKlockow", 0.3f);
					break;
			case 5: mol.CrossFade("Run", 0.3f);
					break;
			case 6: mol.CrossFade("Siedzenie", 0.3f);
					break;
			case 7: mol.CrossFade("JedzenieWLocie", 0.3f); npc.MoleJedza(); CutsceneManager.Instance.PlayCutsceneChecked(68, true);
					break;
			// Plays the lean-out clip, then queues Hide to follow it.
			case 8: mol.CrossFade("Wychylanie", 0.3f); mol.CrossFadeQueued("Hide", 0.3f);
					break;
			case 9: mol.CrossFade("Hide", 0.3f); npc.StartCoroutine("ZabawaWchowanego");
					break;
			case 10: mol.CrossFade("JedzenieWLocie", 0.3f); 
					break;
		}
	}

	public GameObject boxShadow;
	public GameObject boxObject;
	public GameObject boxSocket;
	public int boxVarId;

	private int boxId;
	
	void TakeBox () {
		StartCoroutine("WaitForAttach");
	}

	public void SetBoxVar() {
		boxId = npc.manager.GetBoxId(npc.moldId);
		AdventureManager.Instance.SetVariable(1239 + boxVarId, boxId);
	}

	/// <summary>
	/// The put clip name is built from boxId, so SetBoxVar must run first. The box's render queue
	/// resets 2 s after the clip starts.
	/// </summary>
	IEnumerator WaitForAttach() {
		yield return new WaitForSeconds(0.8f);
		boxShadow.SetActive(false);
		boxObject.transform.parent = boxSocket.transform;
		boxObject.GetComponent<BroadcastCollider>().cursor = AdventureItemHintIcon.Walk;
		animation.Play("mol_box_put_"+boxId.ToString());
		PlayAnimation(3);
		yield return new WaitForSeconds(2f);
		boxObject.GetComponent<MaterialRenderQueue>().ChangeRenderQueue(0);
	}

	public void MolJe() {
		npc.ChangeState(MolusikNPC.MolState.JeObiad);
	}


	private bool boxLerp;

	void Update() {
		// After PutBox, each frame closes a fraction (deltaTime times 2) of the gap to the target,
		// so the box eases in with no fixed end time.
		if(boxLerp) {

			boxObject.transform.position = Vector3.Lerp(boxObject.transform.position, npc.manager.boxTarget[boxId].transform.position, Time.deltaTime * 2);
			boxObject.transform.rotation = Quaternion.Lerp(boxObject.transform.rotation, npc.manager.boxTarget[boxId].transform.rotation, Time.deltaTime * 2);
			boxObject.transform.localScale = Vector3.Lerp(boxObject.transform.localScale, npc.manager.boxTarget[boxId].transform.localScale, Time.deltaTime * 2);

		}
	}

	void PutBox() {
		boxObject.transform.parent = null;
		boxLerp = true;
	}

	void PlayAgain() {
		npc.PlayAgain("",0);
	}
}
