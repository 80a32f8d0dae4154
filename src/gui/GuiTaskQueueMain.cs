using UnityEngine;

public class GuiTaskQueueMain : GuiTaskQueue {
  protected override void OnTaskQueueEmpty() {
    // Input stays disabled from the first queued task until the queue drains.
    gui.SetInput(true);
    gui.instant=false;
  }

  /// <summary>
  /// Raises the last gui frist task beggin event.
  /// </summary>
  protected override void OnTaskQueueNotEmptyAnymore() {
    gui.SetInput(false);
  }
}
