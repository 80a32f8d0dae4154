/*
 * Takes NPCs out of their idle schemes, and when wait is set, keeps running until each valid NPC
 * reports Idle or NoIdle. Entries reuse IdleNPCData and are resolved when read and again at Start.
 * Entries marked autoExit are also given to Root.AddIdleNPC after StopIdle.
 */
using UnityEngine;

public class StopNPCIdleCutscene : SynchronizedCutscene
{
	public IdleNPCData[] npcData;
	public bool wait;
	
	public StopNPCIdleCutscene( GameBinaryReader reader ) : base( reader )
	{		
		this.wait = reader.ReadBoolean();
		int count = reader.ReadInt32();
		npcData = new IdleNPCData[count];
		for (int i = 0; i < count; i++) {
			npcData[i] = new IdleNPCData( reader );
		}
		
		ResolveNPCs();
	}
	
	protected void ResolveNPCs()
	{
		for( int i = 0; i < npcData.Length; ++i )
		{
			if( !npcData[i].isValid )
			{
				npcData[i].Initialize();
				if( !npcData[i].isValid )
				{
					Debug.LogWarning( string.Format("SetIdleCutscene: item id not found or id is not npc {0}", npcData[i].npcId) );
				}
			}
		}
	}
	
	protected bool StopIdle()
	{
		int count = 0;
		for( int i = 0; i < npcData.Length; ++i )
		{
			if( npcData[i].isValid )
			{
				// The name lookup for the log runs only when cutscene debug logging is on.
				if( DebuggerLog.Cutscenes )
				{
					Debug.Log( string.Format("++++++++++++++++++++++++++++++++++ Stopping idle \"{0}\"", AdventureManager.Instance.GetAdventureVariable(npcData[i].npcId).name) );	
				}
				npcData[i].npc.StopIdle();
				if( npcData[i].autoExit )
				{
					this.Root.AddIdleNPC( npcData[i].npc );
				}
				count++;
			}
		}
		
		return count > 0;
	}
	
	public override void Start ()
	{
		base.Start();
		this.ResolveNPCs();
		this.StopIdle();
		IsPlaying = wait;
	}
	
	protected bool AreAllNPCsNoIdle()
	{
		int all = 0;
		int ok = 0;
		for( int i = 0; i < npcData.Length; ++i )
		{
			if( npcData[i].isValid )
			{
				++all;
				if( npcData[i].npc.IdleState == NPCIdleState.Idle || npcData[i].npc.IdleState == NPCIdleState.NoIdle )
				{
					if( DebuggerLog.Cutscenes )
					{
						Debug.Log( string.Format("++++++++++++++++++++++++++++++++++ IdleReady \"{0}\", state {1}", AdventureManager.Instance.GetAdventureVariable(npcData[i].npcId).name, npcData[i].npc.IdleState) );	
					}
					++ok;
				}
			}
		}
		
		// Returns true while some valid NPC is not ready: with three valid NPCs and two in Idle or
		// NoIdle, 3 > 2 keeps the cutscene playing. Invalid entries are not counted, so with no
		// valid entries it returns false.
		return all > ok;
	}

	public override bool Update ()
	{
		if( IsPlaying )
		{
			IsPlaying = this.AreAllNPCsNoIdle();
		}
		
		return base.Update ();
	}
}
