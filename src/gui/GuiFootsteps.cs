using UnityEngine;

/// <summary>
/// The marker of the place the hero walks to: shown there for a while when a walk starts.
/// </summary>
public class GuiFootsteps : MonoBehaviour
{
	private static GuiFootsteps instance;
	
	public float showTime = 1f;
	public Vector3 offset = new Vector3(0f, 0.05f, 0f);
	
	private Renderer[] rens;
	private float hideTime;
	private bool shown;
	
	private void Awake()
	{
		instance = this;
		rens = GetComponentsInChildren<Renderer>();
		SetVisible(false);
	}
	
	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
	
	/// <summary>
	/// Shows the marker at the given world position.
	/// </summary>
	public static void SetPosition(Vector3 position)
	{
		if (instance != null)
		{
			instance.Show(position);
		}
	}
	
	private void Show(Vector3 position)
	{
		transform.position = position + offset;
		hideTime = Time.time + showTime;
		SetVisible(true);
		if (animation != null)
		{
			animation.Rewind();
			animation.Play();
		}
	}
	
	private void Update()
	{
		if (shown && Time.time >= hideTime)
		{
			SetVisible(false);
		}
	}
	
	private void SetVisible(bool state)
	{
		shown = state;
		for (int i = 0; i < rens.Length; i++)
		{
			rens[i].enabled = state;
		}
	}
}
