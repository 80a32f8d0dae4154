/*
 * Drives one save slot in the load menu. Init caches the slot's starting colours. LoadData fills
 * the texts and sprite frame from a SaveGameInfo and resets the focus animation. UpdateSlot fades
 * the slot by its vertical distance from y = 0 and turns its slider on or off. FocusOn and
 * FocusOff play the slot_focus clip forward or backward.
 */
using UnityEngine;

public class SlotData : MonoBehaviour {
	public SpriteText locationText;
	public SpriteText dateText;

	public Sprite slotSprite;

	public int slotId;
	
	public MenuScreen_3 menu;
	
	public ViolettMenuScene.SaveGameInfo saveInfo;
	
	public bool isDisabled;
	
	Color slotColor;
	Color textColor;
	Color disabledColor;
	
	float alfa;
	
	public void Init(MenuScreen_3 menu)
	{
		this.menu = menu;
		slotColor = slotSprite.renderer.material.color;
		textColor = locationText.renderer.material.color;
		// Fixed grey for disabled slots; UpdateSlot overwrites its alpha.
		disabledColor = new Color(60f/255, 60f/255, 60f/255, 1f);
	}
	
	public void LoadData(ViolettMenuScene.SaveGameInfo saveInfo)
	{
		this.saveInfo = saveInfo;
		
		if (saveInfo.exists)
		{
			locationText.transform.localPosition = new Vector3(locationText.transform.localPosition.x, 0.8f, locationText.transform.localPosition.z);
			// The location number builds both the localization key and the frame name. For
			// example, location 4 gives "LEVEL4" and "3_LOC_4".
			byte loc = (byte)saveInfo.location;
			locationText.Text = string.Format("{0}: {1}", Localization.current["LEVEL"], Localization.current[string.Format("LEVEL{0}",loc)]);
			// date holds a DateTime.ToBinary value; it is converted to local time and formatted
			// with the current localization's format and culture.
			string date = System.DateTime.FromBinary(saveInfo.date).ToLocalTime().ToString(Localization.current.dateFormat, Localization.current.cultureInfo);
			dateText.Text = date;
			slotSprite.ChangeFrame(string.Format("3_LOC_{0}",loc), true, true);

			
		}
		else
		{
			locationText.Text = Localization.current["EMPTY"];
			locationText.transform.localPosition = new Vector3(locationText.transform.localPosition.x, 0.8f, locationText.transform.localPosition.z);
			dateText.Text = string.Empty;
			slotSprite.ChangeFrame("3_SLOTPUSTY", true, true);			
		}
		
		// Stops any running animation and sets the first child's local x back to 0, keeping its y
		// and z.
		gameObject.animation.Stop();
		Vector3 p = gameObject.transform.GetChild(0).transform.localPosition;
		gameObject.transform.GetChild(0).transform.localPosition = new Vector3(0, p.y, p.z);
	}		  
	
	public float Alfa
	{
		get {return alfa;}
	}
	
	public void UpdateSlot()
	{
		// Alpha falls linearly with world y. At y 0 it is 1, at y 5.5 it is 0.5 and at y 11 it is
		// 0. It goes negative beyond 11 because it is not clamped.
		alfa  = 1-Mathf.Abs(slotSprite.transform.position.y)/(11);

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
		
		// These rules apply only while no slot is focused. A slot farther than 7.2 from y = 0,
		// where alpha is about 0.35, has its slider disabled unless that slider is being dragged.
		// Closer slots are enabled again.
		if (menu.focusedId==-1)
		{
			if (Mathf.Abs(gameObject.transform.position.y)>7.2f)
			{
				if (menu.draggedSlot!=menu.slotSlider[slotId])
				menu.slotSlider[slotId].SetEnable(false);
			}
			else
			menu.slotSlider[slotId].SetEnable(true);
		}
	}
	
	public void FocusOn()
	{
		// If the clip is already playing, only its direction changes, so focus reverses mid-way.
		gameObject.animation["slot_focus"].speed = 1;
		if (!gameObject.animation.isPlaying)
		gameObject.animation.Play();
	}
	
	public void FocusOff()
	{
		// When idle, the reversed clip starts at its end time, and Sample shows that pose at once.
		gameObject.animation["slot_focus"].speed = -1;
		if (!gameObject.animation.isPlaying)
		{
			gameObject.animation.Play();
			gameObject.animation["slot_focus"].time = gameObject.animation["slot_focus"].length;
			gameObject.animation.Sample();
		}
	}
	
	
	public void DisableSlot()
	{
		isDisabled = true;
	}
	
	public void EnableSlot()
	{
		isDisabled = false;
	}
}
