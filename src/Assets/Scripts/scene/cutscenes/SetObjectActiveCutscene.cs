/*
 * Activates or deactivates a scene object found by hierarchy path, through the scene's
 * SetObjectActive with the recursive flag. GameObject.Find runs in the constructor and again at
 * Start if that failed. It returns only active objects, so an object inactive both times is never
 * found and only a warning is logged.
 */
using UnityEngine;

public class SetObjectActiveCutscene : Cutscene
{
    public string gameObjectPath;
    public bool state;
    public bool recursively;
    public GameObject go;

    public SetObjectActiveCutscene(GameBinaryReader reader): base(reader)
    {
        this.gameObjectPath = reader.ReadString();
        this.state = reader.ReadBoolean();
        this.recursively = reader.ReadBoolean();
        this.go = GameObject.Find(this.gameObjectPath);
    }

    public override void Start()
    {
        this.IsPlaying = false;

        if (this.go == null)
        {
            this.go = GameObject.Find(this.gameObjectPath);
            if (this.go == null)
            {
                UnityEngine.Debug.LogWarning(string.Format("SetObjectActiveCutscene::gameObject \"{0}\" not found", this.gameObjectPath));
            }
        }
        if (this.go != null)
        {
            AdventureScene.Instance.SetObjectActive(this.go, this.state, this.recursively);
        }
    }
}
