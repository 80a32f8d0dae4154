/*
 * Coordinates the drawer puzzle. It keeps a count of open drawers in adventure variable 30176 and
 * loads each drawer's saved state through Initialize, which must run before any touch. CanOpen and
 * CanClose decide by drawer id whether a move is allowed, using the count and three lock
 * variables.
 */
using UnityEngine;

public class SzufladyMinigra : MonoBehaviour
{
  public SzufladaItem[] szuflada;
  public GameObject[] znaczek;
  public int ileWysunietych;

  public void Initialize()
  {
    this.ileWysunietych = AdventureManager.Instance.GetVariable(30176);
    for (int index = 0; index < this.szuflada.Length; ++index)
      this.szuflada[index].Initialize();
  }

  public void Open()
  {
    // The count has no bounds check. It depends on Open and Close being called exactly once for
    // each real drawer move.
    ++this.ileWysunietych;
    AdventureManager.Instance.SetVariable(30176, this.ileWysunietych);
  }

  public void Close()
  {
    --this.ileWysunietych;
    AdventureManager.Instance.SetVariable(30176, this.ileWysunietych);
  }

  public bool CanOpen(int id)
  {
    // Drawers 4, 3 and 9 can't open while their lock variable (838, 837 or 844) is 10.
    if (id == 4 && AdventureManager.Instance.GetVariable(838) == 10 || id == 3 && AdventureManager.Instance.GetVariable(837) == 10 || id == 9 && AdventureManager.Instance.GetVariable(844) == 10)
      return false;
    // Drawer 2 opens only with at least 6 drawers open. Drawer 6 opens only with at most 2 open,
    // since 10 - count >= 8. Every other id from 0 to 9 is always allowed, and ids outside that
    // range return false.
    if ((id == 2 && this.ileWysunietych >= 6 || id == 6 && 10 - this.ileWysunietych >= 8) || (id == 0 || id == 1 || id == 3 || id == 4 || id == 5 || id == 7 || id == 8 || id == 9))
      return true;
    return false;
  }

  public bool CanClose(int id)
  {
    if (id == 2 && AdventureManager.Instance.GetVariable(838) == 10 || id == 1 && AdventureManager.Instance.GetVariable(837) == 10 || id == 7 && AdventureManager.Instance.GetVariable(844) == 10)
      return false;
    // Drawer 3 closes only with at least 7 open, drawer 7 only with at most 1 open, and drawer 9
    // only with at least 8 open. Drawers 2, 1 and 7 are first blocked by their lock variables.
    if ((id == 3 && this.ileWysunietych >= 7 || id == 7 && 10 - this.ileWysunietych >= 9 || id == 9 && this.ileWysunietych >= 8) || (id == 0 || id == 1 || id == 2 || id == 4 || id == 5 || id == 6 || id == 8))
      return true;
    return false;
  }
}
