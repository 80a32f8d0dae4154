/*
 * Zooms the camera in on the target at the given value and speed; with wait set, each Update keeps
 * the cutscene playing while the camera reports IsZooming, otherwise it ends at start.
 */
using UnityEngine;

public class CameraZoomInCutscene : CameraTargetCutscene
{
    public float zoomValue;
    public float zoomSpeed;
    public bool wait;

    public CameraZoomInCutscene(GameBinaryReader reader): base(reader)
    {
        this.zoomValue = reader.ReadSingle();
        this.zoomSpeed = reader.ReadSingle();
        this.wait = reader.ReadBoolean();
    }

    public override void Start()
    {
        base.Start();

        if (!FindTarget())
        {
            // A missing target ends the cutscene without touching the camera.
            this.IsPlaying = false;
            return;
        }

        AdventureScene.Instance.adventureCamera.SetZoomIn(this.target, this.zoomValue, this.zoomSpeed);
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
