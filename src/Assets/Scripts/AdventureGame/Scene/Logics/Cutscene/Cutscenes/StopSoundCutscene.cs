/*
 * Asks SoundSystem to stop a named clip and ends at once; when StopAudioClip returns false, it
 * logs that the sound was not playing.
 */
using UnityEngine;

public class StopSoundCutscene : Cutscene
{
	public string soundName;
	public SoundPlayer player;
	
	public StopSoundCutscene( GameBinaryReader reader ) : base( reader )
	{
		this.soundName = reader.ReadString();
	}
	
	public override void Start ()
	{
		IsPlaying = false;
		
		if( !SoundSystem.Instance.StopAudioClip( this.soundName ) )
		{
			Debug.LogWarning( string.Format("StopSoundCutscene: sound \"{0}\" not currently playing", this.soundName ) );
		}
	}
}
