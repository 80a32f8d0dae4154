/*
 * Runs one adventure-game location as a Unity component. On Start it gathers every
 * BaseAdventureItem in the scene and initializes them in a fixed order, and from then on it is the
 * hub other code reaches through the static Instance for cutscenes, inventory, amulet powers, walk
 * surfaces, hints and scene changes. Game state lives in the AdventureManager singleton; this
 * class mirrors it into the UI and saves it, taking a memory snapshot every few seconds and
 * writing it to disk through ThreadedSaveGame jobs that sit in a static slot dictionary polled by
 * Update. Scene changes and game loads go through a fade-out whose finished event clears the
 * singletons and loads the "loading" scene. Player input is switched on and off by swapping the
 * camera data TraceCollider uses, and developer builds add console commands, time-scale keys and
 * F-key save slots.
 */
#define DEBUG_CONSOLE

using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Runtime.CompilerServices;
using Violett.Core.Environment;

[AddComponentMenu("Adventure/AdventureScene")]
public partial class AdventureScene : BaseAdventureItem
{
    /// <summary>
    /// Counts help hints shown since the player last touched a game variable. Update resets it to
    /// zero once AdventureManager reports a variable access newer than the last hint, and while it
    /// is zero the longer first-hint delay applies.
    /// </summary>
    [System.NonSerialized]
    public int hintShownInARow;
    /// <summary>
    /// Cached by the Instance getter and set back to null in SceneLeaveLocation, so the next
    /// scene's component is found afresh.
    /// </summary>
    private static AdventureScene instance;
    public SceneType sceneType;
    public AdventureCamera adventureCamera;
    public Camera mainCamera;
    /// <summary>
    /// Camera sets handed to TraceCollider: pauseCameraData while paused or after PauseInput,
    /// playingCameraData during play. TraceCollider.NullCameraData is used instead to block input
    /// entirely.
    /// </summary>
    public CameraData[] pauseCameraData;
    public CameraData[] playingCameraData;
    public AdventureTalk[] talks;
    public BaseAdventureArea[] areas;
    public WalkSurface[] surfaces;
    /// <summary>
    /// Filled in the inspector and extended in Start with every BaseAdventureItem found in the
    /// scene. Its order drives the order of the initialize, preload, enter, leave and save calls.
    /// </summary>
    public List<BaseAdventureItem> adventureItems;
    public SuperGui gameUI;
    public Location location;
    public SoundSystem soundSystem;
    public string cutsceneFilePath;
    public Localization localization;
    public Fade fade;
    public TransparencySortMode transparencySortMode;
    /// <summary>
    /// Keyed by WalkSurface.name and filled in OnInitialize with Dictionary.Add, which throws if
    /// two surfaces share a name.
    /// </summary>
    protected Dictionary<string, WalkSurface> dictSurfaces;
    protected Dictionary<string, BaseAdventureArea> dictAreas;
    protected Dictionary<string, AdventureTalk> dictTalks;
    /// <summary>
    /// Maps ItemId to item. It is built in OnInitialize and used by GetAdventureItem, Read and
    /// PreloadItem, so it must exist before any lookup by id.
    /// </summary>
    protected Dictionary<int, BaseAdventureItem> dictItems;
    protected AdventureManager managerScript;
    protected CutsceneManager cutsceneScript;
    public BaseSceneEvaluator sceneEvaluator;
    private bool allowCutscene;
    /// <summary>
    /// Index into surfaces of the enabled walk surface. -1 means none, and CurrentSurface returns
    /// null for any value outside the array.
    /// </summary>
    protected int currentSurfaceIdx;
    protected int _currentHeroId;
    protected AdventureNPC currentHero;
    private GameObject postprocessGO;
    /// <summary>
    /// Cutscene ids looked up by name in Start. A negative value means the named cutscene was not
    /// found, which also makes the matching AllowViolett property false.
    /// </summary>
    private int violettHmmCutsceneId;
    private int violettNoNoCutsceneId;
    public Transform[] targets;
    public NPCController ctrl;
    public int currentTarget;
    private bool requestHelpHint;
    /// <summary>
    /// Latest in-memory save snapshot. UpdateSaveGame refreshes it every saveGameInterval seconds,
    /// and SaveGameNow sets it back to null once it has been written to disk.
    /// </summary>
    private byte[] lastSaveGameData;
    private float lastDiskSaveGame;
    public bool AllowSaveGame;
    /// <summary>
    /// Slot remembered by LoadGame until the fade-out finishes and OnBeginGameLoad hands it to the
    /// manager.
    /// </summary>
    private int _saveSlot;
    [System.NonSerialized]
    public float firstHintDisplayInterval = 60f;
    [System.NonSerialized]
    public float nextHintDisplayInterval = 7f;
    [System.NonSerialized]
    public float lastHintDisplayTime = -1f;
    public List<GameObject> objectsToDisable = new List<GameObject>();
    /// <summary>
    /// Developer save and load keys. The slot is the key's offset from F1, so F1 maps to slot 0 and
    /// F5 to slot 4. Holding loadModifier turns the key into a load.
    /// </summary>
    private KeyCode[] saveKeys = new KeyCode[] { KeyCode.F1, KeyCode.F2, KeyCode.F3, KeyCode.F4, KeyCode.F5 };
    private KeyCode loadModifier = KeyCode.LeftShift;
    /// <summary>
    /// Time of the last memory snapshot. With saveGameInterval = 10, a snapshot is taken at most
    /// once every ten seconds, and lastDiskSaveGameInterval sets the 65 second gap between disk
    /// writes.
    /// </summary>
    private float lastSaveGame = -1f;
    private float saveGameInterval = 10f;
    private float lastDiskSaveGameInterval = 65f;

    /// <summary>
    /// Cutscene names resolved to ids in Start for the two fallback reactions played when an item
    /// use has no cutscene.
    /// </summary>
    public static readonly string VIOLETT_HMM = "Global_ViolettHmm";
    public static readonly string VIOLETT_NONO = "Global_ViolettNoNo";
    /// <summary>
    /// Save jobs by slot. The field is static so jobs outlive a scene change. DataSaveGame adds an
    /// entry and UpdateSlots removes it once the job reports success or failure; a slot that has an
    /// entry refuses new saves. Access is guarded by locking the dictionary itself.
    /// </summary>
    private static Dictionary<int, ThreadedSaveGame> saveGameSlots = new Dictionary<int, ThreadedSaveGame>();
    /// <summary>
    /// Scratch list of finished slots reused by UpdateSlots, because a Dictionary cannot be
    /// modified while it is being enumerated.
    /// </summary>
    private static List<int> _dictRemove = new List<int>();

    /// <summary>
    /// Raised by OnItemCLicked and OnItemUsed. UseItem raises ItemUsed before any check, even for a
    /// null collider.
    /// </summary>
    public event ItemClikedEventHandler ItemClicked;
    public event ItemUsedEventHandler ItemUsed;

    public void OnItemUsed(BroadcastCollider item)
    {
        if (ItemUsed != null)
        {
            ItemUsed(item);
        }
    }

    public void OnItemCLicked(BaseAdventureItem item)
    {
        if (ItemClicked != null)
        {
            ItemClicked(item);
        }
    }

