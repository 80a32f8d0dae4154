// Unity engine stand-in: Texture and Texture2D, which keep their size and pixels and are never drawn.
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public sealed class Texture2D : Texture
	{
		Color[] pixels;

		Texture2D() { }

		/// <summary>
		/// The format and mipmap arguments are ignored here; in Unity they set the texture's pixel
		/// format and whether it gets a mip chain.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}

		public Color GetPixel(int x, int y)
		{
			if (pixels == null || width <= 0 || height <= 0) return new Color(0f, 0f, 0f, 0f);
			x = ((x % width) + width) % width;
			y = ((y % height) + height) % height;
			return pixels[y * width + x];
		}

		public Color GetPixelBilinear(float u, float v)
		{
			float x = u * width - 0.5f, y = v * height - 0.5f;
			int x0 = Mathf.FloorToInt(x), y0 = Mathf.FloorToInt(y);
			Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), x - x0);
			Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), x - x0);
			return Color.Lerp(bottom, top, y - y0);
		}

		public void SetPixels32(Color32[] colors)
		{
			if (colors == null || colors.Length != width * height) throw new ArgumentException("Array size must be at least width*height");
			pixels = new Color[colors.Length];
			for (int i = 0; i < colors.Length; i++) pixels[i] = colors[i];
		}

		public void Apply() { }

		public bool Resize(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = null;
			return true;
		}
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
}
