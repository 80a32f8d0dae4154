/*
 * Hint popup that closes on the first touch of its under-collider and restores normal time scale
 * before hiding.
 */
using UnityEngine;

public class HintPopupFinal : HintPopup
{
	protected override void OnUnderClicked (InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if(inputPhase == InputPhase.InputBegan)
		{
			PowerHide ();
		}
	}
	
	public override void PowerHide ()
	{
		Time.timeScale = 1f;
		base.PowerHide ();
	}
}
