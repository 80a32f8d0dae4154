using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gui of items mover.
/// </summary>
public class GuiMover : GuiBase {
  /// <summary>
  /// Local x spacing between items and between nodes. ScrollCenter divides by a literal 12, so both
  /// must change together.
  /// </summary>
  public const int ITEM_SPACE=12;
  /// <summary>
  /// Target transform of the mover.
  /// </summary>
  public Transform Target;
  public List<Transform> nodes;
  public bool holding=false;
  public float power=0;
  /// <summary>
  /// Starting value only. Start overwrites it from the screen aspect ratio unless the ratio falls
  /// between 1.87 and 1.93.
  /// </summary>
  public int ITEMS_VISIBLE_ON_SIDE = 4;

  protected override void Start() {
    base.Start();

    // The checks run in order, and each narrower one overrides the last. For example, 2.0 gives 6,
    // 16:9 (1.78) gives 4, 16:10 (1.6) gives 3 and 4:3 (1.33) gives 2.
    float w=Screen.width;
    float h=Screen.height;
    float t=w/h;
    if(t > 1.93f)
      ITEMS_VISIBLE_ON_SIDE=6;
    if(t < 1.87f)
      ITEMS_VISIBLE_ON_SIDE=4;
    if(t < 1.67f)
      ITEMS_VISIBLE_ON_SIDE=3;
    if(t < 1.5f)
      ITEMS_VISIBLE_ON_SIDE=2;
    // Twenty nodes at x = 0, 12, 24 and so on. Slots index into this list, so an index of 20 or
    // more has no node.
    CreateNodes(20,12);
  }

  public bool DrawRightArrow { get { return _DrawRightArrow; } }
  public bool DrawLeftArrow { get { return _DrawLeftArrow; } }
  bool _DrawRightArrow = false;
  bool _DrawLeftArrow = false;

  protected override void Update() {
    // While GUI tasks run the line is frozen, including the base movement.
    if(gui.tasks.IsThereAnyTask)
      return;

    base.Update();

    // Everything fits on screen, so the line is pinned at the left spring position and no arrows
    // are shown.
    if(!IsScrollingNeeded()) {
      _DrawRightArrow=false;
      _DrawLeftArrow=false;
      ScrollSpringLeft();
      if(gui.inventory.visible)
        MoveTo(Target);
      else
        JumpTo(Target);
      return;
    }

    _DrawLeftArrow = !IsScrollLastLeft();
    _DrawRightArrow = !IsScrollLastRight();

    // Released: the line coasts on power, which decays toward zero each frame, then snaps to the
    // nearest item.
    if(!holding) { // physic of roll
      if(!IsScrollSpringLeft() && !IsScrollSpringRight()) {
        if(Mathf.Abs(power)>0.1f) {
          JumpTo(Target);
          // Exponential decay. At 60 fps each frame keeps about 83% of power.
          power=Mathf.Lerp(power,0,10*Time.deltaTime);
          Scroll(power);
        } else {
          // Clamp to the spring range before centring, so centring always starts from an in-range
          // position.
          ScrollSpringSides();
          ScrollCenter();
          MoveTo(Target);
          power=0;
        }
      } else {
        // Past a spring limit, power accelerates at 20 units/s² back toward the range. Once the
        // limit is crossed, the line is set exactly on it.
        if(IsScrollSpringLeft()) {
          power-=20*Time.deltaTime;
          Scroll(power);
          if(!IsScrollSpringLeft()) {
            ScrollSpringLeft();
            power=0;
          }
        }
        if(IsScrollSpringRight()) {
          power+=20*Time.deltaTime;
          Scroll(power);
          if(!IsScrollSpringRight()) {
            ScrollSpringRight();
            power=0;
          }
        }
        MoveTo(Target);
      }
    } else { // holding
      JumpTo(Target);
    }
  }

  /// <summary>
  /// Springs the line back to its side limits if it is scrolled past them.
  /// </summary>
  public void ScrollSpringSides() {
    if(IsScrollSpringLeft())
      ScrollSpringLeft();
    if(IsScrollSpringRight())
      ScrollSpringRight();
  }

  protected override void OnMoveStartStop() {}

  void CreateNodes(int count,float distance) {
    nodes=new List<Transform>();
    for(var i=0;i<count;i++) {
      GameObject go=new GameObject("P"+i);
      go.transform.parent=this.transform;
      go.transform.localPosition=new Vector3(distance*i,0,0);
      go.AddComponent("GizmoNode");
      nodes.Add(go.transform);
    }
  }

  /// <summary>
  /// Determines if scrolling the line is needed.
  /// </summary>
  /// <returns><c>true</c> if scrolling is needed; otherwise, <c>false</c>.</returns>
  public bool IsScrollingNeeded() {
    // Scrolling starts when items exceed both sides plus the centre slot. With 4 per side, that
    // means 10 or more items.
    if(gui.inventory.items.Count>ITEMS_VISIBLE_ON_SIDE*2+1)
      return true;
    return false;
  }

  /// <summary>
  /// Scroll the specified val.
  /// </summary>
  /// <param name="val">Value.</param>
  public void Scroll(float val) {
    // Hard edges are 0 and -(ITEM_SPACE*(Count-1)). The Is* checks also zero power when hit, which
    // stops the coast.
    Vector3 pos=Target.transform.localPosition;
    pos.x+=val;
    Target.transform.localPosition=pos;
    if(IsScrollMaxRight())
      ScrollMaxRight();
    if(IsScrollMaxLeft())
      ScrollMaxLeft();
  }

