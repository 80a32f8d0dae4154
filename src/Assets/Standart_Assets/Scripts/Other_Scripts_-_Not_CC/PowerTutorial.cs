using UnityEngine;

/// <summary>
/// A tutorial popup of the gui (a power, a hint of the hint book): its graphics are shown over the game,
/// with the under collider behind them catching the click that closes it. While it shows, the variable
/// IsPowerTutorial is 1.
/// </summary>
public class PowerTutorial : AdventureItem
{
	public BroadcastCollider underCollider;
	
	/// <summary>
	/// What Violett says about the popup while it shows; none for a silent popup.
	/// </summary>
	public AdventureTalk dialog;
	
	protected bool shown = false;
	
	public override void OnInitialize()
	{
		base.OnInitialize();
		if (underCollider != null)
		{
			underCollider.Input += OnUnderClicked;
		}
	}
	
	public override void OnUninitialize()
	{
		if (underCollider != null)
		{
			underCollider.Input -= OnUnderClicked;
		}
		base.OnUninitialize();
	}
	
	public override int OnBeforeEnter(bool play)
	{
		SetShown(false);
		return base.OnBeforeEnter(play);
	}
	
	/// <summary>
	/// Shows the popup (called by the hint book, and by name from a cutscene with its string and int parameters:
	/// one method, so that the cutscene finds it by its name).
	/// </summary>
	public virtual void PowerShow(string s = null, int p = 0)
	{
		SetShown(true);
		AdventureManager.Instance.SetVariable(AdventureVariables.IsPowerTutorial, 1);
		PowerDialog();
	}
	
	public virtual void PowerHide()
	{
		if (!shown)
		{
			return;
		}
		SetShown(false);
		AdventureManager.Instance.SetVariable(AdventureVariables.IsPowerTutorial, 0);
		PowerDialogStop();
	}
	
	public virtual void PowerDialog()
	{
		if (dialog != null)
		{
			dialog.StartTalk();
		}
	}
	
	public virtual void PowerDialogStop()
	{
		if (dialog != null && dialog.IsPlaying)
		{
			dialog.StopTalk();
		}
	}
	
	protected virtual void OnUnderClicked(InputPhase inputPhase, BroadcastCollider broadcastCollider)
	{
		if (inputPhase == InputPhase.InputEnded)
		{
			PowerHide();
		}
	}
	
	protected void SetShown(bool state)
	{
		shown = state;
		SetObjectVisible(state);
		if (underCollider != null && underCollider.collider != null)
		{
			underCollider.collider.enabled = state;
		}
	}
}
