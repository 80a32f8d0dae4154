// Stand-in for the text component of the 2D sprite/text library the HUD was drawn with (an outside
// package, not in the tree). It keeps its text; a localized text comes from the game's Localization.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class SpriteText : MonoBehaviour
{
	public string text = "";

	// Message id in the current language's messages; empty for a text that is set from code.
	public string localizedId = "";

	public string Text
	{
		get { return text; }
		set { text = value ?? ""; }
	}

	void Awake()
	{
		if (GetComponent<Renderer>() == null)
		{
			gameObject.AddComponent<MeshRenderer>();
		}
	}

	void Start()
	{
		UpdateLocalizedString();
	}

	public void UpdateLocalizedString()
	{
		if (string.IsNullOrEmpty(localizedId) || Localization.current == null)
		{
			return;
		}
		Text = Localization.current[localizedId];
	}
}
