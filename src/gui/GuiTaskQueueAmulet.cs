/*
 * Turns the GUI's instant mode off when its queue empties.
 */
using UnityEngine;

public class GuiTaskQueueAmulet : GuiTaskQueue {
  protected override void OnTaskQueueEmpty() {
    gui.instant=false;
  }
}
