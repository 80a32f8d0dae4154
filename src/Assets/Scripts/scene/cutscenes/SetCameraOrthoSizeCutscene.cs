/*
 * Sets the adventure camera's orthographic size to the stored value, together with the now flag,
 * and finishes at once.
 */
using UnityEngine;

public class SetCameraOrthoSizeCutscene : Cutscene
{
    public float size;
    public bool now;

    public SetCameraOrthoSizeCutscene(GameBinaryReader reader): base(reader)
    {
        this.size = reader.ReadSingle();
        this.now = reader.ReadBoolean();
    }

    public override void Start()
    {
        this.IsPlaying = false;
        AdventureScene.Instance.adventureCamera.SetOrthographicSize(this.size, this.now);
    }
}
