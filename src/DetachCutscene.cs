/// <summary>
/// Resolves its item from an id once, while the data loads, and when started detaches that item and
/// finishes immediately.
/// </summary>
public class DetachCutscene : Cutscene 
{
    public BaseAdventureItem sourceItem;

	public DetachCutscene (GameBinaryReader reader) : base(reader)
    {
        int sourceItemId = reader.ReadInt32();
        sourceItem = AdventureScene.Instance.GetAdventureItem(sourceItemId);
	}
	
	public override void Start()
	{
        sourceItem.Detach();
        IsPlaying = false;
	}
}
