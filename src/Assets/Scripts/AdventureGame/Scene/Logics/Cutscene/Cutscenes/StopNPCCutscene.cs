/*
 * Halts an NPC's controller, forwarding the sendSignal flag, and ends at once. The NPC is looked
 * up when the data is read and again at Start if it was missing.
 */
using UnityEngine;

public class StopNPCCutscene : Cutscene {
	
	public int heroId;
	public bool sendSignal;
	public AdventureNPC npc;

	
	public StopNPCCutscene( GameBinaryReader reader ) : base( reader )
	{
		heroId = reader.ReadInt32();
		sendSignal = reader.ReadBoolean();
		npc = AdventureScene.Instance.GetAdventureItem<AdventureNPC>( heroId );
	}
	
	public override void Start ()
	{
		if( this.npc == null )
		{
			this.npc = AdventureScene.Instance.GetAdventureItem<AdventureNPC>( heroId );
		}
		IsPlaying = false;
		if( this.npc != null )
		{
			npc.NPCController.Stop( this.sendSignal );
		}
	}
	
	
	
}
