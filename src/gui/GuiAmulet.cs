using UnityEngine;

/// <summary>
/// The amulet of the gui with an element for each power (Flora, Water and Sky for the air).
/// It shows itself when a power changes and hides when its timer runs out.
/// </summary>
public class GuiAmulet : GuiStateTimer
{
	public GuiAmuletPower Flora;
	public GuiAmuletPower Water;
	public GuiAmuletPower Sky;
	
	/// <summary>
	/// How fast the power bars follow the power.
	/// </summary>
	public float lerpSpeed = 1f;
	
	public GuiAmuletPower GetElement(AdventureManager.PowerType powerType)
	{
		switch (powerType)
		{
			case AdventureManager.PowerType.Flora:
				return Flora;
			case AdventureManager.PowerType.Water:
				return Water;
			default:
				return Sky;
		}
	}
	
	/// <summary>
	/// Sets the state of a power: 0 not found, 1 medallion found, 2 power in the amulet.
	/// </summary>
	public void SetAmuletState(AdventureManager.PowerType powerType, int state, bool now)
	{
		GuiAmuletPower element = GetElement(powerType);
		if (element == null || (element.state == state && !now))
		{
			return;
		}
		element.SetState(state);
		if (!now)
		{
			ShowForAWhile();
		}
	}
	
	public void SetAmuletPower(AdventureManager.PowerType powerType, int power, int maxPower, bool now)
	{
		GuiAmuletPower element = GetElement(powerType);
		if (element == null)
		{
			return;
		}
		element.SetPower(maxPower > 0 ? (float)power / (float)maxPower : 0f, now);
		if (!now)
		{
			ShowForAWhile();
		}
	}
	
	/// <summary>
	/// Shows the amulet until its timer runs out; an amulet shown without a timer (the final round) stays.
	/// </summary>
	private void ShowForAWhile()
	{
		if (!visible || TimerEnabled)
		{
			visible = true;
			RestartTimer();
		}
	}
	
	protected override void Update()
	{
		base.Update();
		if (Flora != null)
		{
			Flora.UpdatePower(lerpSpeed);
		}
		if (Water != null)
		{
			Water.UpdatePower(lerpSpeed);
		}
		if (Sky != null)
		{
			Sky.UpdatePower(lerpSpeed);
		}
	}
	
	protected override void OnTimer()
	{
		visible = false;
	}
}
