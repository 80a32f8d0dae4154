/*
 * Plays a random avatar animation id from 55 to 58, since the integer Random.Range excludes 59.
 */
using System;
using UnityEngine;

public class ViolettRandomTalkCutscene : AvatarAnimationCutscene
{
	
	public ViolettRandomTalkCutscene( GameBinaryReader reader ) : base( reader )
	{

	}
	
	public override void SetupAnimation ()
	{
		animationId = UnityEngine.Random.Range( 55, 59 );
	}
	
}
