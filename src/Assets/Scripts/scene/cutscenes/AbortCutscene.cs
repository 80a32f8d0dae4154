using UnityEngine;

/// <summary>
/// Aborts its own root: nothing after it starts, and the root with everything still playing in it is stopped.
/// </summary>
public class AbortCutscene : Cutscene
{
    public AbortCutscene(GameBinaryReader reader): base(reader)
    {
    }

    public override void Start()
    {
        base.Start();
        if (this.Root == null)
        {
            this.IsPlaying = false;
            return;
        }

        // Blocking this cutscene and the groups above it keeps every group from starting its next cutscenes
        // until the root can be stopped.
        this.IsBlocker = true;
        for (GroupCutscene group = this.Parent; group != null && group != this.Root; group = group.Parent)
        {
            group.IsBlocker = true;
        }
    }

    public override bool Update()
    {
        if (this.IsPlaying && IsUpdatedByRoot())
        {
            if (DebuggerLog.Cutscenes)
            {
                Debug.Log(string.Format("[AbortCutscene] aborting root cutscene {0}", this.Root.Id));
            }

            this.Root.Stop();
            this.IsPlaying = false;
        }

        return base.Update();
    }

    /// <summary>
    /// True when this cutscene and every group above it are in their parents' playing lists, that is when
    /// this update comes from the root's update and not from a group that is still starting its cutscenes.
    /// </summary>
    private bool IsUpdatedByRoot()
    {
        Cutscene cut = this;
        while (cut != this.Root)
        {
            if (cut.Parent == null || !cut.Parent.playingCutscenes.Contains(cut))
            {
                return false;
            }
            cut = cut.Parent;
        }
        return true;
    }
}
