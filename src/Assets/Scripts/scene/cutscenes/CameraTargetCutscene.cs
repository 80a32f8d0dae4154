using UnityEngine;

// Base of the camera cutscenes aimed at a target: the object at targetPath, or the current hero when the path is empty.
public abstract class CameraTargetCutscene : Cutscene
{
    public string targetPath;
    public Transform target;

    protected CameraTargetCutscene(GameBinaryReader reader): base(reader)
    {
        this.targetPath = reader.ReadString();
    }

    protected bool FindTarget()
    {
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
            UnityEngine.Debug.LogWarning(string.Format("{0}::target \"{1}\" not found", GetType().Name, this.targetPath));
        }
        return this.target != null;
    }
}
