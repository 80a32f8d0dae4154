/*
 * On swipe success, sets adventure variable 1408 to 7, turns off the first collider and plays the
 * kuchenka's half-open clip. It then marks the kuchenka DoPolowy, the state
 * BawialniaKuchenka.Activate needs to open fully.
 */
using UnityEngine;

public class AdventureDzwiczki : AdventureItem 
{
	public BawialniaKuchenka kuchenka;
	
	public void ZmienPolozenie(string p, int n)
	{
		Colliders[0].collider.enabled = false;
		kuchenka.animation.Play(kuchenka.clipOpenHalf.name);
		((SoundPlayer)GetComponent(typeof(SoundPlayer))).Play();
		kuchenka.state = BawialniaKuchenka.State.DoPolowy;
	}
	
	public override void OnSwipeSuccess(string successVariable, BroadcastCollider broadcastCollider)
	{
		base.OnSwipeSuccess(successVariable, broadcastCollider);
		AdventureManager.Instance.SetVariable(1408, 7);
		ZmienPolozenie(string.Empty, 0);
	}
}
