using UnityEngine;

/// <summary>
/// GUI VIOLETT AMULET: the amulet of the older gui.
/// </summary>
public class GuiViolettAmulet : GuiViolettBase 
{
}
