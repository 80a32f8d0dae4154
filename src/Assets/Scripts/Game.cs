/*
 * Shared types for the game: input and gesture enums, platform flags, achievement constants, and
 * small interfaces for keyframe animation, NPC idling, requirement checks, level-unload notice for
 * texture loaders and camera assignment. IPlatform puts the per-platform services behind one type:
 * initialization and shutdown, sign-in, achievements, save-file paths and file operations, movie
 * quality, URL opening and language. It also raises a GameShutdown event typed by the delegate at
 * the end of the file. Its setup and achievement methods take an optional Action<bool> callback
 * that is null by default.
 */
using System;
using UnityEngine;

public enum InputType
{
	None,
	Mouse,
	Touch
}

public enum InputPhase
{
	InputBegan,
	InputEnded,
	InputFocusOn,
	InputFocusOff,
	FocusOn,
	FocusOff,
	/// <summary>
	/// Every name on this line and the next is an alias of InputBegan (0). They compare equal,
	/// cannot appear as separate case labels in one switch, and ToString on the value may return
	/// any of these names.
	/// </summary>
	InputStarted = InputBegan, Began = InputBegan, Pressed = InputBegan, Down = InputBegan, ButtonDown = InputBegan, OnTouchDown = InputBegan,
	InputBegin = InputBegan, InputBegined = InputBegan, InputEntered = InputBegan, Up = InputBegan
}

public enum GestureType
{
	TouchDown,
	TouchUp,
	DoubleTap,
	LongTap,
	Swipe,
	Pinch
}

[Flags]
public enum GamePlatform
{
	Standalone = 1,
	/// <summary>
	/// PC, Mac and Linux each include the Standalone bit 1 plus one unnamed bit (2, 4, 8). PC is 3
	/// = 1|2, so a mask test for Standalone matches all three.
	/// </summary>
	PC = 3,
	Mac = 5,
	Linux = 9,
	Android = 0x10,
	IOS = 0x20,
	Blackberry = 0x40,
	WP8 = 0x80,
	Windows8 = 0x100,
	Steam = 0x200,
	/// <summary>
	/// The Steam variants OR Steam with a desktop value: SteamMac 0x205 = 0x200|5, so (SteamMac
	/// &amp; Mac) == Mac holds.
	/// </summary>
	SteamPC = 0x203,
	SteamMac = 0x205,
	SteamLinux = 0x209
}

public static class PlatformConstants
{
	public const int ACHIEVEMENT_COUNT = 23;

	/// <summary>
	/// Formatted with an achievement number: string.Format(ACHIEVEMENT_TEMPLATE, 7) yields
	/// "ACHIEVEMENT_7".
	/// </summary>
	public const string ACHIEVEMENT_TEMPLATE = "ACHIEVEMENT_{0}";
}

public interface IAnimateKeyFrame
{
	void Start();

	void Stop();

	bool Update();

	int GetId();
}

public interface IIdleBehaviour
{
	NPCIdleSettings[] idleSettings { get; }

	NPCIdleState idleState { get; }

	void StartIdle(string schemeName = null);

	void StopIdle();
}

public interface IPlatform
{
	GameObject gameObject { get; }

	event GameShutdownEventHandler GameShutdown;

	GamePlatform Platform { get; }

	bool IsPlatform(GamePlatform platform);

	PlatformStatus Status { get; }

	void Initialize(Action<bool> initComplete = null);

	void Shutdown();

	void SignOut();

	void Authenticate(Action<bool> authComplete = null);

	bool AuthenticationInProgress { get; }

	void ReadAchievements(Action<bool> achieviementsRead = null);

	void SetAchievement(AchievementType achievement, Action<bool> achievementSendComplete = null, bool state = true);

	void ResetAchievements(Action<bool> resetComplete = null);

	IPlatformAchievement[] GetAchievements();

	int GetAchivementsCount();

	string GetSaveGameFilePath(int slot, bool temp = false);

	string GetViolettPrefsPath(bool temp = false);

	string[] GetSaveGamesFiles();

	bool IsFileExists(string filePath);

	bool ReadFile(string filePath, out byte[] data);

	bool WriteFile(string filePath, byte[] data);

	void DeleteFile(string filePath);

	void MoveFile(string srcFilePath, string dstFilePath);

	void CopyFile(string srcFilePath, string dstFilePath);

	bool ShouldWriteTempFirst { get; }

	bool EnableTheadedSave { get; }

	MovieQuality MovieQuality { get; }

	bool OpenURL(string url);

	int Language { get; }
}

public interface IPlatformAchievement
{
	AchievementType type { get; set; }

	string id { get; set; }

	string name { get; set; }

	string desc { get; set; }

	uint time { get; set; }

	bool achieved { get; set; }

	string log { get; }
}

public interface IRequirement
{
	bool Evaluate();
}

public interface ITextureLoader
{
	void OnLevelWasUnloaded();
}

public interface IUseCamera
{
	Camera RenderCamera { get; set; }

	void SetCamera();

	void SetCamera(Camera c);
}

public delegate void GameShutdownEventHandler();
