/*
 * Reads a variable id and min and max bounds, then passes them to the adventure manager's
 * RandomNumer and finishes at once. The manager decides how the bounds are used.
 */
using UnityEngine;

public class RandomizeCutscene : Cutscene
{
    public int variableId;
    public int min;
    public int max;

    public RandomizeCutscene(GameBinaryReader reader): base(reader)
    {
        this.variableId = reader.ReadInt32();
        this.min = reader.ReadInt32();
        this.max = reader.ReadInt32();
    }

    public override void Start()
    {
        this.IsPlaying = false;
        AdventureManager.Instance.RandomNumer(this.variableId, this.min, this.max);
    }
}
