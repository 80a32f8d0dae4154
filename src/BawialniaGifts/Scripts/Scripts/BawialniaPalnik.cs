/*
 * Burner in a group where only one is on. Switch lights this burner once and turns off every other
 * burner in palniki that is on. Activate and ResetAnim show and hide the fire object.
 */
using UnityEngine;

public class BawialniaPalnik : BawialniaBasic {

	public bool isOn = false;
	public BawialniaPalnik[] palniki;
	public GameObject fire;
	
	public void Switch()
	{
		// If it is already on: no clip, no sound, and the others are left as they are.
		if (isOn) return;
		animation.Play("Take 001");
		isOn = true;
		((SoundPlayer)GetComponent(typeof(SoundPlayer))).Play();
		foreach(BawialniaPalnik otherPalnik in palniki)
		{
			if (otherPalnik.isOn)
			{
				otherPalnik.animation.Play("Off");
				otherPalnik.isOn = false;
				otherPalnik.fire.SetActive(false);
			}
		}
	}
	
	public override void Activate()
	{
		base.Activate();
		fire.SetActive(true);
	}
	
	public override void ResetAnim()
	{
		base.ResetAnim();
		fire.SetActive(false);
	}
}
