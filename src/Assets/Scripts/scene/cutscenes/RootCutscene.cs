/*
 * Forms the top node of a cutscene tree. The constructor reads the name, item id, mode,
 * start-break flag and area name. Initialize creates the tracking collections and makes this node
 * Root with no Parent before the base group initializes, so Initialize must run before Start.
 * Start resets the per-run records of finished cutscenes, custom events and idle NPCs, as well as
 * fast-forward. Child cutscenes record progress with AddFinishedCutscene and AddCustomEvent and
 * query it with the Has methods. FinalizeCutscene restarts idle on the collected NPCs and asks the
 * manager to check the cursor lock.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
public class RootCutscene : GroupCutscene
{
    public int itemId;
    public AdventureCutsceneMode mode;
    public string areaName;
    public string cutsceneName;
    
    private List<AdventureNPC> idleNPCs;
    private HashSet<Cutscene> finishedCutscenes;
    private Dictionary<Cutscene, HashSet<int>> finishedCustomEvents;
    
    protected bool canBreakOnStart;

    public bool CanFastForward;
    
    /// <summary>
    /// Reads the cutscene data from the <see cref="GameBinaryReader"/> stream. 
    /// </summary>
    /// <param name="reader">The <see cref="GameBinaryReader"/> storing the cutscene data.</param>
    public RootCutscene(GameBinaryReader reader): base(reader)
    {
        this.cutsceneName = reader.ReadString();
        this.itemId = reader.ReadInt32();
        this.mode = (AdventureCutsceneMode)reader.ReadInt16();
        this.canBreakOnStart = reader.ReadBoolean();
        this.areaName = reader.ReadString();
    }
    
    public override void Initialize()
    {
        this.idleNPCs = new List<AdventureNPC>();
        this.finishedCutscenes = new HashSet<Cutscene>();
        this.finishedCustomEvents = new Dictionary<Cutscene, HashSet<int>>();

        Root = this;
        Parent = null;
        base.Initialize();
    }
    
    public override void Start()
    {
        // Breakability comes from the stored flag on each run, while fast-forward always starts
        // off until a child enables it.
        this.IsBreakable = this.canBreakOnStart;
        this.CanFastForward = false;
        this.finishedCutscenes.Clear();
        this.finishedCustomEvents.Clear();
        this.idleNPCs.Clear();
        base.Start();
    }

    /// <summary>
    /// A fully finished cutscene counts as having passed every custom event. Otherwise only ids
    /// added for that cutscene count. After AddCustomEvent(c, 3), (c, 3) is true and (c, 4) stays
    /// false until c finishes.
    /// </summary>
    public virtual bool HasCustomFinished(Cutscene cut, int custom)
    {
        if (this.HasCutsceneFinished(cut))
        {
            return true;
        }
        
        HashSet<int> set;
        if (this.finishedCustomEvents.TryGetValue(cut, out set))
        {
            return set.Contains(custom);
        }
        return false;
    }

    public virtual bool HasCutsceneFinished(Cutscene cut)
    {
        return this.finishedCutscenes.Contains(cut);
    }
    
    public void AddCustomEvent(Cutscene cut, int customId)
    {
        if(DebuggerLog.Cutscenes) Debug.Log(string.Format("Adding custom cutId {0}, custom {1}", cut.Id, customId));
        HashSet<int> set;
        // The set for a cutscene is created on its first event. Repeated ids are absorbed by the
        // set.
        if (!this.finishedCustomEvents.TryGetValue(cut, out set))
        {
            set = new HashSet<int>();
            this.finishedCustomEvents.Add(cut, set);
        }
        set.Add(customId);
    }
    
    public void AddFinishedCutscene(Cutscene cut)
    {
        this.finishedCutscenes.Add(cut);
    }

    public void Abort()
    {
    }
    public override void FinalizeCutscene()
    {
        base.FinalizeCutscene();
        for (int i = 0; i < this.idleNPCs.Count; i++)
        {
            this.idleNPCs[i].StartIdle(null);
        }
        this.idleNPCs.Clear();
        CutsceneManager.Instance.CursorLockCheck();
    }
    
    /// <summary>
    /// The list keeps each NPC only once, so FinalizeCutscene calls StartIdle once per NPC.
    /// </summary>
    public void AddIdleNPC(AdventureNPC adventureNPC)
    {
        if (!this.idleNPCs.Contains(adventureNPC))
        {
            this.idleNPCs.Add(adventureNPC);
            return;
        }
    }
}
