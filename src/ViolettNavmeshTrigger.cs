/*
 * Trigger volume that reports the player to the current hero's NPC controller on entry and on
 * every stay frame, passing stopNPC. It starts inactive on the ignore-raycast layer until
 * ViolettNavmeshPath.SetTriggersEnabled turns it on.
 */
using UnityEngine;

public class ViolettNavmeshTrigger : MonoBehaviour 
{
	public bool stopNPC 		= true;

	private void Awake()
	{
		SetEnabled(false);		
		gameObject.layer = GlobalLayers.IgnoreRaycast;
	}

	void OnTriggerEnter(Collider other) 
	{
		OnTrigger(other);
	}

	void OnTriggerStay(Collider other) 
	{
		OnTrigger(other);
	}

	protected void OnTrigger(Collider other) 
	{
		if( other.gameObject.CompareTag("Player") && AdventureScene.Instance.CurrentHero != null && AdventureScene.Instance.CurrentHero.NPCController != null)
		{
			AdventureScene.Instance.CurrentHero.NPCController.OnNavmeshTrigger(this, stopNPC);			
		}
	}

	/// <summary>
	/// Deactivating the object stops the trigger callbacks, and the collider is switched along with
	/// it.
	/// </summary>
	public void SetEnabled(bool state)
	{
		gameObject.SetActive(state);
		Collider collider = GetComponent<Collider>();
		if(collider != null)
			collider.enabled = state;
	}
}
