/*
 * Plays a named clip through SoundSystem, and when wait is set, keeps running until the player
 * raises SoundPlayerFinished. Sync, Stop and finalization unhook that handler, and sync or Stop
 * also halt the clip if it was still counted as playing.
 */
using UnityEngine;

public class SoundCutscene : SynchronizedCutscene
{
	public string soundName;
	public SoundPlayer player;
	public bool wait;
	
	public SoundSystem.SoundPlayFlags soundFlags;
	
	public SoundCutscene( GameBinaryReader reader ) : base( reader )
	{
		this.soundName = reader.ReadString();
		this.wait = reader.ReadBoolean();
		this.soundFlags = (SoundSystem.SoundPlayFlags)reader.ReadInt32();
		// A zero flag value falls back to Sfx.
		if( soundFlags == SoundSystem.SoundPlayFlags.None )
		{
			this.soundFlags = SoundSystem.SoundPlayFlags.Sfx;
		}
	}
	
	public override void Start ()
	{
		base.Start();
		this.player = SoundSystem.Instance.PlayAudioClip( soundFlags, soundName );
		if( this.wait )
		{
			IsPlaying = player.IsPlaying;
			if( IsPlaying )
			{
				// The handler is subscribed only while the clip is actually running, so a clip
				// that ended at once leaves no handler behind.
				player.SoundPlayerFinished += new SoundPlayerFinishedEventHandler( player_SoundPlayerFinished );
			}
		}
		else
		{
			IsPlaying = false;
		}
	}

	void player_SoundPlayerFinished (SoundPlayer source)
	{
		player.SoundPlayerFinished -= player_SoundPlayerFinished;
		IsPlaying = false;
	}

    //zabezpiecze sie w przypfaku, gdy syncronizacja nastapi po zakonczeniu
    //a `wait` nie precyzuje kiedy sound powinien zostac zatrzymany
    public override void OnSync( bool preSync )
    {
        // IsPlaying is read before base.OnSync clears it, so the clip is stopped only if it had
        // not finished yet.
        bool f = IsPlaying;
        base.OnSync( preSync );
        player.SoundPlayerFinished -= player_SoundPlayerFinished;
        if( f )
        {
            player.Stop( true );
        }
    }

    public override void  Stop()
    {
        bool f = IsPlaying;
        base.Stop();
        player.SoundPlayerFinished -= player_SoundPlayerFinished;

        if( f )
        {
            player.Stop( true );
        }
    }
	
	public override void FinalizeCutscene ()
	{
		base.FinalizeCutscene ();
		player.SoundPlayerFinished -= player_SoundPlayerFinished;
	}
}
