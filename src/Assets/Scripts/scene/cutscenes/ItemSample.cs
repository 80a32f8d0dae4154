/*
 * Poses an item's animation at a single moment. The constructor reads a clip name, an item id,
 * flag bits and a time. Start enables the clip at full weight, sets its position from the flags,
 * samples once and disables the clip again. The pose remains without the clip playing, and the
 * cutscene finishes at once.
 */
using UnityEngine;

public class ItemSample : Cutscene
{
    public string clipName;
    public BaseAdventureItem item;
    public ClipParameters clipParameters;
    public float time;
    
    public ItemSample(GameBinaryReader reader): base(reader)
    {
        this.clipName = reader.ReadString();
        int item = reader.ReadInt32();
        this.clipParameters = (ClipParameters)reader.ReadByte();
        this.time = reader.ReadSingle();
        this.item = AdventureScene.Instance.GetAdventureItem(item);
        if (this.item == null)
        {
            UnityEngine.Debug.LogWarning(string.Format("ItemSample: object with id {0} cannot be found", item));
            this.IsPlaying = false;
            return;
        }
    }
    
    public override void Start()
    {
        this.item.animation[this.clipName].enabled = true;
        this.item.animation[this.clipName].weight = 1.0f;
        // If both NormalizedStart and Start bits are set, both assignments run and the absolute
        // time, set last, wins. For example, with time 0.5 the clip first goes to the midpoint of
        // its length and then to 0.5 seconds.
        if ((this.clipParameters & ClipParameters.NormalizedStart) == ClipParameters.NormalizedStart)
        {
            this.item.animation[this.clipName].normalizedTime = this.time;
        }
        if ((this.clipParameters & ClipParameters.Start) == ClipParameters.Start)
        {
            this.item.animation[this.clipName].time = this.time;
        }
        this.item.animation.Sample();
        this.item.animation[this.clipName].enabled = false;
        if (DebuggerLog.Cutscenes) Debug.Log("Sample = " + clipName + " == " + this.item.name);
        this.IsPlaying = false;
    }
}
