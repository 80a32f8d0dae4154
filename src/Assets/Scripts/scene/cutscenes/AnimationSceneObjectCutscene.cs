/*
 * Animates a scene object found by its path with GameObject.Find, which finds only active objects;
 * a failed find is retried at each start, and a still missing object is returned as null after a
 * warning.
 */
using UnityEngine;

public class AnimationSceneObjectCutscene : AnimationSequenceCutscene
{
    public string objectPath;
    public GameObject sceneObject;

    public AnimationSceneObjectCutscene(GameBinaryReader reader): base(reader)
    {
        this.objectPath = reader.ReadString();
        ReadSequence(reader);
        this.sceneObject = GameObject.Find(this.objectPath);
    }

    protected override GameObject FindAnimatedObject()
    {
        if (this.sceneObject == null)
        {
            this.sceneObject = GameObject.Find(this.objectPath);
            if (this.sceneObject == null)
            {
                UnityEngine.Debug.LogWarning(string.Format("AnimationSceneObjectCutscene: object \"{0}\" cannot be found", this.objectPath));
            }
        }
        return this.sceneObject;
    }
}
