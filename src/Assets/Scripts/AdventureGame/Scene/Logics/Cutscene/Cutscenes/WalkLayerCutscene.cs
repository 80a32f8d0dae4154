/*
 * Enables or disables a named nav mesh layer on an item's NPCController and ends at once.
 */
using UnityEngine;

public class WalkLayerCutscene : Cutscene
{
	public string layerName;
	public bool layerActive;
	public BaseAdventureItem sourceItem;
	
	
	public WalkLayerCutscene( GameBinaryReader reader ) : base( reader )
	{
		int sourceItemId = reader.ReadInt32();
		this.sourceItem = AdventureScene.Instance.GetAdventureItem( sourceItemId );
		this.layerName = reader.ReadString();
		this.layerActive = reader.ReadBoolean();
	}
	
	public override void Start ()
	{
		// GetNavMeshLayerFromName gives -1 for an unknown name. Only a known name with layerActive
		// set goes to EnableLayer; every other case goes to DisableLayer.
		int layerNum = NavMesh.GetNavMeshLayerFromName( layerName );
        if (this.layerActive && layerNum > -1)
        {
			this.sourceItem.GetComponent<NPCController>().EnableLayer( layerNum );
        }
        else
        {
            this.sourceItem.GetComponent<NPCController>().DisableLayer( layerNum );
        }

        this.IsPlaying = false;
	}
	
}
