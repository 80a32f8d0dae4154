/*
 * Sets the area with the given id active or inactive in the scene, using the stored flag, and
 * finishes at once.
 */
using UnityEngine;

public class SetAreaActiveCutscene : Cutscene
{
    public int areaId;
    public bool state;
    
    public SetAreaActiveCutscene(GameBinaryReader reader): base(reader)
    {
        this.areaId = reader.ReadInt32();
        this.state = reader.ReadBoolean();
    }

    public override void Start()
    {
        this.IsPlaying = false;
        AdventureScene.Instance.SetAreaActive(areaId, state);
    }
}
