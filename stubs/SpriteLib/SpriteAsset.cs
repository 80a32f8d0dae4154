// Stand-in for the sprite atlas asset of the 2D sprite/text library the HUD was drawn with (an outside
// package, not in the tree): the names of its sprites, in atlas order.
using UnityEngine;

public class SpriteAsset : ScriptableObject
{
	public string[] spriteNames = new string[0];

	public int FindSpriteIndexByName(string name)
	{
		return System.Array.IndexOf(spriteNames, name);
	}
}
