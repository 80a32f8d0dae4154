/*
 * Turns fast-forward on or off on the root cutscene. RootCutscene.Start resets this to false on
 * every run.
 */
using UnityEngine;

public class SetFastForwardCutscene : Cutscene
{
    public bool state;
    
    public SetFastForwardCutscene(GameBinaryReader reader): base(reader)
    {
        this.state = reader.ReadBoolean();
    }
    
    public override void Start()
    {
        this.IsPlaying = false;
        this.Root.CanFastForward = this.state;
    }
}
