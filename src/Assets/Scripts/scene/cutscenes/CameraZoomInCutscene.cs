using UnityEngine;

public class CameraZoomInCutscene : Cutscene
{
    public string targetPath;
    public float zoomValue;
    public float zoomSpeed;
    public bool wait;
    public Transform target;

    public CameraZoomInCutscene(GameBinaryReader reader): base(reader)
    {
        this.targetPath = reader.ReadString();
        this.zoomValue = reader.ReadSingle();
        this.zoomSpeed = reader.ReadSingle();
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
            UnityEngine.Debug.LogWarning(string.Format("CameraZoomInCutscene::target \"{0}\" not found", this.targetPath));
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
