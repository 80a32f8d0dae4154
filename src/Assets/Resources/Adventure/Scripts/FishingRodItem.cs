/*
 * Adventure item that overrides touch-down with an empty handler.
 */
using UnityEngine;
public class FishingRodItem : AdventureItem
{
	public override void OnInitialize()
	{
		base.OnInitialize();
	}

	public override void OnTouchDown(BroadcastCollider broadcastCollider)
	{
	}
}
