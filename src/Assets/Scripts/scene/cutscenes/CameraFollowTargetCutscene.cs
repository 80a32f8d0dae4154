/*
 * Sets the found target as the camera's follow target and ends at once: IsPlaying is cleared
 * first, so the cutscene does not wait for the camera.
 */
using UnityEngine;

public class CameraFollowTargetCutscene : CameraTargetCutscene
{
    public float followSpeed;
    public bool now;

    public CameraFollowTargetCutscene(GameBinaryReader reader): base(reader)
    {
        this.followSpeed = reader.ReadSingle();
        this.now = reader.ReadBoolean();
    }

    public override void Start()
    {
        this.IsPlaying = false;

        if (!FindTarget())
        {
            return;
        }

        // A speed of zero or less uses the overload that takes no speed.
        if (this.followSpeed > 0f)
        {
            AdventureScene.Instance.adventureCamera.SetFollowTarget(this.target, this.followSpeed, this.now);
        }
        else
        {
            AdventureScene.Instance.adventureCamera.SetFollowTarget(this.target, this.now);
        }
    }
}
