/*
 * Base of all cutscenes. It holds the id and flags read from the binary header and turns the flags
 * into the blocker, breakable, else, group and root properties. Subclasses override the virtual
 * Initialize, Reset, Start, Update, Stop and FinalizeCutscene steps. Update returns false once
 * IsPlaying is cleared, and OnFinished and OnCustom report to the Root cutscene before raising the
 * Finished and Custom events.
 */
using UnityEngine;

public class Cutscene
{
    public const int IgnoreCutsceneId = -1;
    public const int IgonreCustomEvent = -1;

    public int Id;
    public CutsceneFlags Flags;

    public RootCutscene Root;
    public GroupCutscene Parent;

    public event CutsceneFinishedEventHandler Finished;
    public event CutsceneCustomFinishedEventHandler Custom;

    private bool isPlaying;
    public bool IsPlaying
    {
        get { return isPlaying; }
        set { isPlaying = value; }
    }

    private bool isBlocker;
    public bool IsBlocker
    {
        get { return isBlocker; }
        set { isBlocker = value; }
    }

    private bool isBreakable;
    public bool IsBreakable
    {
        get { return isBreakable; }
        set { isBreakable = value; }
    }

    public bool IsElseCutscene
    {
        get { return (Flags & CutsceneFlags.ElseCutscene) != 0; }
    }

    public bool IsGroupCutscene
    {
        get { return (Flags & CutsceneFlags.GroupCutscene) != 0; }
    }

    public bool IsRootCutscene
    {
        get { return (Flags & CutsceneFlags.RootCutscene) != 0; }
    }

    /// <summary>
    /// Reads the header of every cutscene (the id, then the flags); the type tag is read by the CutsceneManager.
    /// </summary>
    public Cutscene(GameBinaryReader reader)
        : this(reader.ReadInt32(), (CutsceneFlags)reader.ReadInt32())
    {
    }

    /// <summary>
    /// IsBlocker and IsBreakable start from the flags. IsBlocker can later be changed through its
    /// setter, but Reset and Start restore it from the flags.
    /// </summary>
    public Cutscene(int id, CutsceneFlags flags)
    {
        Id = id;
        Flags = flags;
        isBlocker = (flags & CutsceneFlags.Blocker) != 0;
        isBreakable = (flags & CutsceneFlags.CanBreak) != 0;
    }

    public virtual void Initialize()
    {
        isPlaying = false;
    }

    public virtual void Reset()
    {
        isPlaying = false;
        isBlocker = (Flags & CutsceneFlags.Blocker) != 0;
    }

    public virtual void Start()
    {
        isPlaying = true;
        isBlocker = (Flags & CutsceneFlags.Blocker) != 0;
    }

    /// <summary>
    /// Returns true while the cutscene is still running.
    /// </summary>
    public virtual bool Update()
    {
        // Subclasses end a cutscene by clearing IsPlaying, which makes this return false.
        return isPlaying;
    }

    public virtual void Stop()
    {
        isPlaying = false;
    }

    /// <summary>
    /// Cleans up after the cutscene; runs when it ends, stopped or not.
    /// </summary>
    public virtual void FinalizeCutscene()
    {
    }

    public virtual bool CheckRequirements()
    {
        return true;
    }

    public virtual void FastForward()
    {
    }

    public virtual Cutscene FindCutscene(int id)
    {
        // A leaf cutscene matches only its own id.
        return id == Id ? this : null;
    }

    public virtual void Log(string indent)
    {
        Debug.Log(string.Format("{0}{1} id {2}, flags {3}, playing {4}, blocker {5}", indent, GetType().Name, Id, Flags, IsPlaying, IsBlocker));
    }

    /// <summary>
    /// Finalizing and reporting to the Root happen before the Finished handlers run, so those
    /// handlers see a cutscene that is already finished and cleaned up.
    /// </summary>
    public void OnFinished()
    {
        isPlaying = false;
        FinalizeCutscene();

        if (Root != null)
        {
            Root.AddFinishedCutscene(this);
        }

        if (Finished != null)
        {
            Finished(this);
        }
    }

    public void OnCustom(int customEvent)
    {
        if (Root != null)
        {
            Root.AddCustomEvent(this, customEvent);
        }

        if (Custom != null)
        {
            Custom(this, customEvent);
        }
    }
}
