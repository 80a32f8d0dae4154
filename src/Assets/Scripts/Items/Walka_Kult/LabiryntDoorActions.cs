/*
 * Toggles the visibility of named labyrinth objects in two batches, instant and delayed, with each
 * batch hiding its hide list before showing its show list. Each list entry is sorted by its text
 * into one of four kinds: a power ball, the "Kartka" item, one box collider, or a plain renderer
 * layer. The kind decides the scene path searched and what gets switched. Adventure items change
 * only while their state value is 10. The collider is re-enabled only when adventure variable 635
 * equals 8. A caller fills the four arrays and then calls DoInstantActions and DoDelayedActions at
 * whatever moments it chooses.
 */
using UnityEngine;

public class LabiryntDoorActions
{
  public string name;
  /// <summary>
  /// The four lists start as empty arrays, so the loops run zero times instead of failing when a
  /// list is never filled.
  /// </summary>
  public string[] showInstantLayers = new string[0];
  public string[] hideInstantLayers = new string[0];
  public string[] showDelayedLayers = new string[0];
  public string[] hideDelayedLayers = new string[0];

  public LabiryntDoorActions(string name)
  {
    this.name = name;
  }

  /// <summary>
  /// The item is disabled first and its renderer hidden second. A visual with no Renderer only has
  /// its item disabled.
  /// </summary>
  private void HideAndDisableAdventureItem(AdventureItem item, GameObject visual)
  {
    item.SetObjectEnabled(false);
    if (!visual.renderer)
      return;
    visual.renderer.enabled = false;
  }

  /// <summary>
  /// This mirrors HideAndDisableAdventureItem in reverse order: the renderer is turned on first,
  /// then the item is enabled.
  /// </summary>
  private void ShowAndEnableAdventureItem(AdventureItem item, GameObject visual)
  {
    if (visual.renderer)
      visual.renderer.enabled = true;
    item.SetObjectEnabled(true);
  }

  /// <summary>
  /// The hide list runs before the show list, so an entry that appears in both lists ends up shown.
  /// </summary>
  public void DoInstantActions()
  {
    foreach (string layer in this.hideInstantLayers)
    {
      string path;
      bool isPowerBall;
      bool isKartka;
      bool isSkrytkaCollider;
      // Entries are sorted by text. One containing "/POWER_BALLS/" is used as a full path as
      // written. "Kartka" is looked up at the scene root as "/Kartka". Every other entry,
      // including "Object125_collider", is looked up under the root object, so "Door_A" becomes
      // "/Labirynt_Calosc/Door_A".
      if (layer.Contains("/POWER_BALLS/"))
      {
        isPowerBall = true;
        isKartka = false;
        isSkrytkaCollider = false;
        path = layer;
      }
      else if (layer == "Kartka")
      {
        isPowerBall = false;
        isKartka = true;
        isSkrytkaCollider = false;
        path = "/" + layer;
      }
      else if (layer == "Object125_collider")
      {
        isPowerBall = false;
        isKartka = false;
        isSkrytkaCollider = true;
        path = "/Labirynt_Calosc/" + layer;
      }
      else
      {
        isPowerBall = false;
        isKartka = false;
        isSkrytkaCollider = false;
        path = "/Labirynt_Calosc/" + layer;
      }
      // With a leading slash, GameObject.Find matches from the scene root and returns only active
      // objects. An entry whose object is not found is skipped without error.
      GameObject gameObject = GameObject.Find(path);
      if (!(gameObject == null))
      {
        if (isPowerBall)
        {
          // A power ball's AdventureItem sits on the parent of the found object, while the
          // renderer that gets hidden belongs to the found object itself.
          AdventureItem component = gameObject.transform.parent.gameObject.GetComponent<AdventureItem>();
          if (component.State.value == 10)
            this.HideAndDisableAdventureItem(component, gameObject);
        }
        else if (isKartka)
        {
          AdventureItem component = gameObject.GetComponent<AdventureItem>();
          if (component.State.value == 10)
            this.HideAndDisableAdventureItem(component, gameObject);
        }
        else if (isSkrytkaCollider)
        {
          // Hiding always disables the collider, whatever the variable checked on the show path
          // says.
          this.TryDisableSkrytka3Collider(gameObject);
        }
        else
        {
          // Plain layers only have their renderer toggled. Their GameObject stays active, so any
          // colliders or scripts on it keep working.
          Renderer renderer = gameObject.renderer;
          if (renderer)
            renderer.enabled = false;
        }
      }
    }
    // The show pass repeats the hide pass's classification exactly. Only the helper called for
    // each kind differs.
    foreach (string layer in this.showInstantLayers)
    {
      string path;
      bool isPowerBall;
      bool isKartka;
      bool isSkrytkaCollider;
      if (layer.Contains("/POWER_BALLS/"))
      {
        isPowerBall = true;
        isKartka = false;
        isSkrytkaCollider = false;
        path = layer;
      }
      else if (layer == "Kartka")
      {
        isPowerBall = false;
        isKartka = true;
        isSkrytkaCollider = false;
        path = "/" + layer;
      }
      else if (layer == "Object125_collider")
      {
        isPowerBall = false;
        isKartka = false;
        isSkrytkaCollider = true;
        path = "/Labirynt_Calosc/" + layer;
      }
      else
      {
        isPowerBall = false;
        isKartka = false;
        isSkrytkaCollider = false;
        path = "/Labirynt_Calosc/" + layer;
      }
      GameObject gameObject = GameObject.Find(path);
      if (!(gameObject == null))
      {
        if (isPowerBall)
        {
          AdventureItem component = gameObject.transform.parent.gameObject.GetComponent<AdventureItem>();
          if (component.State.value == 10)
            this.ShowAndEnableAdventureItem(component, gameObject);
        }
        else if (isKartka)
        {
          AdventureItem component = gameObject.GetComponent<AdventureItem>();
          if (component.State.value == 10)
            this.ShowAndEnableAdventureItem(component, gameObject);
        }
        else if (isSkrytkaCollider)
        {
          this.TryEnableSkrytka3Collider(gameObject);
        }
        else
        {
          Renderer renderer = gameObject.renderer;
          if (renderer)
            renderer.enabled = true;
        }
      }
    }
  }

