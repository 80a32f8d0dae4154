/*
 * Shows one save slot of a load/save menu. LoadData fills the location and date texts and picks
 * the slot frame from a save record. UpdateSlot fades the slot by its vertical distance from the
 * menu and switches the matching slider on or off. Init must run before UpdateSlot, since it
 * stores the menu and the base colors that UpdateSlot fades.
 */
using System;
using UnityEngine;

public class GuiSlotData : MonoBehaviour
{
  public Sprite slotSprite;
  public SpriteText locationText, dateText;
  Color slotColor, textColor;
  // Disabled color
  Color disabledColor;
  float alfa;

  public int slotId;
  public GuiLoadSave menu;
  public ViolettMenuScene.SaveGameInfo saveInfo;

  public AnimationPlayer animPlayer;
  public bool isDisabled;

  public void Init(GuiLoadSave menu)
  {
    this.menu = menu;
    // Base colors are captured once, so the fades below change only alpha and keep the original
    // RGB.
    slotColor = slotSprite.renderer.material.color;
    textColor = locationText.renderer.material.color;
    disabledColor = new Color(0.23529412f, 0.23529412f, 0.23529412f);
  }

  public void LoadData(ViolettMenuScene.SaveGameInfo saveInfo)
  {
      this.saveInfo = saveInfo;
      if (saveInfo.exists)
      {
        locationText.transform.localPosition = new Vector3(
        locationText.transform.localPosition.x, 
        0.8f , 
        locationText.transform.localPosition.z);

        // One byte value feeds both the localization key and the frame name; location 3 gives key
        // "LEVEL3" and frame "3_LOC_3".
        byte loc = (byte)saveInfo.location;
        locationText.Text = string.Format("{0}: {1}",
          Localization.current["LEVEL"],
          Localization.current["LEVEL"+loc]);
        // The date is stored as a binary DateTime and shown in local time, using the current
        // localization's format and culture.
        System.DateTime dt = System.DateTime.FromBinary(saveInfo.date);
        string dts = dt.ToLocalTime().ToString(Localization.current.dateFormat,Localization.current.cultureInfo);
        dateText.Text = dts;
        string frameName=string.Format("3_LOC_{0}",loc);
        slotSprite.ChangeFrame(frameName,true,true);
      }
      else
      {
      locationText.Text = Localization.current["EMPTY"];
        locationText.transform.localPosition = new Vector3(
        locationText.transform.localPosition.x, 
        0.8f , 
        locationText.transform.localPosition.z);
        dateText.Text = string.Empty;
        slotSprite.ChangeFrame("3_SLOTPUSTY",true,true);
      }

      // Stops any running animation and puts the first child back at x 0, wherever an interrupted
      // animation left it.
      this.gameObject.animation.Stop();
      Vector3 lp = this.gameObject.transform.GetChild(0).transform.localPosition;
      this.gameObject.transform.GetChild(0).transform.localPosition = new Vector3(0, lp.y, lp.z);
  }

  public float Alfa
  {
    get { return alfa; }
  }

  public void UpdateSlot()
  {
    // The slot's position in the menu's local space; only its y is used below.
    Vector3 diff = menu.transform.InverseTransformPoint(slotSprite.transform.position);
    alfa = 1.0f;
    // Lerp clamps t to 0..1. With border 3 and borderSize 0.5, y = 4 gives alfa 0.5, and any y of
    // 5 or more gives 0.
    if (Mathf.Abs(diff.y) > menu.border)
    {
      // Pozycje slotow. Alfa jest zmieniana liniowo.
      alfa = Mathf.Lerp(1f, 0, (Mathf.Abs(diff.y) - menu.border) * menu.borderSize);
    }
    // All three stored colors get the same alpha, so toggling isDisabled keeps the current fade.
    slotColor.a = alfa;
    textColor.a = alfa;
    disabledColor.a = alfa;

    if (isDisabled)
    {
      slotSprite.renderer.material.color = disabledColor;
      locationText.renderer.material.color = disabledColor;
      dateText.renderer.material.color = disabledColor;
    }
    else
    {
      slotSprite.renderer.material.color = slotColor;
      locationText.renderer.material.color = textColor;
      dateText.renderer.material.color = textColor;
    }

    // Slider disabling forced by GUI below 
    if (menu.focusedId == -1)
    {
      if (Mathf.Abs(diff.y) > 7.2f)
      {
        if (menu.draggedSlot != menu.slotSlider[slotId])
        {
          menu.slotSlider[slotId].SetEnable(false);
        }
      }
      else
      {
        menu.slotSlider[slotId].SetEnable(true);
      }
    }
  }

  public void FocusOn()
  {
    // Looks up the AnimationPlayer the first time, and adds one if the object has none.
    if (animPlayer == null)
    {
      animPlayer = this.gameObject.GetComponent<AnimationPlayer>();

      if (animPlayer == null)
        animPlayer = this.gameObject.AddComponent<AnimationPlayer>();
    }
    // An early return here keeps repeated calls from restarting a focus animation that is already
    // playing.
    if (animPlayer.IsPlaying)
      return;

    animPlayer.Play("slot_focus", 0.0f, 1.0f, -1f);
  }

  public void FocusOff()
  {
    if (animPlayer == null)
      animPlayer = this.gameObject.GetComponent<AnimationPlayer>();
    if (animPlayer.IsPlaying)
      animPlayer.StopAnimation();
    // Starts the same clip at its full length, with the third argument negated compared with
    // FocusOn.
    animPlayer.Play("slot_focus", this.gameObject.animation["slot_focus"].length, -1f, -1f);
  }

  public void DisableSlot()
  {
    // Takes effect on the next UpdateSlot, which picks the colors.
    isDisabled = true;
  }

  public void EnableSlot()
  {
    isDisabled = false;
  }
}
