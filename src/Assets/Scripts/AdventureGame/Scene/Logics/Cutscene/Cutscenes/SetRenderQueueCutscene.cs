/*
 * Sets an adventure item's render queue to a stored value and ends at once.
 */
using UnityEngine;

public class SetRenderQueueCutscene : Cutscene
{	
	public BaseAdventureItem item;
	public int queueValue;
	
	public SetRenderQueueCutscene( GameBinaryReader reader ) : base( reader )
	{
        int id = reader.ReadInt32();
		this.queueValue = reader.ReadInt32();
        // The item is looked up only here, so if it is missing, Start does nothing.
        this.item = AdventureScene.Instance.GetAdventureItem( id );
	}
	
	public override void Start()
	{
		if( item != null )
		{
			item.SetRenderQueue( queueValue, true );
		}
		IsPlaying = false;
	}
}
