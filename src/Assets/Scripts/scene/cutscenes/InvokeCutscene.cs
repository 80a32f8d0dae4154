/*
 * Reads an optional item id, a command number and an int and a string argument. On Start it
 * forwards the command once, to the item if one was found or to the scene otherwise, and finishes
 * in the same call.
 */
using UnityEngine;

public class InvokeCutscene : Cutscene
{
    public BaseAdventureItem item;
    public int command;
    public int intParam;
    public string stringParam;
    public InvokeCutscene(GameBinaryReader reader): base(reader)
    {
        // A negative id leaves item null, so Start sends the command to the scene instead.
        int item = reader.ReadInt32();
        if (item >= 0)
        {
            this.item = AdventureScene.Instance.GetAdventureItem(item);
        }
        this.command = reader.ReadInt32();
        this.intParam = reader.ReadInt32();
        this.stringParam = reader.ReadString();
    }

    public override void Start()
    {
        this.IsPlaying = false;
        if (this.item == null)
        {
            AdventureScene.Instance.OnInvokeCommand(this.command, this.intParam, this.stringParam);
        }
        else
        {
            this.item.OnInvokeCommand(this.command, this.intParam, this.stringParam);
        }
    }
}
