/*
 * Makes the camera look at the target with the given zoom and speed; with wait set the cutscene
 * stays playing until the camera's IsAproachingAt turns false, otherwise it ends right after
 * starting.
 */
using UnityEngine;

public class CameraLookAtCutscene : CameraTargetCutscene
{
    public float zoom;
    public float lookSpeed;
    public bool absolute;
    public bool wait;

    public CameraLookAtCutscene(GameBinaryReader reader): base(reader)
    {
        this.zoom = reader.ReadSingle();
        this.lookSpeed = reader.ReadSingle();
        this.absolute = reader.ReadBoolean();
        this.wait = reader.ReadBoolean();
    }

    public override void Start()
    {
        base.Start();

        if (!FindTarget())
        {
            this.IsPlaying = false;
            return;
        }

        AdventureScene.Instance.adventureCamera.LookAt(this.target, this.zoom, this.lookSpeed, this.absolute);
        // Without wait, Update never polls the camera.
        this.IsPlaying = this.wait;
    }

    public override bool Update()
    {
        if (this.IsPlaying)
        {
            this.IsPlaying = AdventureScene.Instance.adventureCamera.IsAproachingAt;
        }

        return base.Update();
    }
}
