/// <summary>
/// When started, removes a count of one item from the inventory and finishes at once; the data
/// stores the count before the item id.
/// </summary>
public class InventoryRemoveCutscene : Cutscene
{
    public int itemId;
    public int count;

    public InventoryRemoveCutscene(GameBinaryReader reader)
        : base(reader)
    {
        count = reader.ReadInt32();
        itemId = reader.ReadInt32();
    }

    public override void Start()
    {
        IsPlaying = false;
        AdventureScene.Instance.InventoryRemove(itemId, count);
    }
}
