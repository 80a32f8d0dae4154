/*
 * At Start, finds the item's data by id in AdventureManager and passes it with a skin name to
 * AdventureScene.SetSkin; a missing item only logs a warning.
 */
using UnityEngine;

public class SetSkinCutscene : Cutscene
{
	public int itemId;
	public string skinName;
	
	public SetSkinCutscene( GameBinaryReader reader ) : base( reader )
	{
		this.itemId = reader.ReadInt32();
		this.skinName = reader.ReadString();
	}
	
	public override void Start ()
	{		
		IsPlaying = false;
		AdventureItemData data = AdventureManager.Instance.GetItemData( itemId );
		if( data == null )
		{
			Debug.LogWarning("SetSkinCutscene: item not found");
			return;
		}
		AdventureScene.Instance.SetSkin( data, skinName );
	}
}
