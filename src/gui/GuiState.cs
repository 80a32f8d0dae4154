using UnityEngine;

public class GuiState : GuiBase {
  public bool visible=false;
  public Transform Show;
  public Transform Hide;

  /// <summary>
  /// Last applied value of visible. Polling this against visible detects changes made from outside.
  /// </summary>
  private bool _visible=false;

  private bool _showed=false;

  private bool move;

  protected override void Start() {
    base.Start();
    // Sends the object to Show or Hide on its first frames.
    move=true;
  }
  protected virtual void OnVisibilityChange() {
    _visible=visible;
    move=true;
  }

  protected override void Update() {
    base.Update();

    if(_visible!=visible)
      OnVisibilityChange();
    // Keeps calling MoveTo each frame until it returns true.
    if(move) {
      if(visible) {
        if(MoveTo(Show.transform))
          move=false;
      } else {
        if(MoveTo(Hide.transform))
          move=false;
      }
    }
  }
}

public class GuiStateTimer : GuiState {
  float time;

  protected bool TimerEnabled=false;
  public float countTo=5;
  public bool isRunning { get { return TimerEnabled; } }

  protected override void Start() {
    base.Start();
  }

  /// <summary>
  /// Restarts timer queue in two cases:
  /// 
  /// First IN TIMER RUN.
  ///     Timer was running but was recalled.
  /// 
  /// Second IN TIMER OFF.
  ///     Timer wasnt running at all and was enabled.
  /// </summary>
  public void RestartTimer() {
    time=Time.time;
    TimerEnabled=true;
  }

  protected override void Update() {
    base.Update();
    // Fires once, on the first frame strictly after countTo seconds of scaled time, then stops.
    if(TimerEnabled && time+countTo<Time.time) {
      OnTimer();
      TimerEnabled=false;
    }
  }

  /// <summary>
  /// If object is disabled, timer shutdowns without calling OnTimer handler.
  /// </summary>
  public bool SetTimerEnabled(bool enabled) {
    // Disabling skips OnTimer entirely. Enabling always restarts the count from now.
    TimerEnabled=enabled;
    if(enabled) {
      RestartTimer();
    }
    return true;
  }

  protected virtual void OnTimer() {}
}
