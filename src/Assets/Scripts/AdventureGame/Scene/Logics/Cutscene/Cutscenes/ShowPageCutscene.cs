/*
 * Shows a page by id through the scene UI's page script and stays playing until that script's
 * Status turns false.
 */
using UnityEngine;

public class ShowPageCutscene : Cutscene
{
	public int pageId;
	public FlyingPage pageScript;
	
	public ShowPageCutscene( GameBinaryReader reader ) : base( reader )
	{
		this.pageId = reader.ReadInt32();
	}
	
	public override void Start ()
	{
		IsPlaying = true;
		this.pageScript = AdventureScene.Instance.gameUI.pageScript;
		this.pageScript.SetPageVisible( true, this.pageId );
	}
	
	public override bool Update ()
	{
		if( IsPlaying )
		{
			// Status is polled on each Update.
			IsPlaying = pageScript.Status;
		}
		
		return base.Update ();
	}
}