    /// <summary>
    /// Finds the component with FindObjectOfType on first access and caches it. After
    /// SceneLeaveLocation clears the cache, the next access searches again.
    /// </summary>
    public static AdventureScene Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Object.FindObjectOfType(typeof(AdventureScene)) as AdventureScene;
            }
            return instance;
        }
    }

    /// <summary>
    /// Unlike Instance, this check does not cache what its search finds.
    /// </summary>
    public static bool Exists
    {
        get
        {
            if (instance != null)
            {
                return true;
            }
            return (Object.FindObjectOfType(typeof(AdventureScene)) as AdventureScene) != null;
        }
    }

    public bool AllowCutscene
    {
        get { return allowCutscene; }
        set { allowCutscene = value; }
    }

    /// <summary>
    /// Returns null instead of throwing when no surfaces exist or the index is -1 or out of range,
    /// which is the state right after OnInitialize.
    /// </summary>
    public WalkSurface CurrentSurface
    {
        get
        {
            if (surfaces == null || surfaces.Length == 0 || currentSurfaceIdx < 0 || currentSurfaceIdx >= surfaces.Length)
            {
                return null;
            }
            return surfaces[currentSurfaceIdx];
        }
    }

    /// <summary>
    /// Setting the id pushes it to AdventureManager and resolves the hero through dictItems, so
    /// OnInitialize must have run first. A negative id clears the hero. An id that is missing from
    /// dictItems, or that belongs to something other than an AdventureNPC, leaves CurrentHero null.
    /// </summary>
    public int CurrentHeroId
    {
        get { return _currentHeroId; }
        set
        {
            _currentHeroId = value;
            managerScript.CurrentHero = value;
            if (value < 0)
            {
                currentHero = null;
            }
            else
            {
                currentHero = GetAdventureItem<AdventureNPC>(value);
            }
        }
    }

    public AdventureNPC CurrentHero
    {
        get { return currentHero; }
    }

    /// <summary>
    /// Only ids 1 to 23 reach the platform; any other id logs a warning. The id is cast to
    /// AchievementType and always reported as completed.
    /// </summary>
    public void SetAchievement(string s, int id)
    {
        if (id < 1 || id >= 24)
        {
            Debug.LogWarning("Achievement id out of range: " + id);
            return;
        }
        if (DebuggerLog.AdventureScene)
        {
            Debug.Log("Set achievement id = " + id + ", " + (AchievementType)id);
        }
        Platform.Current.SetAchievement((AchievementType)id, null, true);
    }

    /// <summary>
    /// Registers console commands in developer builds only. Each handler gets the whole command
    /// line split into args, with args[0] being the command name, and returns text for the console.
    /// </summary>
    private void InitDebugConsole()
    {
        if (AdventureManager.IsDeveloper)
        {
            DebugConsole.RegisterLogCallback();
            DebugConsole.RegisterCommand("load", Console_Load);
            DebugConsole.RegisterCommand("save", Console_Save);
            DebugConsole.RegisterCommand("loc", Console_SetLocation);
            DebugConsole.RegisterCommand("var", Console_GetVar);
            DebugConsole.RegisterCommand("achiev", Console_Achiev);
            DebugConsole.RegisterCommand("pathvisible", Console_PathVisible);
            DebugConsole.RegisterWatchVar(new WatchVar<int>("CurrentLocation", 12));
        }
    }

    /// <summary>
    /// Sends ToggleGUI to the PostProcessGUI object, caching the lookup. It is called before the
    /// commands that leave or reload the scene.
    /// </summary>
    private void UnpauseConsole()
    {
        if (postprocessGO == null)
        {
            postprocessGO = GameObject.Find("PostProcessGUI");
        }
        if (postprocessGO != null)
        {
            postprocessGO.SendMessage("ToggleGUI");
        }
    }

    /// <summary>
    /// Needs exactly one argument: "on" in any letter case shows the path renderers, and any other
    /// word hides them. Only BroadcastColliders on the Path layer that have a renderer are changed.
    /// </summary>
    public object Console_PathVisible(params string[] args)
    {
        bool visible = true;
        if (args.Length == 2)
        {
            visible = args[1].ToLower().Equals("on");
        }
        else
        {
            return "Usage: pathvisible [on|off]";
        }
        Object[] colliders = Object.FindObjectsOfType(typeof(BroadcastCollider));
        foreach (BroadcastCollider collider in colliders)
        {
            if (collider.gameObject.layer == GlobalLayers.Path && collider.renderer != null)
            {
                collider.renderer.enabled = visible;
            }
        }
        return "Path visibility: " + visible.ToString();
    }

    /// <summary>
    /// With no argument, lists every achievement's log line. "achiev 3 1" marks index 3 completed,
    /// and any value other than "1" clears it. "achiev reset" resets all. Any other argument count
    /// prints the usage.
    /// </summary>
    public object Console_Achiev(params string[] args)
    {
        if (args.Length <= 1)
        {
            IPlatformAchievement[] achievements = Platform.Current.GetAchievements();
            StringBuilder sb = new StringBuilder();
            sb.Append("Achievements: ");
            sb.AppendLine(achievements.Length.ToString());
            foreach (IPlatformAchievement achievement in achievements)
            {
                sb.AppendLine(achievement.log);
            }
            return sb.ToString();
        }
        if (args.Length == 3)
        {
            int index = -1;
            if (!int.TryParse(args[1], out index))
            {
                return "Invalid achievement index " + args[1];
            }
            bool completed = args[2] == "1";
            Platform.Current.SetAchievement((AchievementType)index, null, completed);
            return string.Format("Achievements {0} set to {1}", index, completed);
        }
        if (args.Length == 2 && args[1].ToLower() == "reset")
        {
            Platform.Current.ResetAchievements(null);
            return "Achievements has been reset";
        }
        return "Usage:\nachiev - list all achievements and completion\nachiev {index} {completed}, ie achiev 3 1\nachiev reset - reset all achievements";
    }

    /// <summary>
    /// With no argument, dumps every variable. With one argument it tries the exact name, then
    /// lists every name containing the text, e.g. "var door" matches "door_open" and "backdoor".
    /// With two or more it sets an existing variable to the parsed integer, e.g. "var door_open 1".
    /// </summary>
    public object Console_GetVar(params string[] args)
    {
        if (args.Length <= 1)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Variable(s) count: ");
            sb.Append(managerScript.varsByName.Count);
            sb.AppendLine();
            foreach (KeyValuePair<string, AdventureVariable> pair in managerScript.varsByName)
            {
                sb.Append("\"");
                sb.Append(pair.Value.name);
                sb.Append("\" = ");
                sb.Append(pair.Value.value);
                sb.AppendLine();
            }
            return sb.ToString();
        }
        if (args.Length == 2)
        {
            string name = args[1];
            AdventureVariable variable = null;
            if (!managerScript.varsByName.TryGetValue(name, out variable))
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, AdventureVariable> pair in managerScript.varsByName)
                {
                    if (pair.Key.Contains(name))
                    {
                        sb.Append("\"");
                        sb.Append(pair.Value.name);
                        sb.Append("\" = ");
                        sb.Append(pair.Value.value);
                        sb.AppendLine();
                    }
                }
                if (sb.Length == 0)
                {
                    return string.Format("Variable \"{0}\" not found", name);
                }
                return sb.ToString();
            }
            return string.Format("\"{0}\" = {1}", name, variable.value);
        }
        // Reached with three or more args; anything after args[2] is ignored.
        string varName = args[1];
        AdventureVariable var = null;
        if (!managerScript.varsByName.TryGetValue(varName, out var))
        {
            return string.Format("Variable \"{0}\" not found", varName);
        }
        int newValue = 0;
        if (!int.TryParse(args[2], out newValue))
        {
            return string.Format("Error parsing vaule \"{0}\"", args[2]);
        }
        var.value = newValue;
        return string.Format("\"{0}\" = {1}", varName, var.value);
    }

    /// <summary>
    /// Without an argument, reloads the current location. Otherwise the name is parsed
    /// case-insensitively into Location; Enum.Parse throws on an unknown name, and the catch turns
    /// that into an error message.
    /// </summary>
    public object Console_SetLocation(params string[] args)
    {
        if (args.Length <= 1)
        {
            SetLocation(location);
            return "Command OK";
        }
        bool parsed = false;
        Location target = Location.Poczatek;
        try
        {
            target = (Location)System.Enum.Parse(typeof(Location), args[1], true);
            parsed = true;
        }
        catch
        {
            parsed = false;
        }
        if (!parsed)
        {
            return string.Format("Unknown location \"{0}\"", args[1]);
        }
        UnpauseConsole();
        SetLocation(target);
        return string.Format("Setting location \"{0}\"", target.ToString());
    }

    /// <summary>
    /// Without a slot number, lists the save files. Otherwise it fades out and loads that slot
    /// through LoadGame.
    /// </summary>
    public object Console_Load(params string[] args)
    {
        if (args.Length <= 1)
        {
            return Console_ListSaveGames(args);
        }
        int slot = 0;
        if (int.TryParse(args[1], out slot))
        {
            UnpauseConsole();
            LoadGame(slot);
            return "Loading game...";
        }
        return "Incorrect slot number";
    }

    /// <summary>
    /// Handles arguments the same way as Console_Load, but saves into the slot with
    /// SaveMode.Normal.
    /// </summary>
    public object Console_Save(params string[] args)
    {
        if (args.Length <= 1)
        {
            return Console_ListSaveGames(args);
        }
        int slot = 0;
        if (int.TryParse(args[1], out slot))
        {
            UnpauseConsole();
            SaveGame(slot, AdventureManager.SaveMode.Normal, false);
            return "Saving...";
        }
        return "Incorrect slot number";
    }

    public object Console_ListSaveGames(params string[] args)
    {
        string[] files = Platform.Current.GetSaveGamesFiles();
        StringBuilder sb = new StringBuilder();
        sb.Append("Save games: ");
        sb.AppendLine(files.Length.ToString());
        for (int i = 0; i < files.Length; i++)
        {
            sb.Append(files[i]);
            sb.AppendLine();
        }
        return sb.ToString();
    }

    /// <summary>
    /// True only when the flag is set and the Global_ViolettHmm cutscene was found in Start.
    /// </summary>
    public bool AllowViolettHmmCutscene
    {
        get { return allowViolettHmmCutscene && !(violettHmmCutsceneId < 0); }
        set { allowViolettHmmCutscene = value; }
    }

    public bool AllowViolettNoNoCutscene
    {
        get { return allowViolettNoNoCutscene && !(violettNoNoCutsceneId < 0); }
        set { allowViolettNoNoCutscene = value; }
    }

    /// <summary>
    /// Quality level 0 disables the Bloom component and runs ApplyLowestQuality; levels 0 and 1
    /// also disable AntialiasingAsPostEffect. Both components are looked up by type name on this
    /// GameObject, and a missing one is skipped.
    /// </summary>
    public void AdjustQuality()
    {
        if (DebuggerLog.AdventureScene)
        {
            Debug.Log("Current quality: " + QualitySettings.names[QualitySettings.GetQualityLevel()]);
        }
        if (QualitySettings.GetQualityLevel() < 1)
        {
            MonoBehaviour bloom = GetComponent("Bloom") as MonoBehaviour;
            if (bloom != null)
            {
                bloom.enabled = false;
            }
            ApplyLowestQuality();
        }
        if (QualitySettings.GetQualityLevel() < 2)
        {
            MonoBehaviour antialiasing = (MonoBehaviour)GetComponent("AntialiasingAsPostEffect");
            if (antialiasing != null)
            {
                antialiasing.enabled = false;
            }
        }
    }

    /// <summary>
    /// Deactivates every listed object, skipping null entries. The method is virtual, so derived
    /// scenes can do more at the lowest quality.
    /// </summary>
    protected virtual void ApplyLowestQuality()
    {
        if (objectsToDisable != null)
        {
            foreach (GameObject go in objectsToDisable)
            {
                if (go != null)
                {
                    go.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Platform.Initialize runs first because the quality and save code goes through
    /// Platform.Current. The transparency sort mode is pushed onto Camera.main, and gameUI falls
    /// back to the first SuperGui in the scene.
    /// </summary>
    public virtual void Awake()
    {
        Platform.Initialize();
        AdjustQuality();
        Camera.main.transparencySortMode = transparencySortMode;
        if (gameUI == null)
        {
            gameUI = Object.FindObjectOfType(typeof(SuperGui)) as SuperGui;
        }
    }

    /// <summary>
    /// Derived scenes override this to skip the EnterScene auto-save in Start.
    /// </summary>
    public virtual bool AllowEnterSceneAutoSave
    {
        get { return true; }
    }

    /// <summary>
    /// The order below matters. Items are collected, then initialized (this scene's OnInitialize
    /// sets cutsceneScript and dictItems), then cutscenes and items are preloaded, then saved item
    /// state is restored when loading, and then every item gets OnBeforeEnter followed by OnEnter.
    /// </summary>
    public virtual void Start()
    {
        InitDebugConsole();
        lastSaveGame = Time.time;
        lastDiskSaveGame = Time.time;
        AllowSaveGame = true;
        managerScript = AdventureManager.Instance;
        // A scene counts as loading when the manager's EnterState is Loading or StartSceneLoading.
        // Only a normal entry triggers the EnterScene auto-save.
        bool loading = managerScript.EnterState == AdventureManager.SceneEnterState.Loading || managerScript.EnterState == AdventureManager.SceneEnterState.StartSceneLoading;
        if (!loading && AllowEnterSceneAutoSave)
        {
            SaveGame(-1, AdventureManager.SaveMode.EnterScene, true);
        }
        // Adds every BaseAdventureItem in the scene that is not already listed, which can include
        // this component itself. The inspector order is kept and new items are appended.
        Object[] sceneItems = Object.FindObjectsOfType(typeof(BaseAdventureItem));
        foreach (BaseAdventureItem item in sceneItems)
        {
            if (!adventureItems.Contains(item))
            {
                adventureItems.Add(item);
            }
        }
        localization = Localization.Instance;
        allowViolettHmmCutscene = true;
        allowViolettNoNoCutscene = true;
        // ContinueLoad can move EnterState on, so the checks below read EnterState again instead
        // of relying on the loading flag alone.
        if (loading)
        {
            managerScript.ContinueLoad();
        }
        if (managerScript.EnterState == AdventureManager.SceneEnterState.StartSceneLoading)
        {
            managerScript.EnterState = AdventureManager.SceneEnterState.Normal;
        }
        // cutsceneScript is assigned only in this class's OnInitialize, so the scene has to be
        // among adventureItems for the cutscene calls that follow to have a manager.
        for (int i = 0; i < adventureItems.Count; i++)
        {
            adventureItems[i].OnInitialize();
        }
        // Loading the cutscene file is split in two: the preload step, then each item's OnPreload,
        // then ContinueLoadCutsceneFile.
        cutsceneScript.LoadPreloadCutsceneFile(cutsceneFilePath);
        for (int i = 0; i < adventureItems.Count; i++)
        {
            adventureItems[i].OnPreload(true);
        }
        cutsceneScript.ContinueLoadCutsceneFile();
        // If the manager finished loading during ContinueLoad, only FinalizeLoading is needed. If
        // EnterState is still Loading, the saved item states are read next.
        if (loading && managerScript.EnterState == AdventureManager.SceneEnterState.Normal)
        {
            FinalizeLoading();
        }
        // Restores item data, the active walk surface, the hero and the hero's look from the
        // reader held by the manager.
        if (managerScript.EnterState == AdventureManager.SceneEnterState.Loading)
        {
            LoadSceneItems(managerScript.LoadingReader);
            gameUI.InstantProceed();
            EnableSurface(managerScript.ActiveWalkMesh);
            CurrentHeroId = managerScript.CurrentHero;
            SetViolettLook((ViolettNPCConfigurableLook)managerScript.GetVariable(30021));
        }
        // The ids stay negative when the Global cutscenes are not loaded. The error is logged only
        // when AdventureScene debug logging is on.
        violettHmmCutsceneId = CutsceneManager.Instance.FindCutsceneIdByName(VIOLETT_HMM);
        if (violettHmmCutsceneId < 0 && DebuggerLog.AdventureScene)
        {
            Debug.LogError("violettHmmCutsceneId: Moze by tak podlaczyc Global.xml ?!");
        }
        violettNoNoCutsceneId = CutsceneManager.Instance.FindCutsceneIdByName(VIOLETT_NONO);
        if (violettNoNoCutsceneId < 0 && DebuggerLog.AdventureScene)
        {
            Debug.LogError("violettNoNoCutsceneId: Moze by tak podlaczyc Global.xml ?!");
        }
        // The fade-in also blocks input until it finishes, through Fade and OnFadeFinished.
        Fade(FadeType.FadeIn, 0.5f);
        // Every item gets OnBeforeEnter before any item gets OnEnter.
        for (int i = 0; i < adventureItems.Count; i++)
        {
            adventureItems[i].OnBeforeEnter(true);
        }
        for (int i = 0; i < adventureItems.Count; i++)
        {
            adventureItems[i].OnEnter(true);
        }
        // In the loading case the look was already applied from the same variable above.
        if (managerScript.EnterState == AdventureManager.SceneEnterState.Normal)
        {
            SetViolettLook((ViolettNPCConfigurableLook)managerScript.GetVariable(30021));
        }
        adventureCamera.Initialize();
    }

    /// <summary>
    /// The save stream starts with a flag. False means no scene items were stored, so loading is
    /// finalized at once; otherwise Read consumes the scene's own data and each item's block.
    /// </summary>
    public virtual void LoadSceneItems(GameBinaryReader reader)
    {
        bool hasItems = reader.ReadBoolean();
        if (!hasItems)
        {
            managerScript.FinalizeLoading();
            return;
        }
        Read(reader);
    }

    public virtual void FinalizeLoading()
    {
        managerScript.FinalizeLoading();
    }

    /// <summary>
    /// Resets hero, surface and cutscene state, builds the id and surface maps, creates the scene
    /// evaluator for the location and tells the manager to continue the game. When a UI is present,
    /// each power's amulet state comes from variables 30011, 30012 and 30013, and the powers are
    /// applied instantly. Surfaces are initialized last.
    /// </summary>
    public override void OnInitialize()
    {
        base.OnInitialize();
        currentSurfaceIdx = -1;
        _currentHeroId = -1;
        currentHero = null;
        allowCutscene = true;
        soundSystem.OnInitialize();
        TraceCollider.Instance.cameras = TraceCollider.NullCameraData;
        dictItems = new Dictionary<int, BaseAdventureItem>();
        // Null entries and repeated ItemIds are logged and left out, so the first item with a
        // given id wins.
        for (int i = 0; i < adventureItems.Count; i++)
        {
            if (adventureItems[i] == null)
            {
                Debug.LogError(string.Format("Null adventureitem, index {0}", i), this);
            }
            else if (dictItems.ContainsKey(adventureItems[i].ItemId))
            {
                Debug.LogError(string.Format("Duplicate adventure id {0} found, name \"{1}\"", adventureItems[i].ItemId, adventureItems[i].Id), adventureItems[i]);
            }
            else
            {
                dictItems.Add(adventureItems[i].ItemId, adventureItems[i]);
            }
        }
        dictSurfaces = new Dictionary<string, WalkSurface>();
        for (int i = 0; i < surfaces.Length; i++)
        {
            dictSurfaces.Add(surfaces[i].name, surfaces[i]);
        }
        cutsceneScript = CutsceneManager.Instance;
        // A null evaluator only logs a warning, and the scene keeps running without one.
        sceneEvaluator = BaseSceneEvaluator.CreateEvaluator(location);
        if (sceneEvaluator == null)
        {
            Debug.LogWarning(string.Format("Scene evaluator for {0} not found", location.ToString()));
        }
        managerScript.ContinueGame(location);
        if (gameUI != null)
        {
            managerScript.StartUI(gameUI);
            gameUI.amulet.SetAmuletState(AdventureManager.PowerType.Flora, AdventureManager.Instance.GetVariable(30011), true);
            gameUI.amulet.SetAmuletState(AdventureManager.PowerType.Water, AdventureManager.Instance.GetVariable(30012), true);
            gameUI.amulet.SetAmuletState(AdventureManager.PowerType.Air, AdventureManager.Instance.GetVariable(30013), true);
            SetupPower(AdventureManager.PowerType.Flora, managerScript.FloraPower, true);
            SetupPower(AdventureManager.PowerType.Water, managerScript.WaterPower, true);
            SetupPower(AdventureManager.PowerType.Air, managerScript.AirPower, true);
        }
        InitializeSurfaces();
    }

    /// <summary>
    /// Runs every frame from Update on the main thread. Jobs that are still Initialized or Saving
    /// stay in the dictionary. Finished ones are collected first and removed after the loop, which
    /// frees their slot for DataSaveGame again.
    /// </summary>
    private void UpdateSlots()
    {
        _dictRemove.Clear();
        lock (saveGameSlots)
        {
            foreach (KeyValuePair<int, ThreadedSaveGame> pair in saveGameSlots)
            {
                switch (pair.Value.State)
                {
                    case ThreadedSaveGame.ThreadedSaveGameState.SaveOK:
                        if (DebuggerLog.AdventureScene)
                        {
                            Debug.Log(string.Format("Save \"{0}\" saved successfully", pair.Value.path));
                        }
                        _dictRemove.Add(pair.Key);
                        break;
                    case ThreadedSaveGame.ThreadedSaveGameState.SaveError:
                        Debug.Log(string.Format("Save \"{0}\" error while saving", pair.Value.path));
                        Debug.Log(pair.Value.ErrorMessage);
                        _dictRemove.Add(pair.Key);
                        break;
                }
            }
            for (int i = 0; i < _dictRemove.Count; i++)
            {
                saveGameSlots.Remove(_dictRemove[i]);
            }
        }
    }

    /// <summary>
    /// Delegates to the pause UI. GoBack only ever pauses and never unpauses.
    /// </summary>
    public virtual void TogglePause(bool immediate = false)
    {
        gameUI.pause.TogglePause(immediate);
    }

    public virtual void GoBack()
    {
        if (!gameUI.pause.IsPaused)
        {
            TogglePause(false);
        }
    }

    public override void Update()
    {
        // A pending hint request is retried every frame until an item accepts it. Only then is the
        // time stamped and the streak counted.
        if (requestHelpHint && RequestHelpHint())
        {
            requestHelpHint = false;
            lastHintDisplayTime = Time.time;
            hintShownInARow++;
        }
        // With the defaults, the first hint is requested after 60 s without a variable access.
        // Later hints follow whenever both the idle time and the time since the last hint exceed 7
        // s.
        if (hintShownInARow == 0)
        {
            if (!requestHelpHint)
            {
                float idleTime = Time.time - AdventureManager.Instance.lastVariableAccessTime;
                if (idleTime > firstHintDisplayInterval)
                {
                    requestHelpHint = true;
                }
            }
        }
        else if (!requestHelpHint)
        {
            // A streak is running and nothing is pending, so the shorter interval decides when to
            // ask for the next hint.
            float idleTime = Time.time - AdventureManager.Instance.lastVariableAccessTime;
            float sinceLastHint = Time.time - lastHintDisplayTime;
            if (idleTime > nextHintDisplayInterval && sinceLastHint > nextHintDisplayInterval)
            {
                requestHelpHint = true;
            }
            else if (lastHintDisplayTime < AdventureManager.Instance.lastVariableAccessTime)
            {
                // The player touched a variable after the last hint, so the streak ends and the 60
                // s delay applies again.
                hintShownInARow = 0;
            }
        }
        else if (lastHintDisplayTime < AdventureManager.Instance.lastVariableAccessTime)
        {
            // A request is pending, but the player acted after the last hint, so the request is
            // dropped and the streak reset.
            hintShownInARow = 0;
            requestHelpHint = false;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GoBack();
        }
        // Finished save jobs are cleared before UpdateSaveGame may start a new disk write, so a
        // slot freed this frame can be reused at once.
        UpdateSlots();
        UpdateSaveGame();
        // Developer keys: Space switches between 5x and normal speed, and PageDown switches
        // between 0.05x and normal speed.
        if (AdventureManager.IsDeveloper)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                if (Time.timeScale < 2f)
                {
                    Time.timeScale = 5f;
                }
                else
                {
                    Time.timeScale = 1f;
                }
            }
            if (Input.GetKeyDown(KeyCode.PageDown))
            {
                if (Time.timeScale > 0.05f)
                {
                    Time.timeScale = 0.05f;
                }
                else
                {
                    Time.timeScale = 1f;
                }
            }
            for (int i = 0; i < saveKeys.Length; i++)
            {
                if (Input.GetKeyDown(saveKeys[i]))
                {
                    // KeyCode F1 to F5 are consecutive values, so F3 gives slot 2.
                    int slot = (int)saveKeys[i] - (int)KeyCode.F1;
                    bool load = Input.GetKey(loadModifier);
                    Debug.Log((load ? "Load" : "Save") + " game, slot " + slot);
                    if (load)
                    {
                        LoadGame(slot);
                    }
                    else
                    {
                        SaveGame(slot, AdventureManager.SaveMode.Normal, false);
                    }
                    // Only the first pressed key in the list is handled each frame.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Runs two timers. Every 10 s, if saving is allowed, a fresh memory snapshot replaces the old
    /// one. Every 65 s, SaveGameNow writes to disk. If nothing could be written, lastDiskSaveGame
    /// is not advanced and the disk attempt repeats on every frame.
    /// </summary>
    protected void UpdateSaveGame()
    {
        if (Time.time - lastSaveGame > saveGameInterval && CanSaveGame)
        {
            if (DebuggerLog.SaveGameSystem)
            {
                Debug.Log("MEMORY SAVE");
            }
            lastSaveGameData = managerScript.MemorySaveGame(AdventureManager.SaveMode.Normal);
            lastSaveGame = Time.time;
        }
        if (Time.time - lastDiskSaveGame > lastDiskSaveGameInterval)
        {
            SaveGameNow(false);
        }
    }

    /// <summary>
    /// Takes a fresh snapshot when saving is allowed or forced; otherwise it falls back to the
    /// snapshot UpdateSaveGame kept, which may be older. It writes to the last used slot and then
    /// clears the snapshot, so each snapshot reaches disk at most once. Returns false when there
    /// was nothing to write.
    /// </summary>
    public bool SaveGameNow(bool force = false)
    {
        bool saved = false;
        if (CanSaveGame || force)
        {
            lastSaveGameData = managerScript.MemorySaveGame(AdventureManager.SaveMode.Normal);
        }
        else if (lastSaveGameData != null && DebuggerLog.SaveGameSystem)
        {
            Debug.Log(string.Format("USING MEMORY SAVEGAME, {0} SECONDS OLD", Time.time - lastSaveGame));
        }
        if (lastSaveGameData != null)
        {
            if (DebuggerLog.SaveGameSystem)
            {
                Debug.Log("DISK SAVE");
            }
            // Passing the last slot through GetEffectiveSlot turns a negative stored slot into 0.
            DataSaveGame(GetEffectiveSlot(ViolettPlayerPrefs.LastSaveGameSlot), lastSaveGameData, false);
            lastSaveGame = Time.time;
            lastDiskSaveGame = Time.time;
            lastSaveGameData = null;
            saved = true;
        }
        else if (DebuggerLog.SaveGameSystem)
        {
            Debug.Log("CANNOT SAVEGAME AND NO SAVEGAME IN MEMORY");
        }
        return saved;
    }

    public void SaveFromGUIExit()
    {
        SaveGameNow(false);
    }

    /// <summary>
    /// One list is shared across all surfaces, so a collider used by several surfaces is set up
    /// once and its Input handler subscribed once.
    /// </summary>
    protected void InitializeSurfaces()
    {
        List<BroadcastCollider> allColliders = new List<BroadcastCollider>();
        for (int i = 0; i < surfaces.Length; i++)
        {
            InitializeSurface(surfaces[i], allColliders);
        }
    }

    /// <summary>
    /// Walk and under colliders start hidden and disabled, and get the matching input handler and
    /// the Walk cursor; EnableSurface later turns on the colliders of the current surface only.
    /// Property meshes are hidden and disabled without a duplicate check.
    /// </summary>
    protected void InitializeSurface(WalkSurface surface, List<BroadcastCollider> allColliders)
    {
        for (int i = 0; i < surface.WalkColliders.Length; i++)
        {
            if (!allColliders.Contains(surface.WalkColliders[i]))
            {
                allColliders.Add(surface.WalkColliders[i]);
                if (surface.WalkColliders[i].renderer != null)
                {
                    surface.WalkColliders[i].renderer.enabled = false;
                }
                surface.WalkColliders[i].gameObject.collider.enabled = false;
                surface.WalkColliders[i].Input += OnSurfaceInput;
                surface.WalkColliders[i].cursor = AdventureItemHintIcon.Walk;
            }
        }
        for (int i = 0; i < surface.UnderColliders.Length; i++)
        {
            if (!allColliders.Contains(surface.UnderColliders[i]))
            {
                allColliders.Add(surface.UnderColliders[i]);
                if (surface.UnderColliders[i].renderer != null)
                {
                    surface.UnderColliders[i].renderer.enabled = false;
                }
                surface.UnderColliders[i].gameObject.collider.enabled = false;
                surface.UnderColliders[i].Input += OnSurfaceUnderInput;
                surface.UnderColliders[i].cursor = AdventureItemHintIcon.Walk;
            }
        }
        for (int i = 0; i < surface.propertyMeshes.Length; i++)
        {
            if (surface.propertyMeshes[i].renderer != null)
            {
                surface.propertyMeshes[i].renderer.enabled = false;
            }
            surface.propertyMeshes[i].gameObject.collider.enabled = false;
        }
    }

    /// <summary>
    /// Undoes the Input subscriptions. In C#, removing a handler that is not subscribed does
    /// nothing, so colliders shared between surfaces are handled without error.
    /// </summary>
    protected void UninitializeSurfaces()
    {
        for (int i = 0; i < surfaces.Length; i++)
        {
            UninitializeSurface(surfaces[i]);
        }
    }

    protected void UninitializeSurface(WalkSurface surface)
    {
        for (int i = 0; i < surface.WalkColliders.Length; i++)
        {
            surface.WalkColliders[i].Input -= OnSurfaceInput;
        }
        for (int i = 0; i < surface.UnderColliders.Length; i++)
        {
            surface.UnderColliders[i].Input -= OnSurfaceUnderInput;
        }
    }

    /// <summary>
    /// Acts only on a press, while a hero with an NPCController exists and cutscenes can play. The
    /// running cutscene is stopped, the held inventory item is dropped, and TraceCollider's hit
    /// point goes to the controller. OnSurfaceInput does the same for walk colliders through
    /// OnNavMeshClicked.
    /// </summary>
    protected virtual void OnSurfaceUnderInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        if (inputPhase == InputPhase.Began && CurrentHero != null && CurrentHero.NPCController != null && CanPlayCutscene)
        {
            cutsceneScript.StopCutscene();
            Instance.InventoryCancelUse();
            CurrentHero.NPCController.OnUnderClicked(TraceCollider.Instance.Hit.point);
        }
    }

    protected virtual void OnSurfaceInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        if (inputPhase == InputPhase.Began && CurrentHero != null && CurrentHero.NPCController != null && CanPlayCutscene)
        {
            cutsceneScript.StopCutscene();
            Instance.InventoryCancelUse();
            CurrentHero.NPCController.OnNavMeshClicked(TraceCollider.Instance.Hit.point);
        }
    }

    /// <summary>
    /// Switching to the current index does nothing. Otherwise the old surface's colliders are
    /// disabled, the index is stored in the manager so Start can restore it on load, and the new
    /// surface is enabled if the index is in range. Passing -1 disables every surface, and an
    /// out-of-range index is still stored.
    /// </summary>
    public void EnableSurface(int index)
    {
        if (currentSurfaceIdx == index)
        {
            return;
        }
        if (currentSurfaceIdx >= 0)
        {
            SetSurfaceEnabled(CurrentSurface, false);
        }
        currentSurfaceIdx = index;
        managerScript.ActiveWalkMesh = currentSurfaceIdx;
        if (currentSurfaceIdx >= 0 && currentSurfaceIdx < surfaces.Length)
        {
            SetSurfaceEnabled(CurrentSurface, true);
        }
    }

    /// <summary>
    /// Toggles colliders only; the renderers stay hidden from InitializeSurface.
    /// </summary>
    protected void SetSurfaceEnabled(WalkSurface surface, bool state)
    {
        for (int i = 0; i < surface.WalkColliders.Length; i++)
        {
            surface.WalkColliders[i].gameObject.collider.enabled = state;
        }
        for (int i = 0; i < surface.UnderColliders.Length; i++)
        {
            surface.UnderColliders[i].gameObject.collider.enabled = state;
        }
        for (int i = 0; i < surface.propertyMeshes.Length; i++)
        {
            surface.propertyMeshes[i].gameObject.collider.enabled = state;
        }
    }

    /// <summary>
    /// Returns null both for a missing id and for an item that is not a T, since as yields null on
    /// a type mismatch.
    /// </summary>
    public T GetAdventureItem<T>(int itemId) where T : BaseAdventureItem
    {
        return GetAdventureItem(itemId) as T;
    }

    /// <summary>
    /// Logs a warning and returns null for an unknown id. Read turns that null into an exception.
    /// </summary>
    public BaseAdventureItem GetAdventureItem(int itemId)
    {
        BaseAdventureItem item;
        if (!dictItems.TryGetValue(itemId, out item))
        {
            Debug.LogWarning(string.Format("Adventure item id {0} not found", itemId));
        }
        return item;
    }

    /// <summary>
    /// Linear search by name that skips null entries; id stays -1 when nothing matches.
    /// FindWalkArea and FindTalk work the same way on areas and talks.
    /// </summary>
    public bool FindWalkMesh(string walkMeshName, out int id)
    {
        id = -1;
        for (int i = 0; i < surfaces.Length; i++)
        {
            if (surfaces[i] != null && surfaces[i].name.Equals(walkMeshName))
            {
                id = i;
                return true;
            }
        }
        return false;
    }

    public bool FindWalkArea(string areaName, out int id)
    {
        id = -1;
        for (int i = 0; i < areas.Length; i++)
        {
            if (areas[i] != null && areas[i].name.Equals(areaName))
            {
                id = i;
                return true;
            }
        }
        return false;
    }

    public bool FindTalk(string talkName, out int id)
    {
        id = -1;
        for (int i = 0; i < talks.Length; i++)
        {
            if (talks[i] != null && talks[i].name.Equals(talkName))
            {
                id = i;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// An itemId of -1 means the item currently held, and its remaining count goes to
    /// inventory.UseItem. Otherwise the slot for that id is updated through SetItem. Either way,
    /// the manager's remaining count drives the UI.
    /// </summary>
    public void InventoryRemove(int itemId, int count)
    {
        if (DebuggerLog.AdventureScene)
        {
            Debug.Log(string.Format("InventoryRemove id {0}, nr {1}", itemId, count));
        }
        bool heldItem = false;
        if (itemId == -1)
        {
            itemId = gameUI.inventory.itemHeld.id;
            heldItem = true;
        }
        if (heldItem)
        {
            int remaining = managerScript.RemoveInventory(itemId, count);
            gameUI.inventory.UseItem(remaining);
        }
        else
        {
            int remaining = managerScript.RemoveInventory(itemId, count);
            gameUI.inventory.SetItem(itemId, remaining);
        }
    }

    /// <summary>
    /// Adds the item to the manager's inventory and the UI, unless the id is a power item whose
    /// amulet power is already active; in that case nothing changes.
    /// </summary>
    public void InventorySet(int itemId, string frameName, int nr)
    {
        if (DebuggerLog.AdventureScene)
        {
            Debug.Log(string.Format("InventorySet id {0}, frameName {1}, nr {2}", itemId, frameName, nr));
        }
        if (!IsActiveAmuletPowerBall(itemId))
        {
            int count = managerScript.AddInventory(itemId, frameName, nr);
            gameUI.inventory.SetItem(itemId, count);
        }
    }

    /// <summary>
    /// Items 1, 2 and 3 pair with variables 30011, 30012 and 30013, and a value of 2 counts as
    /// active. &amp; binds tighter than |, so the test reads as three id-and-state pairs joined by
    /// or, with every operand evaluated.
    /// </summary>
    private bool IsActiveAmuletPowerBall(int itemId)
    {
        if (itemId == 1 & AdventureManager.Instance.GetVariable(30011) == 2 | itemId == 2 & AdventureManager.Instance.GetVariable(30012) == 2 | itemId == 3 & AdventureManager.Instance.GetVariable(30013) == 2)
        {
            return true;
        }
        return false;
    }

    public void InventoryCancelUse()
    {
        gameUI.inventory.DropItem();
    }

    /// <summary>
    /// Stores the state in the variable for that power and updates the amulet. State 2 also applies
    /// the current power to the amulet and removes the matching power item if the UI holds one. Any
    /// other power type changes nothing inside the switch.
    /// </summary>
    public void SetPowerVisible(AdventureManager.PowerType powerType, int powerState)
    {
        if (DebuggerLog.AdventureScene)
        {
            Debug.Log(string.Format("SetPowerVisible \"{0}\", visible {1}", powerType, powerState));
        }
        switch (powerType)
        {
            case AdventureManager.PowerType.Flora:
                AdventureManager.Instance.SetVariable(30011, powerState);
                gameUI.amulet.SetAmuletState(AdventureManager.PowerType.Flora, powerState, false);
                if (powerState == 2)
                {
                    SetupPower(AdventureManager.PowerType.Flora, managerScript.FloraPower, false);
                }
                break;
            case AdventureManager.PowerType.Water:
                AdventureManager.Instance.SetVariable(30012, powerState);
                gameUI.amulet.SetAmuletState(AdventureManager.PowerType.Water, powerState, false);
                if (powerState == 2)
                {
                    SetupPower(AdventureManager.PowerType.Water, managerScript.WaterPower, false);
                }
                break;
            case AdventureManager.PowerType.Air:
                AdventureManager.Instance.SetVariable(30013, powerState);
                gameUI.amulet.SetAmuletState(AdventureManager.PowerType.Air, powerState, false);
                if (powerState == 2)
                {
                    SetupPower(AdventureManager.PowerType.Air, managerScript.AirPower, false);
                }
                break;
        }
        // Because & does not short-circuit, HasUIItem is called even when powerState is not 2.
        if (powerState == 2 & managerScript.HasUIItem(GetPowertAdventureItemId(powerType)))
        {
            InventoryRemove(GetPowertAdventureItemId(powerType), int.MinValue);
        }
    }

    /// <summary>
    /// An unknown power type throws a UnityException instead of returning a default.
    /// </summary>
    public int GetPower(AdventureManager.PowerType powerType)
    {
        switch (powerType)
        {
            case AdventureManager.PowerType.Flora:
                return managerScript.FloraPower;
            case AdventureManager.PowerType.Water:
                return managerScript.WaterPower;
            case AdventureManager.PowerType.Air:
                return managerScript.AirPower;
            default:
                throw new UnityException("Unsupported power " + powerType.ToString());
        }
    }

    /// <summary>
    /// After the value is stored, every achievement threshold is checked again on each call, so an
    /// achievement already reached is reported again.
    /// </summary>
    public void SetPower(AdventureManager.PowerType powerType, int power)
    {
        switch (powerType)
        {
            case AdventureManager.PowerType.Flora:
                managerScript.FloraPower = power;
                break;
            case AdventureManager.PowerType.Water:
                managerScript.WaterPower = power;
                break;
            case AdventureManager.PowerType.Air:
                managerScript.AirPower = power;
                break;
        }
        // Integer thresholds: Air*2 >= 65 holds from Air 33 (66), Flora*2 >= 66 from Flora 33,
        // Water*2 >= 64 from Water 32, and the doubled sum >= 195 from a sum of 98.
        if (managerScript.AirPower * 2 >= 65)
        {
            Instance.SetAchievement(string.Empty, 18);
        }
        if (managerScript.FloraPower * 2 >= 66)
        {
            Instance.SetAchievement(string.Empty, 16);
        }
        if (managerScript.WaterPower * 2 >= 64)
        {
            Instance.SetAchievement(string.Empty, 17);
        }
        if (2 * (managerScript.AirPower + managerScript.WaterPower + managerScript.FloraPower) >= 195)
        {
            Instance.SetAchievement(string.Empty, 19);
        }
        // FloorToInt gives 58, 59, 57 and 175, so Air 58 passes the first check and Air 57 does
        // not.
        if (managerScript.AirPower >= Mathf.FloorToInt(58.5f))
        {
            Instance.SetAchievement(string.Empty, 14);
        }
        if (managerScript.FloraPower >= Mathf.FloorToInt(59.4f))
        {
            Instance.SetAchievement(string.Empty, 12);
        }
        if (managerScript.WaterPower >= Mathf.FloorToInt(57.6f))
        {
            Instance.SetAchievement(string.Empty, 13);
        }
        if (managerScript.AirPower + managerScript.WaterPower + managerScript.FloraPower >= Mathf.FloorToInt(175.5f))
        {
            Instance.SetAchievement(string.Empty, 15);
        }
        if (managerScript.AirPower + managerScript.WaterPower + managerScript.FloraPower >= 194)
        {
            Instance.SetAchievement(string.Empty, 7);
        }
    }

    /// <summary>
    /// Inventory ids of the power items, the same ids IncPower adds and IsActiveAmuletPowerBall
    /// checks. Any other power type gives -1.
    /// </summary>
    public int GetPowertAdventureItemId(AdventureManager.PowerType powerType)
    {
        switch (powerType)
        {
            case AdventureManager.PowerType.Flora:
                return 1;
            case AdventureManager.PowerType.Water:
                return 2;
            case AdventureManager.PowerType.Air:
                return 3;
            default:
                return -1;
        }
    }

    /// <summary>
    /// Raises the power by val through SetupPower, which clamps it. When the medalion mask has no
    /// bit for this power, the same amount is also added as inventory items. The bit is 1 shifted
    /// by the enum value, e.g. value 2 gives mask 4.
    /// </summary>
    public void IncPower(AdventureManager.PowerType powerType, int val = 1)
    {
        if (DebuggerLog.AdventureScene)
        {
            Debug.Log(string.Format("IncPower \"{0}\", val {1}", powerType, val));
        }
        int power = GetPower(powerType);
        SetupPower(powerType, power + val, false);
        AdventureManager.PowerMask mask = (AdventureManager.PowerMask)(1 << (int)powerType);
        if ((managerScript.medalion & mask) == 0)
        {
            switch (powerType)
            {
                case AdventureManager.PowerType.Flora:
                    InventorySet(1, "flora", val);
                    break;
                case AdventureManager.PowerType.Water:
                    InventorySet(2, "water", val);
                    break;
                case AdventureManager.PowerType.Air:
                    InventorySet(3, "air", val);
                    break;
            }
        }
    }

    /// <summary>
    /// Clamps to 0 through MAX_POWER for the power type, e.g. 65 with a maximum of 60 becomes 60.
    /// It then updates the amulet display (instantly when now is true), adds 20 hint experience on
    /// every call, and stores the clamped value through SetPower.
    /// </summary>
    public void SetupPower(AdventureManager.PowerType powerType, int power, bool now = false)
    {
        int powerIndex = (int)powerType;
        int maxPower = AdventureManager.MAX_POWER[powerIndex];
        power = Mathf.Clamp(power, 0, maxPower);
        if (DebuggerLog.AdventureScene)
        {
            Debug.Log(string.Format("IncPower \"{0}\", power {1}, val {2}", powerType, power, (float)power / (float)maxPower));
        }
        if (gameUI != null)
        {
            gameUI.amulet.SetAmuletPower(powerType, power, maxPower, now);
            if (gameUI.hints != null)
            {
                gameUI.hints.HintExpPlus(20);
            }
        }
        SetPower(powerType, power);
    }

    /// <summary>
    /// A cutscene may start when none is playing or the current one can be broken, cutscenes are
    /// allowed, and the hero's controller agrees. Having no hero counts as agreement.
    /// </summary>
    public virtual bool CanPlayCutscene
    {
        get
        {
            if ((!cutsceneScript.IsPlaying || cutsceneScript.CanBreak) && AllowCutscene)
            {
                return CurrentHero == null || CurrentHero.NPCController.CanPlayCutscene;
            }
            return false;
        }
    }

    /// <summary>
    /// Same as CanPlayCutscene, but without asking the hero's controller.
    /// </summary>
    public virtual bool CanPlayCutsceneBezDrabin
    {
        get { return (!cutsceneScript.IsPlaying || cutsceneScript.CanBreak) && AllowCutscene; }
    }

    /// <summary>
    /// Stricter variant: any playing cutscene blocks, whether it can be broken or not.
    /// </summary>
    public virtual bool CanPlayCutsceneNoBreak
    {
        get { return !cutsceneScript.IsPlaying && AllowCutscene; }
    }

    /// <summary>
    /// Saving needs no cutscene playing, AllowSaveGame set, and the hero's controller reporting
    /// that it can save, or no hero at all.
    /// </summary>
    public virtual bool CanSaveGame
    {
        get
        {
            return !CutsceneManager.Instance.IsPlaying && AllowSaveGame && (CurrentHero == null || CurrentHero.NPCController.CanSave);
        }
    }

    /// <summary>
    /// With stopHero, the hero stops moving and the running cutscene is stopped before the new one
    /// starts. Returns whatever CutsceneManager.PlayCutscene returns.
    /// </summary>
    public RootCutscene PlayCutscene(int cutsceneId, bool stopHero = true)
    {
        if (stopHero && Instance.CurrentHero != null)
        {
            Instance.CurrentHero.NPCController.Stop(false);
        }
        if (stopHero)
        {
            cutsceneScript.StopCutscene();
        }
        return cutsceneScript.PlayCutscene(cutsceneId);
    }

    /// <summary>
    /// The manager's current location becomes the back location.
    /// </summary>
    public virtual void SetLocation(Location targetLocation)
    {
        SetLocation(targetLocation, managerScript.currentLocation);
    }

    /// <summary>
    /// Blocks input, and when the one-second fade-out ends, ChangeSceneLoading tears down the scene
    /// and loads "loading". The manager records the source, target and back locations right away.
    /// </summary>
    public virtual void SetLocation(Location targetLocation, Location backLocation)
    {
        DisableInput();
        fade.FadeFinished += ChangeSceneLoading;
        fade.FadeOut(1f);
        AdventureManager.Instance.SetLocation(location, targetLocation, backLocation);
    }

    /// <summary>
    /// Follows the same flow as SetLocation, with Location.Movie as the target, and stores the
    /// movie name on the manager.
    /// </summary>
    public virtual void SetMovieLocation(Location backLocation, string movieName)
    {
        DisableInput();
        fade.FadeFinished += ChangeSceneLoading;
        fade.FadeOut(1f);
        AdventureManager.Instance.SetLocation(location, Location.Movie, backLocation);
        AdventureManager.Instance.MovieName = movieName;
    }

    /// <summary>
    /// A negative slot means the last used slot; if that is negative too, slot 0 is used with a
    /// warning. For example, -1 with last slot 2 gives 2, and -1 with last slot -1 gives 0.
    /// </summary>
    public int GetEffectiveSlot(int slot)
    {
        int effective = slot < 0 ? ViolettPlayerPrefs.LastSaveGameSlot : slot;
        if (effective < 0)
        {
            Debug.LogWarning("Effective slot out of bounds");
            effective = 0;
        }
        return effective;
    }

    /// <summary>
    /// Takes a snapshot in the given mode and writes it to the slot. The now flag only appears in
    /// the log line, since DataSaveGame is always passed false here, so the write runs on the
    /// calling thread.
    /// </summary>
    public virtual void SaveGame(int slot = -1, AdventureManager.SaveMode saveMode = AdventureManager.SaveMode.Normal, bool now = false)
    {
        int effectiveSlot = GetEffectiveSlot(slot);
        if (DebuggerLog.SaveGameSystem)
        {
            Debug.Log(string.Format("SAVEGAME {0}, Mode {1}, Now {2}", effectiveSlot, saveMode, now));
        }
        byte[] data = managerScript.MemorySaveGame(saveMode);
        DataSaveGame(effectiveSlot, data, false);
        if (saveMode == AdventureManager.SaveMode.EnterScene)
        {
            // An EnterScene save also seeds a per-location slot at the location's value plus 10,
            // e.g. value 3 goes to slot 13, but only when that file does not exist yet.
            int locationSlot = (int)location + 10;
            if (!Platform.Current.IsFileExists(Platform.Current.GetSaveGameFilePath(locationSlot, false)))
            {
                DataSaveGame(locationSlot, data, false);
            }
        }
    }

    /// <summary>
    /// A slot that still has an unfinished job is skipped. Otherwise the job is registered under
    /// the lock and runs on the thread pool only when now is true and the platform enables threaded
    /// saving; in every other case it runs right here. Either way, UpdateSlots removes it on a
    /// later frame.
    /// </summary>
    public void DataSaveGame(int slot, byte[] data, bool now = false)
    {
        if (saveGameSlots.ContainsKey(slot))
        {
            Debug.LogWarning("Slot being used for saving...adding to queue");
            return;
        }
        ThreadedSaveGame saveGame = new ThreadedSaveGame(slot, Platform.Current.GetSaveGameFilePath(slot, false), Platform.Current.GetSaveGameFilePath(slot, true), data);
        lock (saveGameSlots)
        {
            saveGameSlots.Add(slot, saveGame);
        }
        if (now && Platform.Current.EnableTheadedSave)
        {
            ThreadPool.QueueUserWorkItem(SaveGameThreadProc, saveGame);
        }
        else
        {
            SaveGameThreadProc(saveGame);
        }
    }

    /// <summary>
    /// Entry point for both the thread pool and the direct call.
    /// </summary>
    private static void SaveGameThreadProc(object stateInfo)
    {
        ThreadedSaveGame saveGame = (ThreadedSaveGame)stateInfo;
        saveGame.Save();
    }

    /// <summary>
    /// The load is deferred until the one-second fade-out ends in OnBeginGameLoad, with input
    /// blocked in the meantime.
    /// </summary>
    public virtual void LoadGame(int slot)
    {
        _saveSlot = slot;
        DisableInput();
        fade.FadeFinished += OnBeginGameLoad;
        fade.FadeOut(1f);
    }

    /// <summary>
    /// Developer overlay showing whether saving is possible, the last slot, the cutscene cursor
    /// block and the hero agent's path status.
    /// </summary>
    private void OnGUI()
    {
        if (AdventureManager.IsDeveloper)
        {
            GUILayout.Label("Can save: " + CanSaveGame
                + ", slot: " + ViolettPlayerPrefs.LastSaveGameSlot
                + ", block: " + (cutsceneScript != null ? cutsceneScript.cutscenesBlockCursor.ToString() : "NULL")
                + ", agent: " + (Instance.CurrentHero == null ? "NULL" : Instance.CurrentHero.NPCController.Agent.pathStatus.ToString()));
        }
    }

    /// <summary>
    /// Unsubscribes itself first so it runs once per LoadGame. It then asks the manager to load the
    /// slot, tears down the location and loads the "loading" scene.
    /// </summary>
    private void OnBeginGameLoad(FadeType fadeType)
    {
        fade.FadeFinished -= OnBeginGameLoad;
        managerScript.LoadGame(_saveSlot, -1);
        SceneLeaveLocation();
        Application.LoadLevel("loading");
    }

    /// <summary>
    /// talkId is an index into talks, as returned by FindTalk.
    /// </summary>
    public AdventureTalk PlayTalk(int talkId, string speech = null)
    {
        talks[talkId].StartTalk(speech);
        return talks[talkId];
    }

    /// <summary>
    /// Stops every talk that is playing, not just one.
    /// </summary>
    public void StopCurrentTalk()
    {
        for (int i = 0; i < talks.Length; i++)
        {
            if (talks[i].IsPlaying)
            {
                talks[i].StopTalk();
            }
        }
    }

    public void SetAreaActive(int areaId, bool state)
    {
    }

    /// <summary>
    /// Pausing stops time and routes input through the pause cameras. ResumeGame restores a time
    /// scale of 1, which also ends a developer speed change.
    /// </summary>
    public void PauseGame()
    {
        Time.timeScale = 0f;
        TraceCollider.Instance.cameras = pauseCameraData;
        soundSystem.PauseSFX();
    }

    public void ResumeGame()
    {
        Time.timeScale = 1f;
        TraceCollider.Instance.cameras = playingCameraData;
        soundSystem.Resume();
    }

    /// <summary>
    /// Input is controlled entirely through the camera data TraceCollider uses: the playing
    /// cameras, the pause cameras, or the null set that blocks everything.
    /// </summary>
    public virtual void EnableInput()
    {
        TraceCollider.Instance.cameras = playingCameraData;
    }

    public virtual void DisableInput()
    {
        TraceCollider.Instance.cameras = TraceCollider.NullCameraData;
    }

    public void PauseInput()
    {
        TraceCollider.Instance.cameras = pauseCameraData;
    }

    /// <summary>
    /// Input stays blocked until OnFadeFinished sees a finished fade-in. After a fade-out, it stays
    /// blocked.
    /// </summary>
    public void Fade(FadeType fadeType, float speed)
    {
        fade.StartFade(fadeType, speed);
        fade.FadeFinished += OnFadeFinished;
        DisableInput();
    }

    /// <summary>
    /// Only records the skin name; PreloadItem uses it later.
    /// </summary>
    public void SetSkin(AdventureItemData item, string skinName)
    {
        item.skinName = skinName;
    }

    /// <summary>
    /// Items without a skin name are skipped. Otherwise the localized prefab named by the skin is
    /// instantiated, and if it carries a BaseAdventureItem, that item is registered, initialized
    /// and given any cutscenes set aside for item.id.
    /// </summary>
    public void PreloadItem(AdventureItemData item)
    {
        if (string.IsNullOrEmpty(item.skinName))
        {
            return;
        }
        if (DebuggerLog.AdventureScene)
        {
            Debug.Log(string.Format("Preloading \"{0}\"", item.skinName));
        }
        GameObject go = Localization.current.LoadLocalizedItem(item.skinName) as GameObject;
        if (go != null)
        {
            go = Object.Instantiate(go) as GameObject;
            go.name = item.skinName;
            BaseAdventureItem adventureItem = go.GetComponent<BaseAdventureItem>();
            if (adventureItem != null)
            {
                // A duplicate id logs an error and stops before registration.
                if (dictItems.ContainsKey(adventureItem.ItemId))
                {
                    Debug.LogError(string.Format("Preload: Duplicate adventure id {0} found, name \"{1}\"", adventureItem.ItemId, adventureItem.Id), adventureItem);
                    return;
                }
                adventureItems.Add(adventureItem);
                adventureItem.OnInitialize();
                dictItems.Add(adventureItem.ItemId, adventureItem);
                List<RootCutscene> cutscenes = cutsceneScript.ConsumeOprhanedCutscenes(item.id);
                if (cutscenes != null)
                {
                    foreach (RootCutscene cutscene in cutscenes)
                    {
                        cutscene.Initialize();
                        adventureItem.AddCutscene(cutscene);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Unsubscribes at the end of every fade, so each Fade call gets exactly one run of this
    /// handler.
    /// </summary>
    private void OnFadeFinished(FadeType fadeType)
    {
        fade.FadeFinished -= OnFadeFinished;
        if (fadeType == FadeType.FadeIn)
        {
            EnableInput();
        }
    }

    /// <summary>
    /// Unsubscribes itself so a later fade does not trigger another scene change.
    /// </summary>
    private void ChangeSceneLoading(FadeType fadeType)
    {
        if (DebuggerLog.AdventureScene)
        {
            Debug.Log("ChangeScene ");
        }
        fade.FadeFinished -= ChangeSceneLoading;
        SceneLeaveLocation();
        Application.LoadLevel("loading");
    }

    /// <summary>
    /// Notifies the manager and every item, drops the cutscene and sound references, and clears the
    /// static state of CutsceneManager, SoundSystem and this class so the next scene starts fresh.
    /// </summary>
    private void SceneLeaveLocation()
    {
        managerScript.LeaveLocation();
        for (int i = 0; i < adventureItems.Count; i++)
        {
            adventureItems[i].LeaveLocation();
        }
        cutsceneScript = null;
        soundSystem = null;
        CutsceneManager.LeaveLocation();
        SoundSystem.LeaveLocation();
        instance = null;
    }

    /// <summary>
    /// Writes the base data, then the number of items after index 0, then each of those items'
    /// ItemId followed by its own data; the item at index 0 is not written. Read expects the same
    /// layout.
    /// </summary>
    public override void Write(GameBinaryWriter writer)
    {
        base.Write(writer);
        ((System.IO.BinaryWriter)writer).Write(adventureItems.Count - 1);
        for (int i = 1; i < adventureItems.Count; i++)
        {
            ((System.IO.BinaryWriter)writer).Write(adventureItems[i].ItemId);
            adventureItems[i].Write(writer);
        }
    }

    /// <summary>
    /// Reads the count and looks up each item by id, so every stored id must exist in dictItems; an
    /// unknown id throws and stops the load.
    /// </summary>
    public override void Read(GameBinaryReader reader)
    {
        base.Read(reader);
        int count = reader.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            int itemId = reader.ReadInt32();
            BaseAdventureItem item = GetAdventureItem(itemId);
            if (item == null)
            {
                throw new UnityException(string.Format("Unknown scene item id {0}", itemId));
            }
            item.Read(reader);
        }
    }

    /// <summary>
    /// mogeBezDrabin picks the check: when false, CanPlayCutscene must hold, and when true,
    /// CanPlayCutsceneBezDrabin. &amp;&amp; binds tighter than ||. The hero picks a cutscene for
    /// the mode, and a negative id means none.
    /// </summary>
    public void OnDoorCollider(Collider other, AdventureCutsceneMode mode, bool mogeBezDrabin)
    {
        if (CurrentHero != null)
        {
            if (CanPlayCutscene && !mogeBezDrabin || CanPlayCutsceneBezDrabin && mogeBezDrabin)
            {
                int cutsceneId = CurrentHero.PlayCutscenesChecked(mode, false);
                if (cutsceneId >= 0)
                {
                    cutsceneScript.PlayCutscene(cutsceneId);
                }
            }
        }
    }

    /// <summary>
    /// Returns the current hero whatever tag is passed.
    /// </summary>
    public BaseAdventureItem GetItemByTag(string tag)
    {
        return CurrentHero;
    }

    /// <summary>
    /// Needs a hero with a ViolettLookScript; otherwise a warning is logged and nothing changes.
    /// The look is stored in variable 30021, which Start reads back.
    /// </summary>
    public void SetViolettLook(ViolettNPCConfigurableLook look)
    {
        if (DebuggerLog.AdventureScene)
        {
            Debug.Log("--------------------------------- Setting violett look: " + look);
        }
        if (CurrentHero == null)
        {
            Debug.LogWarning("SetViolettLook needs violett as hero");
            return;
        }
        ViolettLookScript lookScript = CurrentHero.GetComponent<ViolettLookScript>();
        if (lookScript == null)
        {
            Debug.LogWarning("Hero does not have look ViolettLookScript");
            return;
        }
        lookScript.CurrentLook = look;
        managerScript.SetVariable(30021, (int)look);
    }

    /// <summary>
    /// Linear scan that returns the first item owning the collider, or null.
    /// </summary>
    private BaseAdventureItem GetItemContainingBroadcastCollider(BroadcastCollider bcoll)
    {
        for (int i = 0; i < adventureItems.Count; i++)
        {
            if (adventureItems[i].HasBroadcastCollider(bcoll))
            {
                return adventureItems[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Raises ItemUsed first, and a null target plays the NoNo reaction. The used item is found on
    /// the collider itself or on the item that owns it. useWithId is stored in the manager before
    /// OnUse so the item can pick a cutscene for it. Returns true only when that cutscene is
    /// playing or has played a meaningful part.
    /// </summary>
    public bool UseItem(BroadcastCollider item, int useWithId)
    {
        OnItemUsed(item);
        if (item == null)
        {
            PlayViolettNoNoCutscene();
            return false;
        }
        if (DebuggerLog.AdventureScene)
        {
            Debug.Log(string.Format("Use Item \"{0}\"", item.name));
        }
        BaseAdventureItem adventureItem = item.GetComponent<BaseAdventureItem>();
        if (adventureItem == null)
        {
            adventureItem = GetItemContainingBroadcastCollider(item);
            if (adventureItem == null)
            {
                return false;
            }
        }
        if (DebuggerLog.AdventureScene)
        {
            Debug.Log("Set inv item to: " + useWithId);
        }
        managerScript.InventoryItem = useWithId;
        int cutsceneId = adventureItem.OnUse(false);
        if (cutsceneId >= 0)
        {
            RootCutscene cutscene = PlayCutscene(cutsceneId, true);
            // A cutscene that stopped at once without any meaningful part counts as no reaction,
            // and control falls through to the fallbacks.
            if (cutscene != null && !cutscene.IsPlaying && !cutscene.AnyMinigfullCutscenePlayed)
            {
                if (DebuggerLog.AdventureScene)
                {
                    Debug.LogWarning(string.Format("Cutscene {0} played, but stopped immidiatelly and no minigful cutscenes has been played", cutsceneId), this);
                }
            }
            else
            {
                return true;
            }
        }
        // An item that allows the Hmm reaction never falls back to NoNo, even when the Hmm flag is
        // off.
        if (adventureItem.allowViolettUseWithHmmCutscene)
        {
            if (allowViolettHmmCutscene)
            {
                PlayViolettHmmCutscene();
            }
        }
        else if (adventureItem.allowViolettNoNoCutscene && allowViolettNoNoCutscene)
        {
            PlayViolettNoNoCutscene();
        }
        return false;
    }

    /// <summary>
    /// Copies the displacement into the adventure camera.
    /// </summary>
    public void SetCameraDisplacement(ref Vector3 displacement)
    {
        adventureCamera.cameraDisplacement = displacement;
    }

    /// <summary>
    /// When recursive, each child's own active flag is set as well, not just the parent's.
    /// </summary>
    public void SetObjectActive(GameObject go, bool state, bool recursively = false)
    {
        go.SetActive(state);
        if (recursively)
        {
            foreach (Transform child in go.transform)
            {
                SetObjectActive(child.gameObject, state, recursively);
            }
        }
    }

    /// <summary>
    /// Sets the render queue on every material of the renderer, and on child objects too when
    /// recursive.
    /// </summary>
    public void SetObjectRenderQueue(GameObject go, int renderQueue, bool recursively)
    {
        Renderer rend = go.renderer;
        if (rend != null)
        {
            for (int i = 0; i < rend.materials.Length; i++)
            {
                rend.materials[i].renderQueue = renderQueue;
                if (DebuggerLog.AdventureScene)
                {
                    Debug.Log("ZNALAZLEM MATERIAL: " + rend.materials[i].name + " === " + rend.materials[i].renderQueue);
                }
            }
        }
        if (recursively)
        {
            foreach (Transform child in go.transform)
            {
                SetObjectRenderQueue(child.gameObject, renderQueue, recursively);
            }
        }
    }

    /// <summary>
    /// Toggles the renderer only; the object stays active and keeps its collider.
    /// </summary>
    public void SetObjectVisible(GameObject go, bool state, bool recursively)
    {
        Renderer rend = go.renderer;
        if (rend != null)
        {
            rend.enabled = state;
        }
        if (recursively)
        {
            foreach (Transform child in go.transform)
            {
                SetObjectVisible(child.gameObject, state, recursively);
            }
        }
    }

    /// <summary>
    /// Objects without a collider are skipped, but their children are still visited when recursive.
    /// </summary>
    public void SetObjectCollider(GameObject go, bool state, bool recursively = false)
    {
        if (DebuggerLog.AdventureScene)
        {
            Debug.Log(string.Format("SetObjectCollider {0}, {1}, {2}", go.name, state, recursively), go);
        }
        Collider col = go.collider;
        if (col != null)
        {
            col.enabled = state;
        }
        if (recursively)
        {
            foreach (Transform child in go.transform)
            {
                SetObjectCollider(child.gameObject, state, recursively);
            }
        }
    }

    /// <summary>
    /// Passes the hint text to the UI hint manager.
    /// </summary>
    public void RequestVisualHint(string hint)
    {
        gameUI.hintManager.SetInputHint(hint);
    }

    /// <summary>
    /// Asks every item whose help hint is on screen to show it.
    /// </summary>
    public void RequestAllVisibleHelpHints()
    {
        for (int i = 0; i < adventureItems.Count; i++)
        {
            if (adventureItems[i].IsHintOnScreen(AdventureItemHintType.Help))
            {
                adventureItems[i].RequestHint(AdventureItemHintType.Help);
            }
        }
    }

    /// <summary>
    /// Picks one on-screen item at random; the integer Random.Range excludes its upper bound, so
    /// every index can be chosen. Returns the item's answer, which Update uses to decide whether to
    /// keep retrying.
    /// </summary>
    public bool RequestHelpHint()
    {
        List<BaseAdventureItem> visibleItems = new List<BaseAdventureItem>();
        for (int i = 0; i < adventureItems.Count; i++)
        {
            if (adventureItems[i].IsHintOnScreen(AdventureItemHintType.Help))
            {
                visibleItems.Add(adventureItems[i]);
            }
        }
        if (visibleItems.Count > 0)
        {
            return visibleItems[Random.Range(0, visibleItems.Count)].RequestHint(AdventureItemHintType.Help);
        }
        return false;
    }

    /// <summary>
    /// Use-hint counterpart of RequestAllVisibleHelpHints.
    /// </summary>
    public void ShowAllUseHints()
    {
        for (int i = 0; i < adventureItems.Count; i++)
        {
            if (adventureItems[i].IsHintOnScreen(AdventureItemHintType.Use))
            {
                adventureItems[i].RequestHint(AdventureItemHintType.Use);
            }
        }
    }

    /// <summary>
    /// Skips when the reaction is not allowed, when cutscenes cannot play, or when the same
    /// cutscene is already playing or queued. Otherwise the current cutscene is stopped, the held
    /// item dropped and the reaction queued. PlayViolettNoNoCutscene works the same way.
    /// </summary>
    public virtual void PlayViolettHmmCutscene()
    {
        if (AllowViolettHmmCutscene && CanPlayCutscene && !cutsceneScript.IsPlayingCut(violettHmmCutsceneId) && !cutsceneScript.IsInQueue(violettHmmCutsceneId))
        {
            cutsceneScript.StopCutscene();
            Instance.InventoryCancelUse();
            CutsceneManager.Instance.QueueCutscene(violettHmmCutsceneId);
        }
    }

    public virtual void PlayViolettNoNoCutscene()
    {
        if (AllowViolettNoNoCutscene && CanPlayCutscene && !cutsceneScript.IsPlayingCut(violettNoNoCutsceneId) && !cutsceneScript.IsInQueue(violettNoNoCutsceneId))
        {
            cutsceneScript.StopCutscene();
            Instance.InventoryCancelUse();
            CutsceneManager.Instance.QueueCutscene(violettNoNoCutsceneId);
        }
    }

    /// <summary>
    /// A queued reaction counts as playing.
    /// </summary>
    public bool IsPlayingHmmCutscene
    {
        get { return cutsceneScript.IsPlayingCut(violettHmmCutsceneId) || cutsceneScript.IsInQueue(violettHmmCutsceneId); }
    }

    public bool IsPlayingNoNoCutscene
    {
        get { return cutsceneScript.IsPlayingCut(violettNoNoCutsceneId) || cutsceneScript.IsInQueue(violettNoNoCutsceneId); }
    }

    public bool IsPlayingHmmOrNoNoCutscene
    {
        get { return IsPlayingHmmCutscene || IsPlayingNoNoCutscene; }
    }

    /// <summary>
    /// Removes both reactions from the queue and stops them if they are running.
    /// </summary>
    public void StopHmmNonoCutscene()
    {
        cutsceneScript.RemoveQueuedCutscene(violettNoNoCutsceneId);
        cutsceneScript.RemoveQueuedCutscene(violettHmmCutsceneId);
        cutsceneScript.StopCutscene(violettNoNoCutsceneId);
        cutsceneScript.StopCutscene(violettHmmCutsceneId);
    }

    /// <summary>
    /// One walkable layout. Clicks on walk colliders go to OnNavMeshClicked and clicks on under
    /// colliders go to OnUnderClicked; property meshes only have their colliders toggled.
    /// </summary>
    [System.Serializable]
    public class WalkSurface
    {
        public string name;
        public BroadcastCollider[] WalkColliders;
        public BroadcastCollider[] UnderColliders;
        public NavigationMesh[] propertyMeshes;
    }

    /// <summary>
    /// One pending disk write for a slot. It is created on the main thread, saved on the thread
    /// pool or inline, and polled through State by UpdateSlots.
    /// </summary>
    internal class ThreadedSaveGame
    {
        internal int slot;
        internal string path;
        internal string tempPath;
        internal byte[] saveGameData;
        private ThreadedSaveGameState state;
        private string errorMessage;
        internal int counter;

        internal ThreadedSaveGame(int slot, string path, string tempPath, byte[] saveGameStream)
        {
            counter = 1;
            this.slot = slot;
            this.path = path;
            this.tempPath = tempPath;
            saveGameData = saveGameStream;
            State = ThreadedSaveGameState.Initialized;
        }

        /// <summary>
        /// The accessors are synchronized on the instance because the worker thread writes the
        /// state while UpdateSlots reads it on the main thread.
        /// </summary>
        internal string ErrorMessage
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return errorMessage; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { errorMessage = value; }
        }

        internal ThreadedSaveGameState State
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return state; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { state = value; }
        }

        /// <summary>
        /// Never throws: any exception becomes SaveError, with the exception text kept as the
        /// message.
        /// </summary>
        internal void Save()
        {
            try
            {
                State = ThreadedSaveGameState.Saving;
                SaveNow();
                State = ThreadedSaveGameState.SaveOK;
                errorMessage = string.Empty;
            }
            catch (System.Exception ex)
            {
                State = ThreadedSaveGameState.SaveError;
                errorMessage = ex.ToString();
            }
        }

        /// <summary>
        /// When the platform writes a temp file first, the data goes to the temp path, the old file
        /// is deleted and the temp file is moved into place. Otherwise the final file is written
        /// directly.
        /// </summary>
        internal void SaveNow()
        {
            string finalPath = Platform.Current.GetSaveGameFilePath(slot, false);
            string writePath = Platform.Current.GetSaveGameFilePath(slot, Platform.Current.ShouldWriteTempFirst);
            Platform.Current.WriteFile(writePath, saveGameData);
            if (Platform.Current.ShouldWriteTempFirst)
            {
                if (Platform.Current.IsFileExists(finalPath))
                {
                    Platform.Current.DeleteFile(finalPath);
                }
                Platform.Current.MoveFile(writePath, finalPath);
            }
        }

        /// <summary>
        /// Lifecycle of a job. UpdateSlots acts only on the two final states.
        /// </summary>
        internal enum ThreadedSaveGameState
        {
            Initialized,
            Saving,
            SaveOK,
            SaveError,
        }
    }

    /// <summary>
    /// Signatures for the ItemClicked and ItemUsed events.
    /// </summary>
    public delegate void ItemClikedEventHandler(BaseAdventureItem item);
    public delegate void ItemUsedEventHandler(BroadcastCollider item);

    public enum SceneState
    {
        Unknown,
        FadeIn,
        Playing,
        Paused,
        FadeOut,
    }

    public enum SceneType
    {
        Orthogonal,
        FullPerspective,
        CheatPerspective,
    }
}
