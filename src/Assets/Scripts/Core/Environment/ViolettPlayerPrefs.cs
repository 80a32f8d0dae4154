using System;
using UnityEngine;

namespace Violett.Core.Environment
{
	[Flags]
	public enum ViolettPlayerPrefsFlags
	{
		LanguageForced = 0x1,
		AllowHelpHints = 0x2,
		LowestQuality = 0x4,
		NoSwipe = 0x8,
		NewHints = 0x10,
		SocialAutoLogin = 0x20
	}
}
