// Unity engine stand-in: WWW, which here reads file:// URLs only (at once, when made) and reports any other URL as unsupported.
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public sealed class WWW
	{
		readonly byte[] data;

		public WWW(string url)
		{
			if (url == null || !url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) { error = "unsupported"; return; }
			string path = Uri.UnescapeDataString(url.Substring(7));
			path = Regex.IsMatch(path, "^/+[A-Za-z]:") ? path.TrimStart('/') : "/" + path.TrimStart('/');
			try { data = File.ReadAllBytes(path); }
			catch (Exception e) { error = "Couldn't open file " + path + ": " + e.Message; }
		}

		public bool isDone { get { return true; } }
		public string error { get; private set; }

		// A PNG gives the texture its size; the pixels are not decoded. Anything else leaves the texture as it was.
		public void LoadImageIntoTexture(Texture2D tex)
		{
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return;
			tex.Resize(BigEndian(16), BigEndian(20));
		}

		int BigEndian(int at) { return data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3]; }
	}
}
