using UnityEngine;

/// <summary>
/// GUI VIOLETT INVENTORY: the inventory bar of the older gui.
/// </summary>
public class GuiViolettInventory : GuiViolettBase 
{
	/// <summary>
	/// Frame indices of the digits 0-9 in the slots' sprites.
	/// </summary>
	public int[] numbers = new int[10];
}
