using UnityEngine;

/// <summary>
/// GUI VIOLETT BACKPACK: the backpack of the older gui.
/// </summary>
public class GuiViolettBackpack : GuiViolettBase 
{
}
