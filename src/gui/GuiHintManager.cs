using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the hints of the gui: the input hints (swipe, drag) and the use and help hints over the items.
/// </summary>
public class GuiHintManager : MonoBehaviour
{
	public static readonly string DRAG = SuperGui.DragHint;
	public static readonly string SWIPE = SuperGui.SwipeHint;
	
	public GuiInputHint dragHint;
	public GuiInputHint swipeHint;
	public GuiUseHint[] useHints = new GuiUseHint[0];
	public GuiUseHint[] helpHints = new GuiUseHint[0];
	
	private GuiInputHint inputHint;
	private List<GuiUseHint> shownHints = new List<GuiUseHint>();
	
	/// <summary>
	/// Shows the input hint of the given name (DRAG or SWIPE).
	/// </summary>
	/// <returns><c>true</c>, if the hint was shown, <c>false</c> if it is unknown or already on screen.</returns>
	public bool SetInputHint(string hint)
	{
		GuiInputHint next = null;
		if (hint == DRAG)
		{
			next = dragHint;
		}
		else if (hint == SWIPE)
		{
			next = swipeHint;
		}
		if (next == null || next == inputHint)
		{
			return false;
		}
		if (inputHint != null)
		{
			inputHint.Hide(null);
		}
		inputHint = next;
		next.Show(delegate()
		{
			if (inputHint == next)
			{
				inputHint = null;
			}
		});
		return true;
	}
	
	/// <summary>
	/// Shows the item's cursor icon over it.
	/// </summary>
	public bool SetUseHint(BaseAdventureItem item, Vector3 worldPos)
	{
		return ShowHint(useHints, item, item.hint, worldPos);
	}
	
	/// <summary>
	/// Shows the help hint over the item, if the player allows help hints.
	/// </summary>
	public bool SetHelpHint(BaseAdventureItem item, Vector3 worldPos)
	{
		if (!ViolettPlayerPrefs.AllowHelpHints)
		{
			return false;
		}
		return ShowHint(helpHints, item, AdventureItemHintIcon.Ignore, worldPos);
	}
	
	private bool ShowHint(GuiUseHint[] hints, BaseAdventureItem item, AdventureItemHintIcon icon, Vector3 worldPos)
	{
		GuiUseHint free = null;
		for (int i = 0; i < hints.Length; i++)
		{
			if (shownHints.Contains(hints[i]))
			{
				if (hints[i].item == item)
				{
					return false;
				}
			}
			else if (free == null)
			{
				free = hints[i];
			}
		}
		if (free == null)
		{
			return false;
		}
		shownHints.Add(free);
		free.gameObject.SetActive(true);
		free.item = item;
		free.Show(icon, worldPos, OnHintFinished);
		return true;
	}
	
	private void OnHintFinished(GuiUseHint hint)
	{
		shownHints.Remove(hint);
		hint.item = null;
		hint.gameObject.SetActive(false);
	}
}
