/*
 * Switches a BawialniaPalnik on and stores this ItemId in variable 30242; SetPalnik reapplies the
 * switch only for the item whose id is stored.
 */
using UnityEngine;

public class AdventurePalnik : AdventureItem {
	
	public BawialniaPalnik palnik;
	
	public void WlaczPalnik(string palinkm, int nr)
	{
		palnik.Switch();
		AdventureManager.Instance.SetVariable(30242, ItemId);
		Debug.LogWarning(ItemId);
	}
	
	public void SetPalnik(string palinkm, int nr)
	{
		if (AdventureManager.Instance.GetVariable(30242) == ItemId)
			palnik.Switch();
	}
}
