/*
 * Global switches for per-subsystem debug logging, which other code checks before logging, for
 * example Cursors in the cursor script and AllowDebugLogCutscene in the door. All start false.
 */
using UnityEngine;

public static class DebuggerLog {

    public static bool AdventureManager;
    public static bool AdventureScene;
    public static bool CutsceneManager;
    public static bool Cutscenes;
    public static bool WalkCutscene;
    public static bool NPCController;
    public static bool Platform;
    public static bool SoundSystem;
    public static bool AllowDebugLogCutscene;
    public static bool AdventureItem;
    public static bool SaveGameSystem;
    public static bool Cursors;
    public static bool CameraCourtains;
    public static bool Input;
    public static bool FinalScene;
    public static bool TextureLoader;
    public static bool TorberaSceny;
    public static bool PlayerPrefs = false;

    /// <summary>
    /// Turns on every flag at once; nothing here turns them off again.
    /// </summary>
    public static void LogMePlenty()
    {
        PlayerPrefs = true;
        CameraCourtains = true;
        AdventureManager = true;
        AdventureScene = true;
        CutsceneManager = true;
        Cutscenes = true;
        WalkCutscene = true;
        NPCController = true;
        Platform = true;
        SoundSystem = true;
        AllowDebugLogCutscene = true;
        AdventureItem = true;
        SaveGameSystem = true;
        Cursors = true;
        Input = true;
        FinalScene = true;
        TorberaSceny = true;
        TextureLoader = true;

    }
}