  /// <summary>
  /// Showing does not force the collider on. It is enabled only when variable 635 is 8, and in
  /// every other case it is switched off.
  /// </summary>
  private void TryEnableSkrytka3Collider(GameObject Go)
  {
    if (AdventureManager.Instance.GetVariable(635) == 8)
      Go.GetComponent<BoxCollider>().enabled = true;
    else
      Go.GetComponent<BoxCollider>().enabled = false;
  }

  private void TryDisableSkrytka3Collider(GameObject Go)
  {
    Go.GetComponent<BoxCollider>().enabled = false;
  }

  /// <summary>
  /// This runs the same hide-then-show logic over the delayed lists. How long the delay lasts is up
  /// to the caller.
  /// </summary>
  public void DoDelayedActions()
  {
    foreach (string layer in this.hideDelayedLayers)
    {
      string path;
      bool isPowerBall;
      bool isKartka;
      bool isSkrytkaCollider;
      if (layer.Contains("/POWER_BALLS/"))
      {
        isPowerBall = true;
        isKartka = false;
        isSkrytkaCollider = false;
        path = layer;
      }
      else if (layer == "Kartka")
      {
        isPowerBall = false;
        isKartka = true;
        isSkrytkaCollider = false;
        path = "/" + layer;
      }
      else if (layer == "Object125_collider")
      {
        isPowerBall = false;
        isKartka = false;
        isSkrytkaCollider = true;
        path = "/Labirynt_Calosc/" + layer;
      }
      else
      {
        isPowerBall = false;
        isKartka = false;
        isSkrytkaCollider = false;
        path = "/Labirynt_Calosc/" + layer;
      }
      GameObject gameObject = GameObject.Find(path);
      if (!(gameObject == null))
      {
        if (isPowerBall)
        {
          AdventureItem component = gameObject.transform.parent.gameObject.GetComponent<AdventureItem>();
          if (component.State.value == 10)
            this.HideAndDisableAdventureItem(component, gameObject);
        }
        else if (isKartka)
        {
          AdventureItem component = gameObject.GetComponent<AdventureItem>();
          if (component.State.value == 10)
            this.HideAndDisableAdventureItem(component, gameObject);
        }
        else if (isSkrytkaCollider)
        {
          this.TryDisableSkrytka3Collider(gameObject);
        }
        else
        {
          Renderer renderer = gameObject.renderer;
          if (renderer)
            renderer.enabled = false;
        }
      }
    }
    foreach (string layer in this.showDelayedLayers)
    {
      string path;
      bool isPowerBall;
      bool isKartka;
      bool isSkrytkaCollider;
      if (layer.Contains("/POWER_BALLS/"))
      {
        isPowerBall = true;
        isKartka = false;
        isSkrytkaCollider = false;
        path = layer;
      }
      else if (layer == "Kartka")
      {
        isPowerBall = false;
        isKartka = true;
        isSkrytkaCollider = false;
        path = "/" + layer;
      }
      else if (layer == "Object125_collider")
      {
        isPowerBall = false;
        isKartka = false;
        isSkrytkaCollider = true;
        path = "/Labirynt_Calosc/" + layer;
      }
      else
      {
        isPowerBall = false;
        isKartka = false;
        isSkrytkaCollider = false;
        path = "/Labirynt_Calosc/" + layer;
      }
      GameObject gameObject = GameObject.Find(path);
      if (!(gameObject == null))
      {
        if (isPowerBall)
        {
          AdventureItem component = gameObject.transform.parent.gameObject.GetComponent<AdventureItem>();
          if (component.State.value == 10)
            this.ShowAndEnableAdventureItem(component, gameObject);
        }
        else if (isKartka)
        {
          AdventureItem component = gameObject.GetComponent<AdventureItem>();
          if (component.State.value == 10)
            this.ShowAndEnableAdventureItem(component, gameObject);
        }
        else if (isSkrytkaCollider)
        {
          this.TryEnableSkrytka3Collider(gameObject);
        }
        else
        {
          Renderer renderer = gameObject.renderer;
          if (renderer)
            renderer.enabled = true;
        }
      }
    }
  }
}
