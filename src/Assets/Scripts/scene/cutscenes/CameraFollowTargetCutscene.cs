using UnityEngine;

public class CameraFollowTargetCutscene : Cutscene
{
    public string targetPath;
    public float followSpeed;
    public bool now;
    public Transform target;

    public CameraFollowTargetCutscene(GameBinaryReader reader): base(reader)
    {
        this.targetPath = reader.ReadString();
        this.followSpeed = reader.ReadSingle();
        this.now = reader.ReadBoolean();
    }

    public override void Start()
    {
        this.IsPlaying = false;

        if (string.IsNullOrEmpty(this.targetPath))
        {
            this.target = AdventureScene.Instance.CurrentHero != null ? AdventureScene.Instance.CurrentHero.transform : null;
        }
        else if (this.target == null)
        {
            GameObject go = GameObject.Find(this.targetPath);
            this.target = go != null ? go.transform : null;
        }

        if (this.target == null)
        {
            UnityEngine.Debug.LogWarning(string.Format("CameraFollowTargetCutscene::target \"{0}\" not found", this.targetPath));
            return;
        }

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
