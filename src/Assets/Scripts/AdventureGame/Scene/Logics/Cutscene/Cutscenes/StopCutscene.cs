/*
 * Stops another cutscene by id through CutsceneManager and itself finishes at once.
 */
using UnityEngine;

public class StopCutscene : Cutscene
{
	public int cutsceneId;
	
	public StopCutscene( GameBinaryReader reader ) : base( reader )
	{
		this.cutsceneId = reader.ReadInt32();
	}
	
	public override void Start ()
	{
		IsPlaying = false;
		CutsceneManager.Instance.StopCutscene( this.cutsceneId );
	}
}
