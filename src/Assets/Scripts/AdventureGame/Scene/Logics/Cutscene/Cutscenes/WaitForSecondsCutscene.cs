/*
 * Runs for a stored number of seconds from Start, unless synchronization ends it sooner.
 */
using UnityEngine;

public class WaitForSecondsCutscene : SynchronizedCutscene
{
	public float interval; 
	protected float endTime;
	
	public WaitForSecondsCutscene( GameBinaryReader reader ) : base( reader )
	{
		this.interval = reader.ReadSingle();
	}
	
	public override void Start ()
	{
		base.Start ();
		// For example, started at time 10 with interval 2.5, it ends on the first Update at 12.5
		// or later.
		endTime = Time.time + this.interval;
	}
	
	public override bool Update ()
	{
		if( this.IsPlaying )
		{
			IsPlaying = ( Time.time < this.endTime );
		}
		
		return base.Update ();
	}
}
