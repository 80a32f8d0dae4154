/*
 * Buffers page textures around a current texture tC. tL holds earlier pages and tR later pages,
 * each nearest first. Move shifts one step: the current texture goes to the front of the opposite
 * list and the head of the moving side becomes current. When that side empties, the other list is
 * trimmed to size and the emptied side reloads from start. Textures come from Localization by page
 * name.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextBuffer
{
	public enum Direction
	{
		Left,
		Right
	}

	private List<Texture> tL;

	private List<Texture> tR;

	private Texture tC;

	private int size;

	private string[] names;

	private string PagesPath;

	public TextBuffer(int buffsize, string[] namesArray)
	{
		PagesPath = Application.dataPath;
		PagesPath = "file://" + PagesPath + "/StreamingAssets/Pages/";
		size = buffsize;
		names = namesArray;
		tL = new List<Texture>();
		tR = new List<Texture>();
	}

	public Texture GetTexture()
	{
		return tC;
	}

	public Texture GetTexture(Direction dir, int index = 0)
	{
		switch (dir)
		{
		case Direction.Left:
			// A List indexer throws when index is past the end, including on an empty list.
			return tL[index];
		case Direction.Right:
			return tR[index];
		default:
			return null;
		}
	}

	public Texture Move(Direction dir, int start)
	{
		switch (dir)
		{
		case Direction.Left:
			return Move(dir, start, ref tL, ref tR);
		case Direction.Right:
			return Move(dir, start, ref tR, ref tL);
		default:
			return null;
		}
	}

	private Texture Move(Direction dir, int start, ref List<Texture> b_from, ref List<Texture> b_to)
	{
		b_to.Insert(0, tC);
		tC = b_from[0];
		b_from.RemoveAt(0);
		if (b_from.Count == 0)
		{
			if (b_to.Count > size)
			{
				// For example, with size 21 and 22 entries, only the farthest entry is dropped.
				b_to.RemoveRange(size, b_to.Count - size);
			}
			LoadTextures(dir, ref b_from, start, size);
		}
		return tC;
	}

	public Texture LoadTextures(int index)
	{
		tC = Localization.current.GetLocalizedBestiaryTexture(names[index]);
		return tC;
	}

	public Texture LoadTextures(Direction dir, int start, int size)
	{
		switch (dir)
		{
		case Direction.Left:
			LoadTextures(dir, ref tL, start, size);
			return tL[0];
		case Direction.Right:
			LoadTextures(dir, ref tR, start, size);
			return tR[0];
		default:
			return null;
		}
	}

	private void LoadTextures(Direction dir, ref List<Texture> buff, int start, int size)
	{
		// Right counts up from start and Left counts down, skipping indices outside names, so
		// fewer than size textures load near the ends. Textures are appended; the list is not
		// cleared first.
		if (dir == Direction.Right)
		{
			for (int i = 0; i < size; i++)
			{
				if (start + i < names.Length)
				{
					buff.Add(Localization.current.GetLocalizedBestiaryTexture(names[start + i]));
				}
			}
		}
		if (dir != Direction.Left)
		{
			return;
		}
		for (int j = 0; j < size; j++)
		{
			if (start - j >= 0)
			{
				buff.Add(Localization.current.GetLocalizedBestiaryTexture(names[start - j]));
			}
		}
	}
}
