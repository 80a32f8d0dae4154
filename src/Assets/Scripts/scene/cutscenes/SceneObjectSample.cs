/*
 * Poses a scene object's animation clip at a single moment, with the object found by hierarchy
 * path through GameObject.Find in the constructor. Start checks that the object and the clip
 * exist. It then enables the clip at full weight, sets its position from the flag bits, samples
 * once and disables the clip again, so the pose holds without playback. In every case it finishes
 * at once.
 */
using System;

using UnityEngine;

public class SceneObjectSample : Cutscene
{
    public string clipName;
    public GameObject itemObject;
    public ClipParameters clipParameters;
    public float time;
    
    public SceneObjectSample(GameBinaryReader reader): base(reader)
    {
        this.clipName = reader.ReadString();
        string itemObject = reader.ReadString();
        this.clipParameters = (ClipParameters)reader.ReadByte();
        this.time = reader.ReadSingle();
        this.itemObject = GameObject.Find(itemObject);
        if (this.itemObject == null)
        {
            UnityEngine.Debug.LogWarning(string.Format("SceneObcjectSample: object {0} cannot be found", itemObject));
            this.IsPlaying = false;
        }
    }

    public override void Start()
    {
        this.IsPlaying = false;
        if (this.itemObject == null)
        {
            UnityEngine.Debug.LogWarning("[SceneObjectSample] Item Object for clip " + this.clipName + " not exist");
            return;
        }
        // Indexing Animation with an unknown clip name gives null, which this check turns into a
        // warning and an early return.
        if (this.itemObject.animation[this.clipName] == null)
        {
            UnityEngine.Debug.LogWarning("[SceneObjectSample] Animation " + this.clipName + " is not attached to Item Object " + this.itemObject.name);
            return;
        }
        this.itemObject.animation[this.clipName].enabled = true;
        this.itemObject.animation[this.clipName].weight = 1.0f;
        // If both bits are set, the absolute time is assigned last and overrides the normalized
        // position.
        if ((this.clipParameters & ClipParameters.NormalizedStart) == ClipParameters.NormalizedStart)
        {
            this.itemObject.animation[this.clipName].normalizedTime = this.time;
        }
        if ((this.clipParameters & ClipParameters.Start) == ClipParameters.Start)
        {
            this.itemObject.animation[this.clipName].time = this.time;
        }
        this.itemObject.animation.Sample();
        this.itemObject.animation[this.clipName].enabled = false;
    }
}
