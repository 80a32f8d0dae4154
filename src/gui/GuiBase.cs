using UnityEngine;

/// <summary>
/// Base of the gui objects: the gui they belong to and their moving.
/// </summary>
public class GuiBase : MonoBehaviour {
  /// <summary>
  /// Distance below which a moving object is snapped to its target.
  /// </summary>
  public const float SNAP_DISTANCE=0.05f;

  public SuperGui gui;
  public float speed=10;

  public bool isMoving { get { return _isMoving; } }
  bool _isMoving=false;

  protected virtual void Start() {
    FindGui();
  }

  protected virtual void Update() {}

  /// <summary>
  /// Raised when the object starts or stops moving (isMoving tells which).
  /// </summary>
  protected virtual void OnMoveStartStop() {}

  void FindGui() {
    // The scene search runs only while no gui is set.
    if(gui==null)
      gui=Object.FindObjectOfType(typeof(SuperGui)) as SuperGui;
  }

  /// <summary>
  /// Moves the object one step to the target; in the instant gui mode it jumps there.
  /// </summary>
  /// <returns><c>true</c>, when the object is on the target.</returns>
  public bool MoveTo(Transform target) {
    FindGui();
    if(gui!=null && gui.instant)
      return JumpTo(target);
    // Moves speed*deltaTime of the remaining gap, clamped so a long frame can't overshoot. At
    // speed 10 and 60 fps that is a sixth of the gap per frame.
    Vector3 pos=Vector3.Lerp(transform.position,target.position,Mathf.Clamp01(speed*Time.deltaTime));
    // The eased approach never lands exactly, so near the target it jumps.
    if(Vector3.Distance(pos,target.position)<SNAP_DISTANCE)
      return JumpTo(target);
    transform.position=pos;
    SetMoving(true);
    return false;
  }

  /// <summary>
  /// Puts the object on the target at once.
  /// </summary>
  /// <returns><c>true</c>.</returns>
  public bool JumpTo(Transform target) {
    transform.position=target.position;
    SetMoving(false);
    return true;
  }

  void SetMoving(bool moving) {
    // OnMoveStartStop fires only on a change.
    if(_isMoving==moving)
      return;
    _isMoving=moving;
    OnMoveStartStop();
  }
}
