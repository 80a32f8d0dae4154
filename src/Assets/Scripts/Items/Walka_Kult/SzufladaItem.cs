/*
 * Handles one drawer of a drawer puzzle that SzufladyMinigra coordinates. openState 7 means open
 * and 8 means closed, and the value is persisted in adventure variable 815 + szufladaId. A touch
 * either plays that drawer's open or close cutscene when the puzzle allows it, or a refusal
 * cutscene. Open and Close, given the (string, int) signature, update the stored state and the
 * puzzle's open count. They also show or hide marker objects and trigger follow-up cutscenes for
 * particular drawer combinations. SetState restores a saved pose with no sound or counting.
 */
using UnityEngine;

public class SzufladaItem : AdventureItem
{
  public SzufladyMinigra minigra;
  public int szufladaId;
  private AnimationState open;
  private AnimationState close;
  public GameObject animationObj;
  public Collider przelacznik;
  public int openState;

  public SzufladaItem()
  {
    // -1 marks a drawer not yet loaded. Initialize replaces it with the stored value.
    this.openState = -1;
  }

  public void Initialize()
  {
    this.openState = AdventureManager.Instance.GetVariable(815 + this.szufladaId);
    this.SetState(this.openState);
  }

  public override void OnTouchDown(BroadcastCollider broadcastCollider)
  {
    this.RequestHint(AdventureItemHintType.Use);
    this.SzufladaTouch();
  }

  private void SzufladaTouch()
  {
    if (!AdventureScene.Instance.CanPlayCutscene)
      return;
    bool flag = false;
    // Drawers 4 and 2 are locked while variable 838 is 10, drawers 3 and 1 while 837 is 10, and
    // drawers 9 and 7 while 844 is 10. A locked drawer plays cutscene 110 and then queues cutscene
    // 1.
    if (this.szufladaId == 4 || this.szufladaId == 2)
    {
      if (AdventureManager.Instance.GetVariable(838) == 10)
      {
        CutsceneManager.Instance.PlayCutscene(110);
        CutsceneManager.Instance.QueueCutscene(1);
        return;
      }
    }
    if (this.szufladaId == 3 || this.szufladaId == 1)
    {
      if (AdventureManager.Instance.GetVariable(837) == 10)
      {
        CutsceneManager.Instance.PlayCutscene(110);
        CutsceneManager.Instance.QueueCutscene(1);
        return;
      }
    }
    if (this.szufladaId == 9 || this.szufladaId == 7)
    {
      if (AdventureManager.Instance.GetVariable(844) == 10)
      {
        CutsceneManager.Instance.PlayCutscene(110);
        CutsceneManager.Instance.QueueCutscene(1);
        return;
      }
    }
    // Since openState holds one value, at most one of these branches runs. Opening plays 111 + 2 ×
    // id and closing plays 112 + 2 × id, so drawer 3 uses 117 to open and 118 to close.
    if (this.minigra.CanOpen(this.szufladaId) && this.openState == 8)
    {
      flag = true;
      CutsceneManager.Instance.PlayCutscene(111 + this.szufladaId * 2);
    }
    if (this.minigra.CanClose(this.szufladaId) && this.openState == 7)
    {
      flag = true;
      CutsceneManager.Instance.PlayCutscene(112 + this.szufladaId * 2);
    }
    if (flag)
      return;
    // A refused touch plays 110 and then queues 133 + 2 × id when the drawer is open, or 132 + 2 ×
    // id otherwise. Drawer 3 would queue 139 or 138, and an unloaded state of -1 takes the second
    // choice.
    CutsceneManager.Instance.PlayCutscene(110);
    if (this.openState == 7)
      CutsceneManager.Instance.QueueCutscene(133 + this.szufladaId * 2);
    else
      CutsceneManager.Instance.QueueCutscene(132 + this.szufladaId * 2);
  }

