/*
 * Puts NPCs into an idle scheme, and when wait is set, keeps running while they transition into
 * idle. IdleNPCData holds one entry read from the data and resolves its NPC on demand. The
 * cutscene resolves entries when read and again at Start, then starts idle on the valid ones.
 */
using UnityEngine;

public class IdleNPCData
{
	public int npcId;
	public AdventureNPC npc;
	public bool autoExit;
	public string schemeName;
	
	/// <summary>
	/// Set by Initialize; false when the id is missing or does not belong to an AdventureNPC.
	/// </summary>
	public bool isValid;
	
	
	public IdleNPCData( GameBinaryReader reader )
	{
		this.npcId = reader.ReadInt32();
		this.autoExit = reader.ReadBoolean();
		this.schemeName = reader.ReadString();
	}
	
	public bool Initialize()
	{
		this.npc = AdventureScene.Instance.GetAdventureItem<AdventureNPC>( npcId );
		isValid = ( this.npc != null );
		return isValid;
	}
}

public class StartNPCIdleCutscene : SynchronizedCutscene
{
	public IdleNPCData[] npcData;
	public bool wait;
	
	public StartNPCIdleCutscene( GameBinaryReader reader ) : base( reader )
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
			// Valid entries are not looked up again, so repeated calls only retry the failed ones.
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
	
	protected bool StartNPCsIdle()
	{
		int count = 0;
		for( int i = 0; i < npcData.Length; ++i )
		{
			if( npcData[i].isValid )
			{
				npcData[i].npc.StartIdle( npcData[i].schemeName );
				++count;
			}
		}
		
		return count > 0;
	}
	
	public override void Start ()
	{
		base.Start();
		this.ResolveNPCs();
		this.StartNPCsIdle();
		IsPlaying = wait;
	}
	
	
	protected bool AreAllNPCsIdle()
	{
		for( int i = 0; i < npcData.Length; ++i )
		{
			// Any invalid entry, or any NPC outside TransitionToIdle, makes this false, so the
			// cutscene ends on the first Update where one NPC has moved on.
			if( npcData[i].isValid == false || npcData[i].npc.IdleState != NPCIdleState.TransitionToIdle )
			{
				return false;
			}
		}
		
		return true;
	}
	
	public override bool Update ()
	{
		if( IsPlaying == false )
		{
			return base.Update();
		}
		
		IsPlaying = AreAllNPCsIdle();
		
		return base.Update ();
	}
}
