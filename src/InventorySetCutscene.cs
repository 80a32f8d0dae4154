/// <summary>
/// When started, sets an inventory item with a frame name and a value, then finishes; the value
/// comes from a scene expression, or is 0 when the expression id is negative.
/// </summary>
public class InventorySetCutscene : Cutscene
{
    public int itemId;
    public string frameName;
    public int expressionId;

    public InventorySetCutscene (GameBinaryReader reader) : base(reader)
	{
        itemId = reader.ReadInt32();
        frameName = reader.ReadString();
        expressionId = reader.ReadInt32();
	}
	
	public override void Start()
	{
        IsPlaying = false;
        int expressionValue = 0;
        if (expressionId >= 0)
        {
            expressionValue = AdventureScene.Instance.sceneEvaluator.EvaluateExpression(expressionId);
        }
        AdventureScene.Instance.InventorySet(itemId, frameName, expressionValue);
	}
}
