/*
 * Base for machine parts: Start finds the BawialniaGoldbergMachine in the scene, ResetAnim plays
 * the optional reset clip, and Activate does nothing unless overridden.
 */
using UnityEngine;

public class BawialniaBasic : MonoBehaviour {

	protected BawialniaGoldbergMachine machine;
	public AnimationClip reset;
	
	public virtual void Start ()
	{
		machine = (BawialniaGoldbergMachine) FindObjectOfType(typeof(BawialniaGoldbergMachine));
	}

	public virtual void Activate()
	{
	}
	
	public virtual void ResetAnim()
	{
		if (reset != null)
			animation.Play(reset.name);
		
	}
}
