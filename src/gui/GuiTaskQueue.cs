using UnityEngine;
using System.Collections.Generic;

public class GuiTaskQueue : MonoBehaviour
{
  public SuperGui gui;
  private Queue<System.Func<bool>> taskQueue;
  public void Start()
  {
    if (taskQueue == null)
      taskQueue = new Queue<System.Func<bool>>();
  }
  
  public void Add(System.Func<bool> task)
  {
    // Add may run before Start, so the queue is created on demand.
    if (taskQueue == null)
      taskQueue = new Queue<System.Func<bool>>();
    // Raised only on the empty to non-empty transition, before the task is queued.
    if(taskQueue.Count==0)
      OnTaskQueueNotEmptyAnymore();
    taskQueue.Enqueue(task);
  }

  public bool IsThereAnyTask { get { 
      if(taskQueue!=null)
        return taskQueue.Count>0; 
      else
        return false;
    } 
  }

  private void Update()
  {
    // Instant mode drains the whole queue in one frame. Time.deltaTime stays fixed within that
    // loop.
    if(!gui.instant)
      TaskStep();
    else
      while(TaskStep());
  }

  /// <summary>
  /// The head task is invoked every step until it returns true. Returns true while work remains.
  /// </summary>
  private bool TaskStep() {
    if(taskQueue.Count>0) {
      if(taskQueue.Peek().Invoke()) {
        taskQueue.Dequeue();
        if(taskQueue.Count==0) {
          OnTaskQueueEmpty();
          return false;
        }
      }
      return true;
    }
    return false;
  }
  /// <summary>
  /// Waits the time.
  /// </summary>
  /// <returns><c>true</c>, if time was waited, <c>false</c> otherwise.</returns>
  /// <param name="seconds">Seconds.</param>
  public bool WaitTime(ref float seconds) {
    // The caller keeps seconds in its own variable. It counts down across calls and reports done
    // at zero or below.
    seconds-=Time.deltaTime;
    if(seconds<=0)
      return true;
    return false;
  }
  /// <summary>
  /// Raises the last gui task finish event.
  /// </summary>
  protected virtual void OnTaskQueueEmpty() {}
  /// <summary>
  /// Raises the first gui task beggin event.
  /// </summary>
  protected virtual void OnTaskQueueNotEmptyAnymore() {}
}
