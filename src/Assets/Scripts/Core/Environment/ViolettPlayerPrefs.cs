/*
 * Holds player options, the last save slot and a bestiary bit mask in static fields, with the bool
 * options packed as bits of one int. Accessors load the prefs file on first use through Ensure.
 * Load fills in defaults and then overlays the file, and Save writes the same seven values back in
 * the same order.
 */
using System;
using System.IO;
using UnityEngine;
using Violett.Core.Environment;

namespace Violett.Core.Environment
{
	/// <summary>
	/// Each member is one bit, so options combine. Save stores the whole set as an int, so changing
	/// a member's value changes what existing files mean.
	/// </summary>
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

// The player's profile (options, last save slot, bestiary pages), kept in the platform's prefs file.
// Every change is written at once, or once at EndCommitGroup when made inside a commit group.
public static class ViolettPlayerPrefs
{
	// papier1 .. papier21 of the bestiary (BestiaryPage)
	public const int BestiaryPageCount = 21;

	// file layout: version, last slot, music, sfx, language, flags, bestiary pages (one bit per page)
	const int VERSION = 1;

	/// <summary>
	/// This is set at the start of Load, so a missing or unreadable file still counts as loaded and
	/// is not read again.
	/// </summary>
	static bool loaded;
	static int commitGroup;
	static bool dirty;

	static int lastSaveGameSlot;
	static float musicVolume;
	static float sfxVolume;
	static int languageID;
	static ViolettPlayerPrefsFlags flags;
	/// <summary>
	/// Bit N set means page N is available, for N from 0 to 20.
	/// </summary>
	static int bestiaryPages;

	/// <summary>
	/// This calls Load even when the prefs are already loaded, so unsaved in-memory values are
	/// replaced by the file's. Clearing LowestQuality later does not restore the quality level
	/// here.
	/// </summary>
	public static void Initialize()
	{
		Load();
		if (LowestQuality)
		{
			QualitySettings.SetQualityLevel(0);
		}
	}

	public static void BeginCommitGroup()
	{
		Ensure();
		commitGroup++;
	}

	public static void EndCommitGroup()
	{
		// The guard keeps the depth at zero on an unmatched call. Example: Begin, Begin, set
		// MusicVolume, then End leaves depth 1 and writes nothing, and the second End writes once.
		if (commitGroup > 0)
		{
			commitGroup--;
		}
		if (commitGroup == 0 && dirty)
		{
			Save();
		}
	}

	public static int LastSaveGameSlot
	{
		get { Ensure(); return lastSaveGameSlot; }
		// Every assignment, even of the same value, goes through Changed and so writes the file
		// when no group is open.
		set { Ensure(); lastSaveGameSlot = value; Changed(); }
	}

	public static float MusicVolume
	{
		get { Ensure(); return musicVolume; }
		// 1.5 is stored as 1 and -0.2 as 0. Values read by Load are not clamped.
		set { Ensure(); musicVolume = Mathf.Clamp01(value); Changed(); }
	}

	public static float SfxVolume
	{
		get { Ensure(); return sfxVolume; }
		set { Ensure(); sfxVolume = Mathf.Clamp01(value); Changed(); }
	}

	// Localization.LanguageID (0-7)
	public static int LanguageID
	{
		get { Ensure(); return languageID; }
		set { Ensure(); languageID = Mathf.Clamp(value, 0, 7); Changed(); }
	}

	public static bool LanguageForced
	{
		get { return GetFlag(ViolettPlayerPrefsFlags.LanguageForced); }
		set { SetFlag(ViolettPlayerPrefsFlags.LanguageForced, value); }
	}

	public static bool AllowHelpHints
	{
		get { return GetFlag(ViolettPlayerPrefsFlags.AllowHelpHints); }
		set { SetFlag(ViolettPlayerPrefsFlags.AllowHelpHints, value); }
	}

	public static bool LowestQuality
	{
		get { return GetFlag(ViolettPlayerPrefsFlags.LowestQuality); }
		set { SetFlag(ViolettPlayerPrefsFlags.LowestQuality, value); }
	}

	public static bool NoSwipe
	{
		get { return GetFlag(ViolettPlayerPrefsFlags.NoSwipe); }
		set { SetFlag(ViolettPlayerPrefsFlags.NoSwipe, value); }
	}

	public static bool NewHints
	{
		get { return GetFlag(ViolettPlayerPrefsFlags.NewHints); }
		set { SetFlag(ViolettPlayerPrefsFlags.NewHints, value); }
	}

