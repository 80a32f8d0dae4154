/*
 * Loads a tree of cutscene commands from a binary resource, registers each root by id and by name,
 * attaches it to its adventure item or to the scene, and runs the playing roots once per frame.
 * Loading takes two passes over one reader: LoadPreloadCutsceneFile opens the resource and reads
 * the first block, and ContinueLoadCutsceneFile reads the second block from where the first
 * stopped, then closes the reader. Roots whose item is missing at load time are held by item id
 * until ConsumeOprhanedCutscenes hands them out. Update finishes and removes roots that are done,
 * and starts queued ids only when nothing is playing. The cursor is locked or unlocked to follow
 * whether the scene allows cutscenes.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class CutsceneManager : MonoBehaviour
{
    /// <summary>
    /// Cached singleton. Instance sets it on first use and LeaveLocation clears it.
    /// </summary>
    private static CutsceneManager instance;

    public static CutsceneManager Instance
    {

        get
        {

            // The lookup happens lazily, and OnInitialize runs only when a manager is newly found,
            // so the collections exist only after the first access through Instance.
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(CutsceneManager)) as CutsceneManager;
                // Object not found
                if (instance == null)
                {
                    throw new UnityException("[CutsceneManager] CutsceneManager instance is missing");
                }
                // Each newly found manager gets fresh, empty collections here.
                instance.OnInitialize();
            }
            return instance;
        }
    }

    /// <summary>
    /// Only the cached reference is dropped. The next Instance access searches again and
    /// re-initializes whichever manager it finds.
    /// </summary>
    public static void LeaveLocation()
    {
        instance = null;
    }

    /// <summary>
    /// Filled together with cutscenesByName in LoadCutsceneFile. Dictionary.Add throws on a
    /// repeated id or name, which aborts loading at that cutscene.
    /// </summary>
    protected Dictionary<int, RootCutscene> cutscenes;
    protected Dictionary<string, RootCutscene> cutscenesByName;

    protected List<RootCutscene> playingAmbientCutscenes;
    protected List<RootCutscene> playingCutscenes;
    /// <summary>
    /// Ids waiting to start. QueueCutscene keeps them unique, and Update drains them only while no
    /// root is in playingCutscenes.
    /// </summary>
    protected Queue<int> queuedCutscenes;
    /// <summary>
    /// Read by CursorLockCheck on every frame.
    /// </summary>
    public bool cutscenesBlockCursor = true;

    /// <summary>
    /// Kept open between the two loading calls, because ContinueLoadCutsceneFile depends on the
    /// stream position left by the first pass.
    /// </summary>
    protected GameBinaryReader reader;

    /// <summary>
    /// Roots whose itemId had no item when they were read, grouped by that id. It is non-null only
    /// between LoadPreloadCutsceneFile and ContinueLoadCutsceneFile, so ConsumeOprhanedCutscenes
    /// must be called in that window.
    /// </summary>
    protected Dictionary<int, List<RootCutscene>> orpanedCutscenes;
    /// <summary>
    /// True only while the current cursor lock was placed by this manager, so it never releases a
    /// lock that some other code set.
    /// </summary>
    private bool lockCursorFromCutsceneManager = false;

    private void OnInitialize()
    {
        // Starts the time-since-last-cutscene clock at initialization, not at zero.
        lastCutsceneTime = Time.time;
        cutscenes = new Dictionary<int, RootCutscene>();
        cutscenesByName = new Dictionary<string, RootCutscene>();
        playingCutscenes = new List<RootCutscene>();
        playingAmbientCutscenes = new List<RootCutscene>();
        queuedCutscenes = new Queue<int>();
    }

    /// <summary>
    /// The orphan map is rebuilt on every call, so any orphans left from an earlier load are
    /// dropped.
    /// </summary>
    public void LoadPreloadCutsceneFile(string cutsceneFileName)
    {
        orpanedCutscenes = new Dictionary<int, List<RootCutscene>>();

        // Path is relative to a Resources folder; for example, "intro" loads "Adventure/intro".
        string filename = string.Format("Adventure/{0}", cutsceneFileName);

        TextAsset ascene = Resources.Load(filename, typeof(TextAsset)) as TextAsset;
        if (ascene == null)
        {
            throw new UnityException(string.Format("Cutscene file \"{0}\" not found", filename));
        }

        // The whole file is read into memory, and the reader walks those bytes in order.
        reader = new GameBinaryReader(new MemoryStream(ascene.bytes));


        if (DebuggerLog.CutsceneManager)
        {
            Debug.Log("Loading preload cutscenes...");
        }

        // Reads only the first count-prefixed block and leaves the reader open for
        // ContinueLoadCutsceneFile.
        LoadCutsceneFile(reader);
    }

    /// <summary>
    /// Must follow LoadPreloadCutsceneFile, because reader is null before it and after this call.
    /// </summary>
    public void ContinueLoadCutsceneFile()
    {
        if (DebuggerLog.CutsceneManager)
        {
            Debug.Log("Loading other cutscenes...");
        }

        LoadCutsceneFile(reader);

        // After this, loading is over and any orphans that were never consumed are discarded with
        // the map.
        reader.Close();
        reader = null;
        orpanedCutscenes = null;
    }

    /// <summary>
    /// A block is an int32 count followed by that many type-tagged root records. Each root is
    /// registered by id and name, then attached either to its item (itemId &gt;= 0) or to the
    /// scene, and only then initialized.
    /// </summary>
    private void LoadCutsceneFile(GameBinaryReader reader)
    {
        int count = reader.ReadInt32();
        if (DebuggerLog.CutsceneManager)
        {
            Debug.Log(string.Format("Cutscene count: {0}", count));
        }

        // An empty block returns at once and consumes nothing past the count.
        if (count == 0)
        {
            return;
        }

        for (int j = 0; j < count; j++)
        {
            // LoadCutscene reads the type tag and the whole nested subtree, so the reader ends up
            // at the next root.
            RootCutscene cut = LoadCutscene(reader) as RootCutscene;

            cutscenes.Add(cut.Id, cut);
            cutscenesByName.Add(cut.cutsceneName, cut);

            if (cut.itemId >= 0)
            {
                BaseAdventureItem advItem = AdventureScene.Instance.GetAdventureItem(cut.itemId);
                // The item does not exist yet, so the root is parked under its item id for a later
                // ConsumeOprhanedCutscenes call.
                if (advItem == null)
                {
                    List<RootCutscene> orpanedList = null;
                    if (!orpanedCutscenes.TryGetValue(cut.itemId, out orpanedList))
                    {
                        orpanedList = new List<RootCutscene>();
                        orpanedCutscenes.Add(cut.itemId, orpanedList);
                    }
                    orpanedList.Add(cut);
                    // Parked roots skip both attaching and Initialize here; whoever consumes them
                    // is left to do that.
                    continue;
                }

                advItem.AddCutscene(cut);
            }
            else
            {
                AdventureScene.Instance.AddCutscene(cut);
            }

            // Runs after the root is attached to its item or to the scene.
            cut.Initialize();
        }
    }

    /// <summary>
    /// Hands over the parked list for one item and removes it, so a second call for the same id
    /// returns null. It also returns null when nothing was parked for that id.
    /// </summary>
    public List<RootCutscene> ConsumeOprhanedCutscenes(int itemId)
    {
        List<RootCutscene> result = null;

        if (orpanedCutscenes.TryGetValue(itemId, out result))
        {
            orpanedCutscenes.Remove(itemId);
        }

        return result;
    }

    /// <summary>
    /// Returns -1 for an unknown name, so callers can tell a missing cutscene from a real id.
    /// </summary>
    public int FindCutsceneIdByName(string name)
    {
        RootCutscene cut = FindCutsceneByName(name);
        return cut != null ? cut.Id : -1;
    }

    /// <summary>
    /// The warning is logged only when cutscene debug logging is on; an unknown name otherwise just
    /// yields null.
    /// </summary>
    public RootCutscene FindCutsceneByName(string name)
    {
        RootCutscene result = null;
        if (cutscenesByName.TryGetValue(name, out result))
        {
            return result;
        }

        if (DebuggerLog.CutsceneManager)
        {
            Debug.LogWarning(string.Format("Cutscene \"{0}\" not found", name));
        }
        return null;
    }

    /// <summary>
    /// Factory for every command type. It reads an int32 type tag and passes the reader to the
    /// matching constructor, which reads the rest of the record. Group constructors call back into
    /// this method, so a whole tree is read recursively.
    /// </summary>
    public Cutscene LoadCutscene(GameBinaryReader reader)
    {
        CutsceneType type = (CutsceneType)reader.ReadInt32();

        switch (type)
        {
            case CutsceneType.RootCutscene:
                return new RootCutscene(reader);

            case CutsceneType.GroupCutscene:
                return new GroupCutscene(reader);

            case CutsceneType.AnimationItem:
                return new AnimationItemCutscene(reader);

            case CutsceneType.AnimationNPC:
                return new AnimationNPCCutscene(reader);

            case CutsceneType.AnimationSceneObject:
                return new AnimationSceneObjectCutscene(reader);

            case CutsceneType.Requirements:
                return new EvaluatorRequirementsCutscene(reader);

            case CutsceneType.Evaluate:
                return new EvaluateCutscene(reader);

            case CutsceneType.Wait:
                return new WaitCutscene(reader);

            case CutsceneType.SetHero:
                return new SetHeroCutscene(reader);

            case CutsceneType.SetActiveWalkMesh:
                return new SetActiveMeshCutscene(reader);

            case CutsceneType.Walk:
                return new WalkCutscene(reader);

            case CutsceneType.SetPlacement:
                return new SetPlacementCutscene(reader);

            case CutsceneType.SetBreak:
                return new SetBreakCutscene(reader);

            case CutsceneType.SetFastForward:
                return new SetFastForwardCutscene(reader);

            case CutsceneType.SetMusic:
                return new SetMusicCutscene(reader);

            case CutsceneType.Talk:
                return new TalkCutscene(reader);

            case CutsceneType.Sound:
                return new SoundCutscene(reader);

            case CutsceneType.Save:
                return new SaveCutscene(reader);

            case CutsceneType.ItemSample:
                return new ItemSample(reader);

            case CutsceneType.SceneObjectSample:
                return new SceneObjectSample(reader);

            case CutsceneType.SetFrame:
                return new SetFrameCutscene(reader);

            case CutsceneType.SetLocation:
                return new SetLocationCutscene(reader);

            case CutsceneType.AbortCutscene:
                return new AbortCutscene(reader);

            case CutsceneType.PlayCutscene:
                return new PlayCutscene(reader);

            case CutsceneType.StopCutscene:
                return new StopCutscene(reader);

            case CutsceneType.QueueCutscene:
                return new QueueCutscene(reader);

            case CutsceneType.WaitForSeconds:
                return new WaitForSecondsCutscene(reader);

            case CutsceneType.SetAreaAcitve:
                return new SetAreaActiveCutscene(reader);

            case CutsceneType.Invoke:
                return new InvokeCutscene(reader);

            case CutsceneType.InventorySet:
                return new InventorySetCutscene(reader);

            case CutsceneType.InventoryRemove:
                return new InventoryRemoveCutscene(reader);

            case CutsceneType.Randomize:
                return new RandomizeCutscene(reader);

            case CutsceneType.PreloadCut:
                return new PreloadCutscene(reader);

            case CutsceneType.SetSkinCut:
                return new SetSkinCutscene(reader);

            case CutsceneType.DebugLog:
                return new DebugLogCutscene(reader);

            case CutsceneType.SetViolettLook:
                return new SetViolettLookCutscene(reader);

            case CutsceneType.Attach:
                return new AttachCutscene(reader);

            case CutsceneType.Detach:
                return new DetachCutscene(reader);

            case CutsceneType.WalkLayer:
                return new WalkLayerCutscene(reader);

            case CutsceneType.AvatarAnimation:
                return new AvatarAnimationCutscene(reader);

            case CutsceneType.SetCameraDisplacement:
                return new SetCameraDisplacementCutscene(reader);

            case CutsceneType.SetObjectActive:
                return new SetObjectActiveCutscene(reader);

            case CutsceneType.SetObjectVisible:
                return new SetObjectVisibleCutscene(reader);

            case CutsceneType.SetObjectCollider:
                return new SetObjectColliderCutscene(reader);

            case CutsceneType.IncrementPower:
                return new IncrementPowerCutscene(reader);

            case CutsceneType.SetItemActive:
                return new SetItemActiveCutscene(reader);

            case CutsceneType.SetItemVisible:
                return new SetItemVisibleCutscene(reader);

            case CutsceneType.SetItemCollider:
                return new SetItemColliderCutscene(reader);

            case CutsceneType.InventoryCancelUse:
                return new InventoryCancelUseCutscene(reader);

            case CutsceneType.ItemInvokeMethod:
                return new ItemInvokeMethodCutscene(reader);

            case CutsceneType.SetRenderQueue:
                return new SetRenderQueueCutscene(reader);

            case CutsceneType.StopNPC:
                return new StopNPCCutscene(reader);

            case CutsceneType.EnablePower:
                return new EnablePowerCutscene(reader);

            case CutsceneType.LookAtItem:
                return new LookAtItemCutscene(reader);

            case CutsceneType.LookAtObject:
                return new LookAtObjectCutscene(reader);

            case CutsceneType.StartNPCIdle:
                return new StartNPCIdleCutscene(reader);

            case CutsceneType.StopNPCIdle:
                return new StopNPCIdleCutscene(reader);

            case CutsceneType.CameraZoomIn:
                return new CameraZoomInCutscene(reader);

            case CutsceneType.CameraZoomOut:
                return new CameraZoomOutCutscene(reader);

            case CutsceneType.ViolettRandomTalk:
                return new ViolettRandomTalkCutscene(reader);

            case CutsceneType.CameraLookAt:
                return new CameraLookAtCutscene(reader);

            case CutsceneType.CameraFollowTarget:
                return new CameraFollowTargetCutscene(reader);

            case CutsceneType.ShowPage:
                return new ShowPageCutscene(reader);

            case CutsceneType.RotateTo:
                return new RotateToCutscene(reader);

            case CutsceneType.StopSound:
                return new StopSoundCutscene(reader);

            case CutsceneType.SetCameraOrthoSize:
                return new SetCameraOrthoSizeCutscene(reader);

            case CutsceneType.WiezaElevator:
                return new WiezaElevatorCutscene(reader);

            case CutsceneType.SetHint:
                return new SetHintCutscene(reader);

            case CutsceneType.SetHeroGlobal:
                return new SetHeroGlobalCutscene(reader);

            // An unknown tag throws and stops the load, because nothing here can skip past a
            // record of unknown layout.
            default:
                throw new UnityException(string.Format("Cutscene typeId {0} does not exists!", (int)type));
        }
    }

    /// <summary>
    /// Returns false for an unknown id or for unmet requirements. Passing play = false tests the
    /// requirements without starting anything. Update uses this method for queued ids.
    /// </summary>
    public bool PlayCutsceneChecked(int cutsceneId, bool play = true)
    {
        RootCutscene cut = null;
        if (!cutscenes.TryGetValue(cutsceneId, out cut))
        {
            if (DebuggerLog.CutsceneManager)
            {
                Debug.LogWarning(string.Format("[CutsceneManager] Cutscene id {0} cannot be found ", cutsceneId));
            }
            return false;
        }

        if (cut.CheckRequirements())
        {
            if (play)
            {
                PlayCutscene(cut);
            }
            return true;
        }

        return false;
    }

    public void PlayAmbientCutscene(int cutsceneId)
    {
    }

    public void StopAmbientCutscene(int cutsceneId)
    {

    }

    /// <summary>
    /// Unlike PlayCutsceneChecked, this skips the requirement check and starts the root
    /// unconditionally. It returns null for an unknown id.
    /// </summary>
    public RootCutscene PlayCutscene(int cutsceneId)
    {
        RootCutscene cut = null;
        if (!cutscenes.TryGetValue(cutsceneId, out cut))
        {
            if (DebuggerLog.CutsceneManager)
            {
                Debug.LogWarning(string.Format("[CutsceneManager] Cutscene id {0} cannot be found ", cutsceneId));
            }
            return null;
        }

        PlayCutscene(cut);
        return cut;
    }

    /// <summary>
    /// The root is listed before Reset and Start, so a root that ends inside Start still stays
    /// listed until the next Update removes it and calls OnFinished.
    /// </summary>
    public void PlayCutscene(RootCutscene cut)
    {
        playingCutscenes.Add(cut);
        cut.Reset();
        cut.Start();
        // Gives the root its first step in the same frame it starts, instead of waiting for the
        // next Update.
        if (cut.IsPlaying)
        {
            cut.Update();
        }
    }

    public bool IsPlayingCut(int cutsceneId)
    {
        RootCutscene cut = null;
        if (!cutscenes.TryGetValue(cutsceneId, out cut))
        {
            if (DebuggerLog.CutsceneManager)
            {
                Debug.LogWarning(string.Format("[CutsceneManager] Cutscene id {0} cannot be found ", cutsceneId));
            }
            return false;
        }

        if (cut.IsPlaying)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True if any listed root still reports playing. Roots that have ended but are not yet removed
    /// do not count.
    /// </summary>
    public bool IsPlaying
    {
        get
        {
            for (int i = 0; i < playingCutscenes.Count; i++)
            {
                if (playingCutscenes[i].IsPlaying)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// False as soon as one playing root is not breakable; an empty list gives true.
    /// </summary>
    public bool CanBreak
    {
        get
        {
            for (int i = 0; i < playingCutscenes.Count; i++)
            {
                if (playingCutscenes[i].IsPlaying && !playingCutscenes[i].IsBreakable)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public bool IsInQueue(int id)
    {
        return queuedCutscenes.Contains(id);
    }

    /// <summary>
    /// A repeated id is ignored, with a warning when debug logging is on, so each id appears at
    /// most once.
    /// </summary>
    public void QueueCutscene(int id)
    {
        if (queuedCutscenes.Contains(id))
        {
            if (DebuggerLog.CutsceneManager)
            {
                Debug.LogWarning(string.Format("[CutsceneManager::QueueCutscene] Cutscene {0} alredy in queue!", id));
            }
            return;
        }

        queuedCutscenes.Enqueue(id);
    }

    /// <summary>
    /// Rotates the queue once through its whole length, re-enqueuing every id except the one being
    /// removed, so the order is kept. For example, [3, 5, 7] with 5 removed becomes [3, 7].
    /// </summary>
    public void RemoveQueuedCutscene(int id)
    {
        if (!queuedCutscenes.Contains(id))
        {
            if (DebuggerLog.CutsceneManager)
            {
                Debug.LogWarning(string.Format("[CutsceneManager::RemoveQueuedCutscene] Cutscene {0} not in queue!", id));
            }
            return;
        }

        int count = queuedCutscenes.Count;
        for (int i = 0; i < count; i++)
        {
            int queuedId = queuedCutscenes.Dequeue();
            if (queuedId != id)
            {
                queuedCutscenes.Enqueue(queuedId);
            }
        }
    }

    /// <summary>
    /// Set at initialization, whenever the playing list goes from non-empty to empty, and by
    /// SetLastCutsceneTime.
    /// </summary>
    private float lastCutsceneTime = 0;
    public float LastCutsceneTime
    {
        get
        {
            return lastCutsceneTime;
        }

        set
        {
            lastCutsceneTime = value;
        }
    }

    public void SetLastCutsceneTime()
    {
        lastCutsceneTime = Time.time;
    }

    public void Update()
    {
        if (AdventureManager.IsDeveloper)
        {
            UpdateDebugGUI();
        }

        // Captured before any removal, so the step from some roots to none can be detected below.
        bool hasPlayedCutscenes = playingCutscenes.Count > 0;

        for (int i = 0; i < playingCutscenes.Count; i++)
        {
            // The short-circuit calls Update only on roots that still play. A root that has
            // stopped, or whose Update returns false, is finished.
            if (!playingCutscenes[i].IsPlaying || !playingCutscenes[i].Update())
            {
                if (DebuggerLog.CutsceneManager)
                {
                    Debug.Log(string.Format("[CutsceneManager::Update] Cutscene {0} finished", playingCutscenes[i].Id));
                }

                // OnFinished runs before removal, and i-- keeps the next root from being skipped
                // after the list shifts.
                playingCutscenes[i].OnFinished();
                playingCutscenes.RemoveAt(i);
                i--;
            }
        }

        // For example, if the last two roots both finish this frame, the count drops from 2 to 0
        // and the timestamp is taken now.
        if (hasPlayedCutscenes && playingCutscenes.Count == 0)
        {
            lastCutsceneTime = Time.time;
        }

        // If a queued id is unknown or its requirements fail, nothing is added and the next id is
        // tried in the same frame. The loop ends once a root is listed, because PlayCutscene lists
        // it even if it finishes at once.
        while (playingCutscenes.Count == 0 && queuedCutscenes.Count > 0)
        {
            int queuedCutsceneId = queuedCutscenes.Dequeue();
            if (!PlayCutsceneChecked(queuedCutsceneId) && DebuggerLog.CutsceneManager)
            {
                Debug.Log(string.Format("[CutsceneManager::Update] queued cutscene {0} requirements not met", queuedCutsceneId));
            }

        }

        // Developer shortcut: Left Alt + 2 dumps each playing tree to the log.
        if (AdventureManager.IsDeveloper)
        {
            if  (Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.Alpha2))
            {
                for (int i = 0; i < playingCutscenes.Count; i++)
                {
                    playingCutscenes[i].Log(string.Empty);
                }
            }
        }

        CursorLockCheck();
    }

    /// <summary>
    /// While blocking is on, locks the cursor when the scene disallows cutscenes and nobody holds a
    /// lock already, and unlocks it only if this manager placed it. With blocking off, a held lock
    /// is released only once the scene allows cutscenes again.
    /// </summary>
    public void CursorLockCheck()
    {
        if (cutscenesBlockCursor)
        {
            bool isAllowedToCut = AdventureScene.Instance.CanPlayCutscene;
            // The IsLocked check keeps this from taking over a lock that some other code placed.
            if (!isAllowedToCut && !lockCursorFromCutsceneManager && !CursorScript.Instance.IsLocked)
            {
                lockCursorFromCutsceneManager = true;
                CursorScript.Instance.LockCursor(AdventureItemHintIcon.Arrow);
            }
            else if (isAllowedToCut && lockCursorFromCutsceneManager)
            {
                lockCursorFromCutsceneManager = false;
                CursorScript.Instance.UnlockCursor();
            }
        }
        else if (lockCursorFromCutsceneManager && AdventureScene.Instance.CanPlayCutscene)
        {
            // Reached only when blocking is off; the lock taken earlier is released once cutscenes
            // are allowed.
            lockCursorFromCutsceneManager = false;
            CursorScript.Instance.UnlockCursor();
        }
    }


    /* DEBUG */
    private bool showCutceneGUI = false;
    private Vector2 guiScrollPos = Vector2.zero;
    private int GUISelectedCutscene = 0;

    /// <summary>
    /// Debug overlay, toggled by UpdateDebugGUI. It lists the ids of the playing roots, brackets
    /// the selected one, and draws the selected tree.
    /// </summary>
    private void OnGUI()
    {
        if (!showCutceneGUI)
        {
            return;
        }

        if (playingCutscenes == null || playingCutscenes.Count == 0)
            {
            GUILayout.Label("Cutscenes: 0");
            return;
        }

        // The list can shrink between frames, so the selection is clamped before it is used as an
        // index.
        GUISelectedCutscene = Mathf.Clamp(GUISelectedCutscene, 0, playingCutscenes.Count - 1);

        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("Cutscenes: ");
        sb.Append(playingCutscenes.Count);
        sb.Append(" ::: ");
        for (int i = 0; i < playingCutscenes.Count; i++)
        {
            if (i == GUISelectedCutscene)
            {
                sb.Append("[");
            }
            sb.Append(playingCutscenes[i].Id);
            if (i == GUISelectedCutscene)
            {
                sb.Append("]");
            }
            if (i < playingCutscenes.Count - 1)
            {
                sb.Append(" | ");
            }
        }

        GUILayout.BeginVertical("box");
        guiScrollPos = GUILayout.BeginScrollView(guiScrollPos);

        GUILayout.Label(sb.ToString());
        GUIDrawCutscene(playingCutscenes[GUISelectedCutscene], string.Empty);

        GUILayout.EndScrollView();
        GUILayout.EndVertical();
    }

    /// <summary>
    /// Draws one line per node; a "[*]" prefix marks nodes that are playing. It recurses into group
    /// children, so the nesting shows as indentation.
    /// </summary>
    private void GUIDrawCutscene(Cutscene cut, string indent)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append(indent);
        
        if (cut.IsPlaying)
        {
            sb.Append("[*]");
        }
        
        sb.Append(cut.GetType().Name);
        sb.Append(", id ");
        sb.Append(cut.Id);
        sb.Append(", ");
        sb.Append("blocker ");
        sb.Append(cut.IsBlocker);
        sb.Append(", ");
        sb.Append("flags ");
        sb.Append(cut.Flags.ToString());
        
        
        GUILayout.Label(sb.ToString());

        if (cut is GroupCutscene)
        {
            GroupCutscene grp = cut as GroupCutscene;
            // The first level gets "|-->", and each deeper level prepends three spaces: "|-->",
            // then "   |-->", then "      |-->".
            if (string.IsNullOrEmpty(indent))
            {
                indent = "|-->";
            }
            else
            {
                indent = "   " + indent;
            }

            for (int i = 0; i < grp.cutscenes.Length; i++)
            {
                GUIDrawCutscene(grp.cutscenes[i], indent);
            }
        }
    }


    /// <summary>
    /// Backspace toggles the overlay. While it shows playing roots, "]" and "[" move the selection
    /// with wrap-around.
    /// </summary>
    private void UpdateDebugGUI()
    {
        if (Input.GetKeyDown(KeyCode.Backspace))
        {
            showCutceneGUI = !showCutceneGUI;
        }

        if (showCutceneGUI && playingCutscenes != null && playingCutscenes.Count > 0)
        {
            if (Input.GetKeyDown(KeyCode.RightBracket))
            {
                // With 3 playing roots, pressing "]" at index 2 wraps to 0.
                GUISelectedCutscene = (GUISelectedCutscene + 1) % playingCutscenes.Count;
            }

            if (Input.GetKeyDown(KeyCode.LeftBracket))
            {
                // Pressing "[" at index 0 wraps to the last index, for example to 2 when 3 roots
                // are playing.
                if (GUISelectedCutscene > 0)
                {
                    GUISelectedCutscene--;
                }
                else
                {
                    GUISelectedCutscene = playingCutscenes.Count - 1;
                }
            }
        }
    }

    /// <summary>
    /// Stops every root that still plays, calls OnFinished and removes it. Unlike
    /// StopCutscene(int), it does not call FinalizeCutscene, and roots that have already ended stay
    /// listed for Update to remove.
    /// </summary>
    public void StopCutscene()
    {
        for (int i = 0; i < playingCutscenes.Count; i++)
        {
            if (playingCutscenes[i].IsPlaying)
            {
                playingCutscenes[i].Stop();
                playingCutscenes[i].OnFinished();
                playingCutscenes.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Stops, finalizes and finishes only the first playing root with this id, then returns. It
    /// logs a warning when no playing root matches.
    /// </summary>
    public void StopCutscene(int id)
    {
        for (int i = 0; i < playingCutscenes.Count; i++)
        {
            if (playingCutscenes[i].Id == id && playingCutscenes[i].IsPlaying)
            {
                playingCutscenes[i].Stop();
                playingCutscenes[i].FinalizeCutscene();
                playingCutscenes[i].OnFinished();
                playingCutscenes.RemoveAt(i);
                i--;
                return;
            }
        }

        if (DebuggerLog.CutsceneManager)
        {
            Debug.LogWarning(string.Format("Cutscene id {0} currently not playing", id));
        }

    }


}
