/*
 * Plays a talk by id with a speech string through AdventureScene. With wait set, it runs until the
 * returned talk stops playing. Stop halts the current talk only if this one was still running.
 */
using UnityEngine;

public class TalkCutscene : Cutscene
{
	public int talkId;
	public bool wait;
	public string speech;
	
	protected AdventureTalk talk;
	
	public TalkCutscene( GameBinaryReader reader ) : base( reader )
	{
		this.talkId = reader.ReadInt32();
		this.wait = reader.ReadBoolean();
		this.speech = reader.ReadString();
	}
	
	public override void Start ()
	{
		base.Start();
		talk = AdventureScene.Instance.PlayTalk( this.talkId, this.speech );
		if( !wait || talk == null || talk.IsPlaying == false )
		{
			IsPlaying = false;
		}
	}
	
	public override void Stop ()
	{
		bool f = IsPlaying;
		base.Stop ();
		if( f )
		{
			AdventureScene.Instance.StopCurrentTalk();
		}
	}

	public override bool Update ()
	{
		if( IsPlaying )
		{
			this.IsPlaying = talk.IsPlaying;
		}
		
		return base.Update ();
	}
}
