/*
 * Passes the stored displacement vector by reference to the scene's camera displacement setter and
 * finishes at once.
 */
using UnityEngine;

public class SetCameraDisplacementCutscene : Cutscene
{
    public Vector3 displacement;
    public SetCameraDisplacementCutscene(GameBinaryReader reader): base(reader)
    {
        this.displacement = reader.ReadVector3();
    }

    public override void Start()
    {
        this.IsPlaying = false;
        AdventureScene.Instance.SetCameraDisplacement(ref this.displacement);
    }
}