  public void Open(string s, int p)
  {
    this.animationObj.animation.Play("open");
    this.openState = 7;
    AdventureManager.Instance.SetVariable(815 + this.szufladaId, this.openState);
    // Open and Close rely on the puzzle's count going up or down once per call. Calling either
    // twice in a row would leave the count wrong.
    this.minigra.Open();
    if (this.przelacznik != null)
      this.przelacznik.enabled = false;
    SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "4/szufl-wys");
    if (this.szufladaId == 3)
      this.minigra.znaczek[1].animation.Play("show");
    if (this.szufladaId == 7)
      this.minigra.znaczek[3].animation.Play("show");
    if (this.szufladaId == 9)
      this.minigra.znaczek[4].animation.Play("show");
    if (this.szufladaId == 2)
      this.minigra.znaczek[0].animation.Play("hide");
    if (this.szufladaId == 6)
      this.minigra.znaczek[2].animation.Play("hide");
    // Cutscene 100 fires when entry 1 is open and entry 3 closed while 837 is 11. Close checks the
    // same pair from the other side, so the order in which the drawers move doesn't matter.
    // Cutscene 101 pairs entries 2 and 4 with 838 in the same way.
    if (this.szufladaId == 1 && this.minigra.szuflada[3].openState == 8 && AdventureManager.Instance.GetVariable(837) == 11)
    {
      CutsceneManager.Instance.PlayCutscene(100);
    }
    else
    {
      if (this.szufladaId != 2 || this.minigra.szuflada[4].openState != 8 || AdventureManager.Instance.GetVariable(838) != 11)
        return;
      CutsceneManager.Instance.PlayCutscene(101);
    }
  }

  public void Close(string s, int p)
  {
    this.animationObj.animation.Play("close");
    this.openState = 8;
    AdventureManager.Instance.SetVariable(815 + this.szufladaId, this.openState);
    this.minigra.Close();
    if (this.przelacznik != null)
      this.przelacznik.enabled = true;
    SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "4/szufl-wys");
    if (this.szufladaId == 3)
      this.minigra.znaczek[1].animation.Play("hide");
    if (this.szufladaId == 7)
      this.minigra.znaczek[3].animation.Play("hide");
    if (this.szufladaId == 9)
      this.minigra.znaczek[4].animation.Play("hide");
    if (this.szufladaId == 2)
      this.minigra.znaczek[0].animation.Play("show");
    if (this.szufladaId == 6)
      this.minigra.znaczek[2].animation.Play("show");
    // Closing drawer 9 while entry 7 is open and 844 is 11 plays cutscene 14. This is checked
    // before the 100 and 101 combinations.
    if (this.szufladaId == 9 && this.minigra.szuflada[7].openState == 7 && AdventureManager.Instance.GetVariable(844) == 11)
    {
      CutsceneManager.Instance.PlayCutscene(14);
    }
    else
    {
      if (this.szufladaId == 3 && this.minigra.szuflada[1].openState == 7 && AdventureManager.Instance.GetVariable(837) == 11)
      {
        CutsceneManager.Instance.PlayCutscene(100);
        return;
      }
      if (this.szufladaId != 4 || this.minigra.szuflada[2].openState != 7 || AdventureManager.Instance.GetVariable(838) != 11)
        return;
      CutsceneManager.Instance.PlayCutscene(101);
    }
  }

  /// <summary>
  /// The pose is set by sampling frame 0 of a clip: "close" for an open drawer and "open" for a
  /// closed one. No sound, cutscene or count change happens. Values other than 7 and 8 are stored
  /// but leave the pose and collider unchanged.
  /// </summary>
  public void SetState(int state)
  {
    this.openState = state;
    if (state == 7)
    {
      this.animationObj.SampleAnimation(this.animationObj.animation["close"].clip, 0.0f);
      if (this.przelacznik != null)
        this.przelacznik.enabled = false;
    }
    if (state != 8)
      return;
    this.animationObj.SampleAnimation(this.animationObj.animation["open"].clip, 0.0f);
    if (!(this.przelacznik != null))
      return;
    this.przelacznik.enabled = true;
  }
}