	public static bool SocialAutoLogin
	{
		get { return GetFlag(ViolettPlayerPrefsFlags.SocialAutoLogin); }
		set { SetFlag(ViolettPlayerPrefsFlags.SocialAutoLogin, value); }
	}

	// the page is unlocked once its page has been shown in the game (ShowPageCutscene)
	public static bool IsBestiaryPageAvailable(int pageId)
	{
		Ensure();
		// C# masks an int shift count to its low five bits, so without this check page 33 would
		// test bit 1.
		if (pageId < 0 || pageId >= BestiaryPageCount)
		{
			return false;
		}
		return (bestiaryPages & (1 << pageId)) != 0;
	}

	public static void SetBestiaryPageAvailable(int pageId)
	{
		// Calling IsBestiaryPageAvailable first also runs Ensure. The file is therefore loaded
		// before the bit is set, and a later Load cannot overwrite the change. A page that is
		// already set returns without a write.
		if (pageId < 0 || pageId >= BestiaryPageCount || IsBestiaryPageAvailable(pageId))
		{
			return;
		}
		bestiaryPages |= 1 << pageId;
		Changed();
	}

	static bool GetFlag(ViolettPlayerPrefsFlags flag)
	{
		Ensure();
		return (flags & flag) != 0;
	}

	static void SetFlag(ViolettPlayerPrefsFlags flag, bool state)
	{
		Ensure();
		if (state)
		{
			flags |= flag;
		}
		else
		{
			// This clears only the given bits: flags 0x6 with AllowHelpHints cleared become 0x4.
			flags &= ~flag;
		}
		Changed();
	}

	static void Ensure()
	{
		if (!loaded)
		{
			Load();
		}
	}

	static void Changed()
	{
		dirty = true;
		if (commitGroup == 0)
		{
			Save();
		}
	}

	static void SetDefaults()
	{
		lastSaveGameSlot = 0;
		musicVolume = 1f;
		sfxVolume = 1f;
		languageID = Platform.Current.Language;
		flags = ViolettPlayerPrefsFlags.AllowHelpHints;
		// the opening page of the book (BestiaryPage.Start) is there from the start
		bestiaryPages = 1 << (int)BestiaryPage.Start;
	}

	static void Load()
	{
		// The state flags are set and defaults filled in before reading, so every early return
		// below leaves a complete default profile.
		loaded = true;
		dirty = false;
		SetDefaults();

		IPlatform platform = Platform.Current;
		string path = platform.GetViolettPrefsPath(false);
		byte[] data;
		if (!platform.IsFileExists(path) || !platform.ReadFile(path, out data) || data == null)
		{
			return;
		}
		try
		{
			using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
			{
				// A file with another version keeps the defaults. The layout is 28 bytes, seven
				// 4-byte values, and a shorter file throws EndOfStreamException into the catch.
				if (reader.ReadInt32() != VERSION)
				{
					return;
				}
				lastSaveGameSlot = reader.ReadInt32();
				musicVolume = reader.ReadSingle();
				sfxVolume = reader.ReadSingle();
				languageID = reader.ReadInt32();
				// Bits with no named member are kept and written back by Save.
				flags = (ViolettPlayerPrefsFlags)reader.ReadInt32();
				bestiaryPages = reader.ReadInt32();
			}
		}
		catch (Exception ex)
		{
			Debug.LogException(ex);
			// Fields read before the exception already hold file values, so defaults are applied
			// again rather than mixing the two.
			SetDefaults();
		}
	}

	static void Save()
	{
		// This is cleared before writing, so a failed write is not retried until the next change.
		dirty = false;

		MemoryStream stream = new MemoryStream();
		using (BinaryWriter writer = new BinaryWriter(stream))
		{
			writer.Write(VERSION);
			writer.Write(lastSaveGameSlot);
			writer.Write(musicVolume);
			writer.Write(sfxVolume);
			writer.Write(languageID);
			writer.Write((int)flags);
			writer.Write(bestiaryPages);
		}
		byte[] data = stream.ToArray();

		IPlatform platform = Platform.Current;
		string path = platform.GetViolettPrefsPath(false);
		// The new bytes go to the temp path first, and the existing file is deleted and replaced
		// only when that write succeeds.
		if (platform.ShouldWriteTempFirst)
		{
			string temp = platform.GetViolettPrefsPath(true);
			if (platform.WriteFile(temp, data))
			{
				if (platform.IsFileExists(path))
				{
					platform.DeleteFile(path);
				}
				platform.MoveFile(temp, path);
			}
		}
		else
		{
			platform.WriteFile(path, data);
		}
	}
}
