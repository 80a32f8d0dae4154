/*
 * Zooms the camera out at the given speed and needs no target; with wait set the cutscene plays
 * until the camera stops zooming, otherwise it ends at start.
 */
using UnityEngine;

public class CameraZoomOutCutscene : Cutscene
{
    public float zoomSpeed;
    public bool wait;

    public CameraZoomOutCutscene(GameBinaryReader reader): base(reader)
    {
        this.zoomSpeed = reader.ReadSingle();
        this.wait = reader.ReadBoolean();
    }

    public override void Start()
    {
        base.Start();
        AdventureScene.Instance.adventureCamera.SetZoomOut(this.zoomSpeed);
        this.IsPlaying = this.wait;
    }

    public override bool Update()
    {
        if (this.IsPlaying)
        {
            this.IsPlaying = AdventureScene.Instance.adventureCamera.IsZooming;
        }

        return base.Update();
    }
}
