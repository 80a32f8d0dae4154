using UnityEngine;

/// <summary>
/// The bestiary page that flies in over the game when the hero finds it (ShowPageCutscene).
/// The page becomes available in the bestiary; it flies back out after a while or on a click.
/// </summary>
public class FlyingPage : GuiState
{
	public Renderer page;
	public float showTime = 4f;
	
	private bool status = false;
	private float hideTime = -1f;
	
	/// <summary>
	/// True from SetPageVisible(true, ...) until the page is back in its hidden place.
	/// </summary>
	public bool Status
	{
		get { return status; }
	}
	
	public void SetPageVisible(bool visible, int pageId)
	{
		if (visible)
		{
			ViolettPlayerPrefs.SetBestiaryPageAvailable(pageId);
			if (page != null && Localization.current != null)
			{
				page.material.mainTexture = Localization.current.GetLocalizedBestiaryTexture(pageId);
			}
			status = true;
			hideTime = -1f;
		}
		this.visible = visible;
	}
	
	protected override void Update()
	{
		base.Update();
		if (!status)
		{
			return;
		}
		if (visible)
		{
			if (IsAt(Show))
			{
				if (hideTime < 0f)
				{
					hideTime = Time.time + showTime;
				}
				else if (Time.time >= hideTime || Input.GetMouseButtonDown(0))
				{
					visible = false;
				}
			}
		}
		else if (IsAt(Hide))
		{
			status = false;
		}
	}
	
	private bool IsAt(Transform place)
	{
		return Vector3.Distance(transform.position, place.position) < SNAP_DISTANCE;
	}
}
