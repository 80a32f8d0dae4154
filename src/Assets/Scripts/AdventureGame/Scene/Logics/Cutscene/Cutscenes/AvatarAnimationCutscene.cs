using UnityEngine;

public class AvatarAnimationCutscene : Cutscene
{
	public int npcId;
	public int animationId;
	public AdventureNPC npc;
	
	/// <summary>
	/// After the common header it reads the NPC id and then the animation id, in that order.
	/// </summary>
	public AvatarAnimationCutscene( GameBinaryReader reader ) : base( reader )
	{
		this.npcId = reader.ReadInt32();
		this.animationId = reader.ReadInt32();
		// The NPC may not be found yet at load time; Start looks it up again when this is null.
		this.npc = AdventureScene.Instance.GetAdventureItem<AdventureNPC>( this.npcId );
	}
	
	public virtual void SetupAnimation()
	{
	}
	
	public override void Start ()
	{
		base.Start();
		
		if( this.npc == null )
		{
			this.npc = AdventureScene.Instance.GetAdventureItem<AdventureNPC>( this.npcId );
		}
		
		// Without an NPC or controller, clearing IsPlaying makes the next Update end the cutscene
		// at once.
		if( this.npc == null || this.npc.NPCController == null )
		{
			Debug.LogWarning( string.Format("[AvatarAnimationCutscene::Start] NPC {0} not found", this.npcId) );
			IsPlaying = false;
			return;
		}
		
		SetupAnimation();
		// The handler is attached before PlayAnimation, so a finish reported during that call is
		// still caught.
		this.npc.NPCController.AnimationFinished += this.OnAnimationFinished;
		this.npc.NPCController.PlayAnimation( this.animationId );
	}
	
	void OnAnimationFinished( int id )
	{
		if( id != this.animationId )
		{
			return;
		}
		
		this.npc.NPCController.AnimationFinished -= this.OnAnimationFinished;
		IsPlaying = false;
	}
	
	public override void Stop ()
	{
		// IsPlaying is read before base.Stop clears it, so StopAnimation runs only if the
		// animation was still going.
		bool f = IsPlaying;
		base.Stop();
		
		if( this.npc != null && this.npc.NPCController != null )
		{
			this.npc.NPCController.AnimationFinished -= this.OnAnimationFinished;
			if( f )
			{
				this.npc.NPCController.StopAnimation();
			}
		}
	}
	
	public override void FinalizeCutscene ()
	{
		base.FinalizeCutscene();
		if( this.npc != null && this.npc.NPCController != null )
		{
			// Removing a handler that is not attached does nothing in C#, so this is harmless
			// after Stop or OnAnimationFinished already removed it.
			this.npc.NPCController.AnimationFinished -= this.OnAnimationFinished;
		}
	}
}
