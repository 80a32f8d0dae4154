using UnityEngine;

public class LabiryntDoorActions
{
  public string name;
  public string[] showInstantLayers = new string[0];
  public string[] hideInstantLayers = new string[0];
  public string[] showDelayedLayers = new string[0];
  public string[] hideDelayedLayers = new string[0];

  public LabiryntDoorActions(string name)
  {
    this.name = name;
  }

  private void HideAndDisableAdventureItem(AdventureItem item, GameObject visual)
  {
    item.SetObjectEnabled(false);
    if (!(bool) ((Object) visual.renderer))
      return;
    visual.renderer.enabled = false;
  }

  private void ShowAndEnableAdventureItem(AdventureItem item, GameObject visual)
  {
    if ((bool) ((Object) visual.renderer))
      visual.renderer.enabled = true;
    item.SetObjectEnabled(true);
  }

  public void DoInstantActions()
  {
    foreach (string str1 in this.hideInstantLayers)
    {
      string str2;
      bool flag1;
      bool flag2;
      bool flag3;
      if (str1.Contains("/POWER_BALLS/"))
      {
        flag1 = true;
        flag2 = false;
        flag3 = false;
        str2 = str1;
      }
      else if (str1 == "Kartka")
      {
        flag1 = false;
        flag2 = true;
        flag3 = false;
        str2 = "/" + str1;
      }
      else if (str1 == "Object125_collider")
      {
        flag1 = false;
        flag2 = false;
        flag3 = true;
        str2 = "/Labirynt_Calosc/" + str1;
      }
      else
      {
        flag1 = false;
        flag2 = false;
        flag3 = false;
        str2 = "/Labirynt_Calosc/" + str1;
      }
      GameObject gameObject = GameObject.Find(str2);
      if (!((Object) gameObject == (Object) null))
      {
        if (flag1)
        {
          AdventureItem component = (AdventureItem) ((Component) gameObject.transform.parent).gameObject.GetComponent<AdventureItem>();
          if (component.State.value == 10)
            this.HideAndDisableAdventureItem(component, gameObject);
        }
        else if (flag2)
        {
          AdventureItem component = (AdventureItem) gameObject.GetComponent<AdventureItem>();
          if (component.State.value == 10)
            this.HideAndDisableAdventureItem(component, gameObject);
        }
        else if (flag3)
        {
          this.TryDisableSkrytka3Collider(gameObject);
        }
        else
        {
          Renderer renderer = gameObject.renderer;
          if ((bool) ((Object) renderer))
            renderer.enabled = false;
        }
      }
    }
    foreach (string str1 in this.showInstantLayers)
    {
      string str2;
      bool flag1;
      bool flag2;
      bool flag3;
      if (str1.Contains("/POWER_BALLS/"))
      {
        flag1 = true;
        flag2 = false;
        flag3 = false;
        str2 = str1;
      }
      else if (str1 == "Kartka")
      {
        flag1 = false;
        flag2 = true;
        flag3 = false;
        str2 = "/" + str1;
      }
      else if (str1 == "Object125_collider")
      {
        flag1 = false;
        flag2 = false;
        flag3 = true;
        str2 = "/Labirynt_Calosc/" + str1;
      }
      else
      {
        flag1 = false;
        flag2 = false;
        flag3 = false;
        str2 = "/Labirynt_Calosc/" + str1;
      }
      GameObject gameObject = GameObject.Find(str2);
      if (!((Object) gameObject == (Object) null))
      {
        if (flag1)
        {
          AdventureItem component = (AdventureItem) ((Component) gameObject.transform.parent).gameObject.GetComponent<AdventureItem>();
          if (component.State.value == 10)
            this.ShowAndEnableAdventureItem(component, gameObject);
        }
        else if (flag2)
        {
          AdventureItem component = (AdventureItem) gameObject.GetComponent<AdventureItem>();
          if (component.State.value == 10)
            this.ShowAndEnableAdventureItem(component, gameObject);
        }
        else if (flag3)
        {
          this.TryEnableSkrytka3Collider(gameObject);
        }
        else
        {
          Renderer renderer = gameObject.renderer;
          if ((bool) ((Object) renderer))
            renderer.enabled = true;
        }
      }
    }
  }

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

  public void DoDelayedActions()
  {
    foreach (string str1 in this.hideDelayedLayers)
    {
      string str2;
      bool flag1;
      bool flag2;
      bool flag3;
      if (str1.Contains("/POWER_BALLS/"))
      {
        flag1 = true;
        flag2 = false;
        flag3 = false;
        str2 = str1;
      }
      else if (str1 == "Kartka")
      {
        flag1 = false;
        flag2 = true;
        flag3 = false;
        str2 = "/" + str1;
      }
      else if (str1 == "Object125_collider")
      {
        flag1 = false;
        flag2 = false;
        flag3 = true;
        str2 = "/Labirynt_Calosc/" + str1;
      }
      else
      {
        flag1 = false;
        flag2 = false;
        flag3 = false;
        str2 = "/Labirynt_Calosc/" + str1;
      }
      GameObject gameObject = GameObject.Find(str2);
      if (!((Object) gameObject == (Object) null))
      {
        if (flag1)
        {
          AdventureItem component = (AdventureItem) ((Component) gameObject.transform.parent).gameObject.GetComponent<AdventureItem>();
          if (component.State.value == 10)
            this.HideAndDisableAdventureItem(component, gameObject);
        }
        else if (flag2)
        {
          AdventureItem component = (AdventureItem) gameObject.GetComponent<AdventureItem>();
          if (component.State.value == 10)
            this.HideAndDisableAdventureItem(component, gameObject);
        }
        else if (flag3)
        {
          this.TryDisableSkrytka3Collider(gameObject);
        }
        else
        {
          Renderer renderer = gameObject.renderer;
          if ((bool) ((Object) renderer))
            renderer.enabled = false;
        }
      }
    }
    foreach (string str1 in this.showDelayedLayers)
    {
      string str2;
      bool flag1;
      bool flag2;
      bool flag3;
      if (str1.Contains("/POWER_BALLS/"))
      {
        flag1 = true;
        flag2 = false;
        flag3 = false;
        str2 = str1;
      }
      else if (str1 == "Kartka")
      {
        flag1 = false;
        flag2 = true;
        flag3 = false;
        str2 = "/" + str1;
      }
      else if (str1 == "Object125_collider")
      {
        flag1 = false;
        flag2 = false;
        flag3 = true;
        str2 = "/Labirynt_Calosc/" + str1;
      }
      else
      {
        flag1 = false;
        flag2 = false;
        flag3 = false;
        str2 = "/Labirynt_Calosc/" + str1;
      }
      GameObject gameObject = GameObject.Find(str2);
      if (!((Object) gameObject == (Object) null))
      {
        if (flag1)
        {
          AdventureItem component = (AdventureItem) ((Component) gameObject.transform.parent).gameObject.GetComponent<AdventureItem>();
          if (component.State.value == 10)
            this.ShowAndEnableAdventureItem(component, gameObject);
        }
        else if (flag2)
        {
          AdventureItem component = (AdventureItem) gameObject.GetComponent<AdventureItem>();
          if (component.State.value == 10)
            this.ShowAndEnableAdventureItem(component, gameObject);
        }
        else if (flag3)
        {
          this.TryEnableSkrytka3Collider(gameObject);
        }
        else
        {
          Renderer renderer = gameObject.renderer;
          if ((bool) ((Object) renderer))
            renderer.enabled = true;
        }
      }
    }
  }
}
