using UnityEngine;

/// <summary>
/// The backpack of the gui: shown while the inventory bar is hidden; a click on it opens the inventory.
/// </summary>
public class GuiBackpack : GuiState
{
	public ButtonBase button;
	
	protected override void Start()
	{
		base.Start();
		button.OnClick += new OnButtonClick(Click);
	}
	
	private void Click(InputPhase inputPhase, ButtonBase button)
	{
		if (inputPhase == InputPhase.InputBegan)
		{
			OpenInventory();
		}
	}
	
	/// <summary>
	/// Hides the backpack and shows the inventory bar and the amulet until their timers run out.
	/// </summary>
	public void OpenInventory()
	{
		visible = false;
		gui.inventory.visible = true;
		gui.inventory.RestartTimer();
		gui.amulet.visible = true;
		gui.amulet.RestartTimer();
		if (gui.hints != null)
		{
			gui.hints.visible = false;
		}
	}
}
