/*
 * Implements IPlatform for the desktop build as a Unity component. Authentication, achievement
 * reading and similar services finish at once by invoking their callback with true, and
 * achievements live only in an in-memory array of 23 entries. Save slots and the preferences file
 * are plain files under Application.persistentDataPath, reached through path templates and File
 * wrappers that catch and log exceptions instead of throwing; the bool-returning ones report
 * failure as false. Initialize must run before the achievement methods because it builds the array
 * they index. Shutdown empties that array and raises GameShutdown at most once per component.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System;

public class PCPlatform : MonoBehaviour, IPlatform
{
    /// <summary>
    /// Index is AchievementType value minus one: Initialize fills entries 0..22 with types 1..23,
    /// and Shutdown replaces the array with an empty one.
    /// </summary>
    public PlatformAchievement[] achievements;
    /// <summary>
    /// Lets GameShutdown fire only on the first Shutdown call; it is never reset, so a later
    /// Initialize does not re-arm it.
    /// </summary>
    bool _shutdownsend = false;
    /// <summary>
    /// Base folder for every save and preferences path below, read once when the class's static
    /// fields are initialized.
    /// </summary>
    public static readonly string SlotDirectory = Application.persistentDataPath;
    /// <summary>
    /// Formatted with the slot number, e.g. slot 2 gives
    /// &lt;persistentDataPath&gt;/Slot_2.ViolettSaveGame.
    /// </summary>
    public static readonly string SlotPathTemplate = SlotDirectory + "/Slot_{0}.ViolettSaveGame";
    public static readonly string SlotTempPathTemplate = SlotDirectory + "/SlotTMP_{0}.ViolettSaveGame";
    public static readonly string SlotSearchPattern = "*.ViolettSaveGame";

    public static readonly string ProfileSavePath = SlotDirectory + "/Violett.prefs";
    public static readonly string ProfileTempPath = SlotDirectory + "/Violett.temp";
    /// <summary>
    /// GetSaveGamesFiles keeps paths ending with this suffix, so temp files such as
    /// SlotTMP_2.ViolettSaveGame match as well.
    /// </summary>
    public static readonly string SlotSuffix = ".ViolettSaveGame";
    /// <summary>
    /// Holds the enum's default value until Initialize sets Initalized; Shutdown sets
    /// NotInitialized.
    /// </summary>
    PlatformStatus _status;

    /// <summary>
    /// Raised by Shutdown at most once per component; a handler exception is logged, not
    /// propagated.
    /// </summary>
    public event GameShutdownEventHandler GameShutdown;

    #region IPlatform implementation
    public bool IsAvailable { get { return true; } }

    /// <summary>
    /// Rebuilds the achievement array with fresh unachieved entries and reports success
    /// synchronously; initComplete may be null, as Platform.Initialize passes.
    /// </summary>
    public void Initialize(Action<bool> initComplete)
    {
        achievements = new PlatformAchievement[23];
        for (int i = 0; i < 23; i++)
        {
            // AchievementType values start at 1, so index i holds type i + 1, the mapping
            // SetAchievement relies on.
            achievements[i] = new PlatformAchievement((AchievementType)(i + 1));
        }
        _status = PlatformStatus.Initalized;
        if (initComplete != null)
        {
            initComplete.Invoke(true);
        }
    }

    /// <summary>
    /// Status and achievements are cleared before GameShutdown is raised, so handlers already see
    /// an empty achievement array.
    /// </summary>
    public void Shutdown()
    {
        _status = PlatformStatus.NotInitialized;
        achievements = new PlatformAchievement[0];
        if (!_shutdownsend)
        {
            _shutdownsend = true;
            // A throwing handler is logged, and delegates after it in the invocation list do not
            // run.
            try
            {
                if (GameShutdown != null)
                {
                    GameShutdown();
                }
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }
    }

    /// <summary>
    /// Completes synchronously with true without doing any work; ReadAchievements follows the same
    /// pattern.
    /// </summary>
    public void Authenticate(Action<bool> authComplete)
    {
        if (authComplete != null)
        {
            authComplete.Invoke(true);
        }
    }


    public void ReadAchievements(Action<bool> achievementsRead)
    {
        if (achievementsRead != null)
        {
            achievementsRead.Invoke(true);
        }
    }

    /// <summary>
    /// Only sets the flag on the array entry, and state = false clears it. achievement must be
    /// 1..23 while Initialize's 23-entry array is present; any other value, or a call after
    /// Shutdown left a zero-length array, makes the indexing throw.
    /// </summary>
    public void SetAchievement(AchievementType achievement, Action<bool> achievementSendComplete, bool state = true)
    {
        this.achievements[((int)achievement) - 1].achieved = state;
        if (achievementSendComplete != null)
        {
            achievementSendComplete.Invoke(true);
        }
    }

    /// <summary>
    /// Replaces each entry with a new unachieved object instead of clearing flags, so entry objects
    /// obtained earlier keep their old state. It writes indices 0..22, so the 23-entry array from
    /// Initialize must still be present.
    /// </summary>
    public void ResetAchievements(Action<bool> resetComplete)
    {
        for (int i = 0; i < 23; i++)
        {
            achievements[i] = new PlatformAchievement((AchievementType)(i + 1));
        }
        if (resetComplete != null)
        {
            resetComplete.Invoke(true);
        }
    }

    /// <summary>
    /// Returns the live array, not a copy: callers see later flag changes, but Initialize and
    /// Shutdown swap in a new array that earlier callers do not see.
    /// </summary>
    public IPlatformAchievement[] GetAchievements()
    {
        return achievements;
    }

    public int GetAchivementsCount()
    {
        return achievements.Length;
    }
    #endregion

    #region IBackend implementation

    /// <summary>
    /// String.Format puts the slot into the template, e.g. slot 3 with temp = true gives
    /// &lt;persistentDataPath&gt;/SlotTMP_3.ViolettSaveGame.
    /// </summary>
    public string GetSaveGameFilePath(int slot, bool temp = false)
    {
        return String.Format(temp ? SlotTempPathTemplate : SlotPathTemplate, slot);
    }

    public string GetViolettPrefsPath(bool temp = false)
    {
        return temp ? ProfileTempPath : ProfileSavePath;
    }

    /// <summary>
    /// An exception from File.Exists is logged and reported as false, so false means either missing
    /// or not checkable.
    /// </summary>
    public bool IsFileExists(string fileName)
    {
        bool ret = false;
        try
        {
            ret = File.Exists(fileName);
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
        return ret;
    }

    /// <summary>
    /// On failure data stays null and the exception is logged; check the return value before using
    /// data.
    /// </summary>
    public bool ReadFile(string fileName, out byte[] data)
    {
        data = null;
        bool ret = false;
        try
        {
            data = File.ReadAllBytes(fileName);
            ret = true;
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
        return ret;
    }

    public bool WriteFile(string fileName, byte[] data)
    {
        bool ret = false;
        try
        {
            File.WriteAllBytes(fileName, data);
            ret = true;
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
        return ret;
    }

    /// <summary>
    /// Reports true in every case because Application.OpenURL returns no result.
    /// </summary>
    public bool OpenURL(string url)
    {
        Application.OpenURL(url);
        return true;
    }

    /// <summary>
    /// Failures are only logged, so callers cannot tell whether the file was removed.
    /// </summary>
    public void DeleteFile(string filePath)
    {
        try
        {
            File.Delete(filePath);
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    /// <summary>
    /// File.Move throws when the destination already exists; that error is logged and swallowed,
    /// and both files stay in place.
    /// </summary>
    public void MoveFile(string srcFilePath, string dstFilePath)
    {
        try
        {
            File.Move(srcFilePath, dstFilePath);
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    /// <summary>
    /// The existing destination is deleted first because File.Copy without overwrite throws when it
    /// exists; if the copy then fails, the destination is already gone.
    /// </summary>
    public void CopyFile(string srcFilePath, string dstFilePath)
    {
        try
        {
            if (File.Exists(dstFilePath))
            {
                File.Delete(dstFilePath);
            }
            File.Copy(srcFilePath, dstFilePath);
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    public bool ShouldWriteTempFirst
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Unlike the file wrappers, errors from Directory.GetFiles are not caught here. Returns full
    /// paths from the top level of SlotDirectory only.
    /// </summary>
    public string[] GetSaveGamesFiles()
    {
        List<string> files = new List<string>();
        string[] allFiles = Directory.GetFiles(SlotDirectory);
        for (int i = 0; i < allFiles.Length; i++)
        {
            if (allFiles[i].EndsWith(SlotSuffix))
            {
                files.Add(allFiles[i]);
            }
        }
        return files.ToArray();
    }
    #endregion

    #region ISimplePlatformStatus
    public PlatformStatus Status
    {
        get
        {
            return _status;
        }
    }
    #endregion

    #region ISimplePlatformInfo
    public GamePlatform Platform
    {
        get
        {
            return GamePlatform.PC;
        }
    }

    /// <summary>
    /// Treats GamePlatform as bit flags: the result is true when every bit of platform is also set
    /// in PC, so a zero argument also gives true.
    /// </summary>
    public bool IsPlatform(GamePlatform platform)
    {
        return (this.Platform & platform) == platform;
    }

    public bool EnableTheadedSave
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Only quality level 2 maps to High; every other level, higher or lower, gives Low.
    /// </summary>
    public MovieQuality MovieQuality
    {
        get
        {
            if (QualitySettings.GetQualityLevel() == 2)
            {
                return MovieQuality.High;
            }
            return MovieQuality.Low;
        }
    }
    #endregion

    #region ISimplePlatform implementation

    public int Language
    {
        get
        {
            return GetLanguage();
        }
    }

    /// <summary>
    /// Maps the system language to the game's language index; any language not listed, English
    /// included, returns 0.
    /// </summary>
    public int GetLanguage()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.German:
                return 1;
            case SystemLanguage.French:
                return 3;
            case SystemLanguage.Italian:
                return 4;
            case SystemLanguage.Spanish:
                return 2;
            case SystemLanguage.Russian:
                return 5;
            case SystemLanguage.Japanese:
                return 7;
            case SystemLanguage.Polish:
                return 6;
            default:
                return 0;
        }
    }

    #endregion

    #region ISigned implementation
    /// <summary>
    /// Empty: this component keeps no sign-in state to clear.
    /// </summary>
    public void SignOut()
    {
    }

    /// <summary>
    /// Returns true if user login is taking place, false if login process if over
    /// </summary>
    public bool AuthenticationInProgress { get { return false; } }

    #endregion
}
