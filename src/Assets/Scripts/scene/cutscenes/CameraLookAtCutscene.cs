using UnityEngine;

public class CameraLookAtCutscene : Cutscene
{
    public string targetPath;
    public float zoom;
    public float lookSpeed;
    public bool absolute;
    public bool wait;
    public Transform target;

    public CameraLookAtCutscene(GameBinaryReader reader): base(reader)
    {
        this.targetPath = reader.ReadString();
        this.zoom = reader.ReadSingle();
        this.lookSpeed = reader.ReadSingle();
        this.absolute = reader.ReadBoolean();
        this.wait = reader.ReadBoolean();
    }

    public override void Start()
    {
        base.Start();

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
            UnityEngine.Debug.LogWarning(string.Format("CameraLookAtCutscene::target \"{0}\" not found", this.targetPath));
            this.IsPlaying = false;
            return;
        }

        AdventureScene.Instance.adventureCamera.LookAt(this.target, this.zoom, this.lookSpeed, this.absolute);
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