  /// <summary>
  /// Scrolls to the last item.
  /// </summary>
  /// <returns><c>true</c>, if to last index was scrolled, <c>false</c> otherwise.</returns>
  public bool ScrollToLastIndex() {
    // Count is one past the last index. ScrollToIndex then clamps this to the right spring
    // position.
    return ScrollToIndex(gui.inventory.items.Count);
  }

  /// <summary>
  /// Scrolls to item index.
  /// </summary>
  /// <returns><c>true</c>, if to item index was scrolled, <c>false</c> otherwise.</returns>
  /// <param name="item">Item.</param>
  public bool ScrollToItemIndex(GuiItem item) {
    return ScrollToIndex(item.index);
  }

  /// <summary>
  /// Scrolls to item by index.
  /// </summary>
  /// <returns><c>true</c>, if to index was scrolled, <c>false</c> otherwise.</returns>
  /// <param name="index">Index.</param>
  public bool ScrollToIndex(int index) { 
    if(!IsScrollingNeeded()) {
      ScrollSpringLeft();
      MoveTo(Target);
      return true;
    }
    Vector3 pos=Target.transform.localPosition;
    // Item i sits at the centre when x = -i*12, for example -60 for index 5. ScrollSpringSides
    // then clamps into the spring range.
    pos.x=-(index*ITEM_SPACE);
    Target.transform.localPosition=pos;
    ScrollSpringSides(); 
    return true;
  }

  /// <summary>
  /// Scrolling line plus line half peace.
  /// </summary>
  public void ScrollCenter() {
    // Subtracting 0.5 before truncating toward zero rounds negative x to the nearest multiple of
    // 12. For example, -25 gives -24 and -31 gives -36.
    float v=Target.transform.localPosition.x/12f;
    int vt=(int)(v-0.5f);
    Vector3 pos=Target.transform.localPosition;
    pos.x=vt*ITEM_SPACE;
    Target.transform.localPosition=pos;
  }

  /// <summary>
  /// Determines if the line cointains last left item.
  /// </summary>
  /// <returns><c>true</c> if line is scrolled not to the last left item; otherwise, <c>false</c>.</returns>
  public bool IsScrollSpringLeft() { return Target.transform.localPosition.x>-(ITEM_SPACE*ITEMS_VISIBLE_ON_SIDE); }

  /// <summary>
  /// Determines if line contains last right item.
  /// </summary>
  /// <returns><c>true</c> if line is scrolled not to the last right item; otherwise, <c>false</c>.</returns>
  public bool IsScrollSpringRight() { return Target.transform.localPosition.x<-(ITEM_SPACE*(gui.inventory.items.Count-1-ITEMS_VISIBLE_ON_SIDE)); }

  /// <summary>
  /// Determines if line contains last two left items.
  /// </summary>
  /// <returns><c>true</c> if line is scrolled not to last two left items; otherwise, <c>false</c>.</returns>
  public bool IsScrollLastLeft() { return Target.transform.localPosition.x>-(ITEM_SPACE*(ITEMS_VISIBLE_ON_SIDE+1)); }

  /// <summary>
  /// Determines if line contains last two right items.
  /// </summary>
  /// <returns><c>true</c> if line is scrolled not to last two right items; otherwise, <c>false</c>.</returns>
  public bool IsScrollLastRight() { return Target.transform.localPosition.x<-(ITEM_SPACE*(gui.inventory.items.Count-2-ITEMS_VISIBLE_ON_SIDE)); }

  /// <summary>
  /// Scrolls the line to the last left item.
  /// </summary>
  void ScrollSpringLeft() {
    Vector3 pos=Target.transform.localPosition;
    pos.x=-(ITEM_SPACE*ITEMS_VISIBLE_ON_SIDE);
    Target.transform.localPosition=pos;
  }

  /// <summary>
  /// Scrolls the line to the last right item.
  /// </summary>
  void ScrollSpringRight() {
    Vector3 pos=Target.transform.localPosition;
    // With 12 items and 4 per side, this is -(12*7) = -84, against a left spring of -48.
    pos.x=-(ITEM_SPACE*(gui.inventory.items.Count-1-ITEMS_VISIBLE_ON_SIDE));
    Target.transform.localPosition=pos;
  }

  /// <summary>
  /// Determines if line is scrolled to the very left edge.
  /// </summary>
  /// <returns><c>true</c> if line is exceeded left edge; otherwise, <c>false</c>.</returns>
  bool IsScrollMaxLeft() {
    // This query has a side effect: it zeroes power whenever the edge is exceeded.
    if(Target.transform.localPosition.x>0) {
      power=0;
      return true;
    }
    return false;
  }

  /// <summary>
  /// Scrolls the line to the very left edge.
  /// </summary>
  void ScrollMaxLeft() {
    // Only x is clamped; y and z are kept.
    Vector3 pos=new Vector3(0,Target.transform.localPosition.y,Target.transform.localPosition.z);
    Target.transform.localPosition=pos;
  }

  /// <summary>
  /// Determines if line is scrolled to the very right edge.
  /// </summary>
  /// <returns><c>true</c> if line is exceeded right edge; otherwise, <c>false</c>.</returns>
  bool IsScrollMaxRight() {
    // Like IsScrollMaxLeft, this zeroes power whenever the edge is exceeded.
    if(Target.transform.localPosition.x<-(ITEM_SPACE*(gui.inventory.items.Count-1))) {
      power=0;
      return true;
    }
    return false;
  }

  /// <summary>
  /// Scrolls the line to the very right edge.
  /// </summary>
  void ScrollMaxRight() {
    Vector3 pos=new Vector3(-(ITEM_SPACE*(gui.inventory.items.Count-1)),Target.transform.localPosition.y,Target.transform.localPosition.z);
    Target.transform.localPosition=pos;
  }
}
