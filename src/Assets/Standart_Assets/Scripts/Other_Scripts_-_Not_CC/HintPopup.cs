/*
 * Tutorial popup that moves its under-collider relative to the game UI and plays its own element
 * animation in place of the standard power dialog.
 */
using UnityEngine;

public class HintPopup : PowerTutorial
{
	public Animation elemAnim;
	
	public override int OnBeforeEnter(bool play)
	{
		base.OnBeforeEnter (play);
		
		Vector3 tempV = AdventureScene.Instance.gameUI.transform.position;
		tempV.z += 5.0f;
		underCollider.transform.position = tempV;
		
		return -1;
	}
	
	public override void PowerDialog(){
		//dont use standart
	}
	
	public override void PowerDialogStop ()
	{
	}
	
	public override void PowerShow (string s = null, int p = 0)
	{
		base.PowerShow (s, p);
		if(elemAnim != null)
		{
			if(ViolettPlayerPrefs.NoSwipe)
			{
				// Picks the variant clip by suffix, so a clip named hint plays hint_noswipe.
				elemAnim.Play(elemAnim.clip.name + "_noswipe");
			}
			else
			{
				elemAnim.Play();	
			}
		}
	}
}
