using UnityEngine;

/// <summary>
/// Gui object for item rendering.
/// </summary>
public class GuiSlot : GuiBase {
  public int id=-1;
  /// <summary>
  /// -1 means no count, and ChangeCounterFrame hides both digits for it.
  /// </summary>
  public int count=-1; // -1 only fot hold
  public Sprite[] counters;
  public int index=-1;

  /// <summary>
  /// Setting this toggles every renderer in counters, including the item image at counters[0].
  /// </summary>
  public virtual bool visible { // for animations avoiding
    get { return _visible; }
    set { 
      _visible=value;
      foreach(Sprite s in counters)
        s.renderer.enabled=value;
    }
  }
  bool _visible;

  protected override void Start() {
    base.Start();
    // Captured before any SetSpeed call, so RestoreSpeed returns to the start value.
    restoreSpeed=speed;
    // Needs at least three Sprite components here or in children. Index 0 is the item image, and 1
    // and 2 are the digits.
    counters=gameObject.GetComponentsInChildren<Sprite>();
    counters[0].ChangeFrame(gui.inventory.startNumber,true, false);
    counters[1].ChangeFrame(gui.inventory.startNumber,true, false);
    counters[2].ChangeFrame(gui.inventory.startNumber,true, false);
  }

  protected override void Update() {
    base.Update();
  }

  /// <summary>
  /// Change appearence of slot(spite) by the sprite name.
  /// </summary>
  /// <returns><c>true</c>, if apperance was changed, <c>false</c> otherwise.</returns>
  /// <param name="name">Name of the sprite.</param>
  public bool SetApperance(string name) {
    counters[0].ChangeFrame(name,true, false);
    return true;
  }

  /// <summary>
  /// Change appearence of slot(spite) by the sprite index.
  /// </summary>
  /// <returns><c>true</c>, if apperance was changed, <c>false</c> otherwise.</returns>
  /// <param name="index">Index in animation.</param>
  public bool SetApperance(int index) {
    counters[0].ChangeFrame(index,true, false);
    return true;
  }

  public bool SetVisible(bool enabled) {
    visible=enabled;
    return true;
  }

  public bool SetAlpha(float val) {
    foreach(Sprite s in counters) {
      Color c=s.renderer.material.color;
      c.a=val;
      s.renderer.material.color=c;
    }
    // The held slot keeps its visibility and only changes alpha.
    if(this!=gui.inventory.itemHeld) {
      if(val>0)
        visible=true;
      else
        visible=false;
    }
    return true;
  }

  /// <summary>
  /// Changes the counter(number) frame.
  /// </summary>
  /// <returns><c>true</c>, if counter frame was changed, <c>false</c> otherwise.</returns>
  /// <param name="count">Count.</param>
  public bool ChangeCounterFrame(int count) {
    // Digit frames are startNumber plus the digit. For example, 27 shows 2 then 7, 5 shows only 5,
    // and 0 hides both. From three digits up, only the first two are shown.
    if(count>-1) {
      string str=count.ToString();
      char[] charArray = str.ToCharArray();
      int[] counts=new int[charArray.Length];
      for(int i=0;i<charArray.Length;i++) {
        counts[i]=int.Parse(charArray[i].ToString());
      }
      if(counts.Length!=1) {
        counters[1].gameObject.SetActive(true);
        counters[1].ChangeFrame(gui.inventory.startNumber+counts[0],true, false);
      } else  if(counts[0]==0) {
        counters[1].gameObject.SetActive(false);
      } else {
        counters[1].gameObject.SetActive(true);
        counters[1].ChangeFrame(gui.inventory.startNumber+counts[0],true, false);
      }
      if(counts.Length>1) {
        counters[2].gameObject.SetActive(true);
        counters[2].ChangeFrame(gui.inventory.startNumber+counts[1],true, false);
      } else {
        counters[2].gameObject.SetActive(false);
      }
    } else {
      counters[1].gameObject.SetActive(false);
      counters[2].gameObject.SetActive(false);
    }
    return true;
  }

  /// <summary>
  /// Gui orders acces this to move slot to destination node.
  /// </summary>
  public bool MoveToDestinationNode() { return MoveTo(gui.inventory.mover.nodes[index]); }
  /// <summary>
  /// Gui clicked acces this to jump slot to destination node.
  /// </summary>
  public bool JumpToDestinationNode() { return JumpTo(gui.inventory.mover.nodes[index]); }

  float restoreSpeed;

  /// <summary>
  /// Moves to back pack.
  /// </summary>
  public bool MoveToBackPack() {
    // Alpha is distance/10, so it fades as the slot nears the backpack. For example, 5 units gives
    // 0.5, and beyond 10 units alpha exceeds 1.
    float d=Vector2.Distance(gui.backPack.transform.position,transform.position);
    SetAlpha(d/10f);
    return MoveTo(gui.backPack.transform);
  }
  public bool JumpToBackPack() { return JumpTo(gui.backPack.transform); }

  public bool ChangeCount(int count) {
    this.count=count;
    return true;
  }

  public bool ChangeIndex(int index) {
    this.index=index;
    return true;
  }
  public bool ChangeIndexLast() {
    // One past the current last index, for a slot about to be appended.
    index=gui.inventory.items.Count;
    return true;
  }

  public bool ChangeId(int id) {
    this.id=id;
    return true;
  }

  public bool ChangeParent(Transform parent) {
    transform.parent=parent;
    return true;
  }

  public bool SetSpeed(float val) { speed=val; return true; }

  public bool RestoreSpeed() { speed=restoreSpeed; return true; }
}
