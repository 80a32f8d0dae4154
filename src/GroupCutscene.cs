/*
 * Runs an ordered list of child commands as a sequence. Within one call it starts children one
 * after another until it reaches a blocker that is still running; non-blocking children that keep
 * running stay in playingCutscenes and run in parallel. A separate list of requirement commands
 * gates the whole group, and every one of them must pass. Each Update advances the running
 * children and resumes the sequence when the blocker ends. The group stops playing once no child
 * is running.
 */
using System.Collections.Generic;
using UnityEngine;

public class GroupCutscene : Cutscene
{
    internal enum LastGroupCutsceneStatus
    {
        None,
        Success,
        Fail
    }

    /// <summary>
    /// Children in data order. currentPosition walks this array.
    /// </summary>
    public Cutscene[] cutscenes;
    /// <summary>
    /// Only CheckRequirements uses these; they are never started or initialized here.
    /// </summary>
    public Cutscene[] requirements;

    /// <summary>
    /// Children that were started and are still running; they are updated on every Update.
    /// </summary>
    public List<Cutscene> playingCutscenes;

    protected CutsceneManager cutsceneScript;


    /// <summary>
    /// Index of the next child to consider. It is -1 until Start sets it to 0.
    /// </summary>
    protected int currentPosition = -1;
    /// <summary>
    /// The running child the sequence waits on. Update clears it and moves past it when that child
    /// ends.
    /// </summary>
    protected Cutscene currentBlocker;

    /// <summary>
    /// Set when a started child is neither a group nor a root.
    /// </summary>
    public bool anyMinigfullCutscenePlayed = false;

