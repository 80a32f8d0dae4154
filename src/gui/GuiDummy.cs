using UnityEngine;

/// <summary>
/// The flying slot that shows the amount added to or taken from an item of the inventory.
/// </summary>
public class GuiDummy : GuiSlot {
  /// <summary>
  /// Takes the place (index) of the given slot, so that it flies to that slot's node.
  /// </summary>
  public bool ChangeIndex(GuiSlot slot) {
    // Only the index is taken over; this always returns true.
    index=slot.index;
    return true;
  }
}
