/*
 * Passes a walk surface index to the scene's EnableSurface and finishes at once.
 */
using UnityEngine;

public class SetActiveMeshCutscene : Cutscene
{
    public int walkIdx;
    public SetActiveMeshCutscene(GameBinaryReader reader): base(reader)
    {
        this.walkIdx = reader.ReadInt32();
    }

    public override void Start()
    {
        this.IsPlaying = false;
        AdventureScene.Instance.EnableSurface(this.walkIdx);
    }
}
