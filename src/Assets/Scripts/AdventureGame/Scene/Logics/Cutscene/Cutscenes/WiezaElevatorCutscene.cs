/*
 * Links a WiezaWinda component, found by GameObject name, to the synchronization handling of the
 * base class.
 */
using UnityEngine;

public class WiezaElevatorCutscene : SynchronizedCutscene {
	
    public WiezaWinda elevator;
	
	public WiezaElevatorCutscene( GameBinaryReader reader ) : base( reader )
	{
		// gameobejct path
        string elevatorName = reader.ReadString();
		
        GameObject elevatorObject = GameObject.Find( elevatorName );
        this.elevator = elevatorObject != null ? elevatorObject.GetComponent<WiezaWinda>() : null;
	}
	
	public override void Start()
	{
		base.Start();
		
		// Keeps playing only if the component was found and base.Start did not end the cutscene;
		// this class never clears IsPlaying later, so ending is left to synchronization.
		if( this.elevator != null && this.IsPlaying )
		{
			this.IsPlaying = true;
		}
		else
		{
			this.IsPlaying = false;
		}
	}

	
	public override void OnSync( bool preSync )
	{
		base.OnSync( preSync );
	}
	
	public override void FinalizeCutscene()
	{
		base.FinalizeCutscene();
	}
}
