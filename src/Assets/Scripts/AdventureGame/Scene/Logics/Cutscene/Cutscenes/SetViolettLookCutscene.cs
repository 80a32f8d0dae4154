/*
 * Applies a stored look, read as an int and cast to the enum, through AdventureScene and finishes
 * at once.
 */
using UnityEngine;
using Violett.Core.Environment;

public class SetViolettLookCutscene : Cutscene
{
	public ViolettNPCConfigurableLook look;
	
	public SetViolettLookCutscene( GameBinaryReader reader ) : base( reader )
	{
		this.look = (ViolettNPCConfigurableLook)reader.ReadInt32();
	}
	
	public override void Start ()
	{	
		IsPlaying = false;
		AdventureScene.Instance.SetViolettLook( this.look );
	}
}
