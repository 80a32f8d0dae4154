/*
 * Drives a BawialniaKsiega. A successful swipe disables this collider, plays the success clip,
 * marks the ksiega Przesunieta and sets variable 1405 to 12. A failed swipe plays the fail clip.
 */
using UnityEngine;

public class AdventureKsiega : AdventureItem {
	
	public BawialniaKsiega ksiega;
	
	public void ZmienPolozenie(string p, int n)
	{
		ksiega.state = BawialniaKsiega.State.Przesunieta;
		ksiega.animation.Play(ksiega.clipSucces.name);
	}
	
	public override void OnSwipeSuccess(string successVariable, BroadcastCollider broadcastCollider)
	{
		base.OnSwipeSuccess(successVariable, broadcastCollider);
		// This check makes success apply only once; after Przesunieta, neither later successes nor
		// failures do anything here.
		if (ksiega.state == BawialniaKsiega.State.Nieruszona)
		{
			collider.enabled = false;
			ZmienPolozenie(string.Empty, 0);
			AdventureManager.Instance.SetVariable(1405, 12);
		}
	}
	
	public override void OnSwipeFail(string failVariable, BroadcastCollider broadcastCollider)
	{
		base.OnSwipeFail(failVariable, broadcastCollider);
		if (ksiega.state == BawialniaKsiega.State.Nieruszona)
		{
			ksiega.animation.Play(ksiega.clipFailed.name);
		}
	}
	
}