    /// <summary>
    /// Also true if any group still running under this one reports it, checked recursively.
    /// </summary>
    public bool AnyMinigfullCutscenePlayed
    {
        get 
        {
            if (anyMinigfullCutscenePlayed)
            {
                return true;
            }

            foreach (Cutscene cut in playingCutscenes)
            {
                GroupCutscene grp = cut as GroupCutscene;

                if (grp != null && grp.AnyMinigfullCutscenePlayed)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Whether the previous step in the sequence was started. A child flagged ELSE is skipped when
    /// this is true.
    /// </summary>
    private bool lastCommandSucceeded = false;

    /// <summary>
    /// Record layout after the base fields: an int32 requirement count with that many records, then
    /// an int32 child count with that many records. A negative requirement count gives an empty
    /// array and reads no records.
    /// </summary>
    public GroupCutscene(GameBinaryReader reader) : base(reader)
    {
        int requirementsCount = reader.ReadInt32();
        if (requirementsCount < 0)
        {
            requirements = new Cutscene[0];
        }
        else
        {
            requirements = new Cutscene[requirementsCount];
        }
        for (int i = 0; i < requirementsCount; i++)
        {
            requirements[i] = CutsceneManager.Instance.LoadCutscene(reader);
        }

        requirementsCount = reader.ReadInt32();
        cutscenes = new Cutscene[requirementsCount];
        for (int i = 0; i < requirementsCount; i++)
        {
            cutscenes[i] = CutsceneManager.Instance.LoadCutscene(reader);
        }
    }

    /// <summary>
    /// Root and Parent are set before each child's Initialize, so nested groups pass the same root
    /// further down. playingCutscenes is created here, so Reset needs Initialize to have run first.
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();
        playingCutscenes = new List<Cutscene>();

        for (int i = 0; i < cutscenes.Length; i++)
        {
            cutscenes[i].Root = Root;
            cutscenes[i].Parent = this;
            cutscenes[i].Initialize();
        }
    }

    public override bool CheckRequirements()
    {
        for (int i = 0; i < requirements.Length; i++)
        {
            if (!requirements[i].CheckRequirements())
            {
                return false;
            }
        }
        return true;
    }

    public override void Start()
    {
        base.Start();
        if (DebuggerLog.Cutscenes)
        {
            Debug.Log(string.Format("[GroupCutscene::Start] id {0}", Id));
        }

        // Clears per-run state, so a restarted group begins at the first child with no blocker.
        anyMinigfullCutscenePlayed = false;
        currentBlocker = null;
        currentPosition = 0;

        PlayNextCutscenes();
    }

    /// <summary>
    /// Only the flag and the running list are cleared, plus every child's state; currentPosition is
    /// left for Start to reset.
    /// </summary>
    public override void Reset()
    {
        lastCommandSucceeded = false;
        playingCutscenes.Clear();
        for (int i = 0; i < cutscenes.Length; i++)
        {
            cutscenes[i].Reset();
        }
    }

    /// <summary>
    /// Every running child is stopped, finalized and finished before the list is cleared, so
    /// nothing keeps running after the group ends.
    /// </summary>
    public override void Stop()
    {
        for (int i = 0; i < playingCutscenes.Count; i++)
        {
            playingCutscenes[i].Stop();
            playingCutscenes[i].FinalizeCutscene();
            playingCutscenes[i].OnFinished();
        }

        playingCutscenes.Clear();
        IsPlaying = false;
    }

    public override void FastForward()
    {
        for (int i = 0; i < playingCutscenes.Count; i++)
        {
            playingCutscenes[i].FastForward();
        }
    }
   

    /// <summary>
    /// Returns true when it stops at a running blocker, and false when the children run out. For
    /// example, with [A, B(ELSE), C], if A starts, B is skipped and the flag is cleared, so C is
    /// checked normally. If A's requirements fail instead, B gets its normal requirement check.
    /// </summary>
    protected bool PlayNextCutscenes()
    {
        while(currentPosition < cutscenes.Length)
        {
            // Skipping an ELSE child clears the flag, so a second ELSE right after it is not
            // skipped automatically.
            if (cutscenes[currentPosition].IsElseCutscene && lastCommandSucceeded)
            {
                lastCommandSucceeded = false;
                if (DebuggerLog.Cutscenes)
                {
                    Debug.Log(string.Format("[GroupCutscene::PlayNextCutscene] Cutscene id {0} is skipped as ELSE flag is set",
                        cutscenes[currentPosition].Id));
                }

                currentPosition++;
            }
            else if (!cutscenes[currentPosition].CheckRequirements())
            {
                lastCommandSucceeded = false;
                if (DebuggerLog.Cutscenes)
                {
                    Debug.Log(string.Format("[GroupCutscene::PlayNextCutscene] Cutscene id {0} requirements not met",
                        cutscenes[currentPosition].Id));
                }

                currentPosition++;
            }
            else
            {
                lastCommandSucceeded = true;
                if (DebuggerLog.Cutscenes)
                {
                    Debug.Log(string.Format("[GroupCutscene::PlayNextCutscene] Starting cutscene id {0}, type {1}",
                        cutscenes[currentPosition].Id, cutscenes[currentPosition].GetType().Name));
                }

                // Start is followed by an immediate Update: true means the child keeps running;
                // false means it finished on the spot and gets OnFinished now.
                cutscenes[currentPosition].Start();
                if (! cutscenes[currentPosition].IsGroupCutscene && !cutscenes[currentPosition].IsRootCutscene)
                {
                    anyMinigfullCutscenePlayed = true;
                }

                if (cutscenes[currentPosition].Update())
                {
                    playingCutscenes.Add(cutscenes[currentPosition]);
                    if (cutscenes[currentPosition].IsBlocker)
                    {
                        if (DebuggerLog.Cutscenes)
                        {
                            Debug.Log(string.Format("[GroupCutscene::PlayNextCutscene] Blocker id {0}", cutscenes[currentPosition].Id));
                        }

                        currentBlocker = cutscenes[currentPosition];
                        // Returning here leaves currentPosition on the blocker. Update moves past
                        // it when the blocker ends.
                        return true;
                    }
                }
                else
                {
                    cutscenes[currentPosition].OnFinished();
                }

                currentPosition ++;
            }
        }

        return false;
    }

    /// <summary>
    /// Updates each running child and removes the ones that are done. It then resumes the sequence
    /// if the blocker ended or stopped blocking, and ends the group once no child is running.
    /// </summary>
    public override bool Update()
    {
        if (!IsPlaying)
        {
            if (DebuggerLog.Cutscenes)
            {
                Debug.Log(string.Format("[GroupCutscene::Update] Group id {0} already DEAD", Id));
            }
            return base.Update();
        }

        int i = 0;
        bool blockerFinished = false;
        while (i < playingCutscenes.Count)
        {
            if (!playingCutscenes[i].Update())
            {
                // If this group stopped while a child was updating, it returns at once and leaves
                // the remaining children as they are.
                if (!IsPlaying)
                {
                    if (DebuggerLog.Cutscenes)
                    {
                        Debug.Log(string.Format("[GroupCutscene::Update] Group id {0} stopped by child", Id));
                    }

                    return base.Update();
                }

                blockerFinished |= (playingCutscenes[i] == currentBlocker);
                playingCutscenes[i].OnFinished();
                playingCutscenes.RemoveAt(i);
                // No i++ here, because RemoveAt moves the next child into slot i.
                continue;
            }
            i++;
        }

        // A blocker that stops reporting IsBlocker also releases the sequence, but it stays in
        // playingCutscenes and keeps running alongside the rest.
        if (blockerFinished || (currentBlocker != null && !currentBlocker.IsBlocker))
        {
            currentBlocker = null;
            currentPosition++;
            PlayNextCutscenes();
        }

        // This also covers the case where every remaining child finished at the moment it started.
        if (playingCutscenes.Count == 0)
        {
            IsPlaying = false;
        }

        return base.Update();
    }

    /// <summary>
    /// A root group does not match its own id; only its descendants are searched. The search goes
    /// depth-first in child order and returns the first match.
    /// </summary>
    public override Cutscene FindCutscene(int id)
    {
        if (!IsRootCutscene && id == Id)
        {
            return this;
        }

        for (int i = 0; i < cutscenes.Length; i++)
        {
            Cutscene result = cutscenes[i].FindCutscene(id);
            if (result != null)
            {
                return result;
            }
        }

        return null;
    }

    public override void Log (string indent)
    {
        base.Log(indent);
        // Each nesting level adds "--" in front of the prefix: "-->", then "---->".
        if (indent.Length == 0)
        {
            indent = "-->";
        }
        else
        {
            indent = "--" + indent;
        }
        for (int i = 0; i < cutscenes.Length; i++)
        {
            cutscenes[i].Log(indent);
        }
    }
    
}
