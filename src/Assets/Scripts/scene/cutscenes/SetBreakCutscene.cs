/*
 * Writes the stored flag to IsBreakable on the tree's Root, which affects the whole cutscene, and
 * finishes at once.
 */
using UnityEngine;

public class SetBreakCutscene : Cutscene
{
    public bool state;
    public SetBreakCutscene(GameBinaryReader reader): base(reader)
    {
        this.state = reader.ReadBoolean();
    }

    public override void Start()
    {
        this.IsPlaying = false;
        this.Root.IsBreakable = this.state;
    }
}
