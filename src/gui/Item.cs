/*
 * Makes each inventory slot pass its button's clicks and drags to the inventory, fade with its
 * distance from the bar's centre, and skip the base update until the shared task queue is empty.
 */
using UnityEngine;


public class GuiItem : GuiSlot
{
	public ButtonBase button;
	
	protected override void Start()
	{
		base.Start();
		button.OnClick += new OnButtonClick(gui.inventory.Click);
		button.OnDrag += new OnButtonDrag(gui.inventory.Drag);
	}
	
	protected override void Update()
	{
		// Items in the bar, other than the one being held, fade only while the bar is shown or
		// moving.
		if (index > -1 && gui.inventory.itemHeld != this && (gui.inventory.visible | gui.inventory.isMoving))
		{
			SetInventoryAlpha(gui.inventory.gameObject.transform);
		}
		// finish all tasks before starting again
		if (gui.tasks.IsThereAnyTask)
			return;
		
		base.Update();
	}
	
	protected void SetInventoryAlpha(Transform destination)
	{
		float alpha;
		float disx = Mathf.Abs(gui.inventory.transform.position.x - transform.position.x);
		float disy = Mathf.Abs(transform.localPosition.y);
		
		// With ITEMS_VISIBLE_ON_SIDE 2 the fade starts at 18 units; at 24, a middle item gets
		// 1-(24-18)/12 = 0.5, while the first or last item is still at 1.
		if (disx < 12 * gui.inventory.mover.ITEMS_VISIBLE_ON_SIDE - 6)
		{
			alpha = 1.0f;
		}
		else
		{
			if (index == 0 | index == gui.inventory.items.Count - 1)
				alpha = 1.0f - (disx - 12 * gui.inventory.mover.ITEMS_VISIBLE_ON_SIDE) / 12;
			else
				alpha = 1.0f - (disx - (12 * gui.inventory.mover.ITEMS_VISIBLE_ON_SIDE - 6)) / 12;
			alpha += disy * 0.1f;
		}
		
		if (alpha <= 0)
		{
			// At zero alpha the collider is disabled, so faded items cannot be pressed.
			collider.enabled = false;
		}
		else
		{
			collider.enabled = true;
		}
		
		SetAlpha(alpha);
	}
}
