/*
 * Base for cutscenes that another cutscene can end (sync) and that block until another cutscene
 * lets them go (release). Each link is a cutscene id plus an optional custom event id, which
 * UpdateMode turns into a mode. Start finds the linked cutscenes through Root, then subscribes
 * handlers, or fires at once if the target has already finished. A sync ends this cutscene through
 * OnSync, a release clears IsBlocker through OnRelease, and FinalizeCutscene detaches whatever is
 * still attached.
 */
using UnityEngine;

public class SynchronizedCutscene : Cutscene
{
	public int SyncId;
	public int SyncCustomId;
	
	public int ReleaseId;
	public int ReleaseCustomId;
	
	/// <summary>
	/// Each flag is true while its handler is subscribed, and the Detach methods check it so they
	/// unsubscribe at most once.
	/// </summary>
	public bool SyncAttached;
	public bool ReleaseAttached;
	
	public CutsceneSynchronizationMode SyncMode;
	public CutsceneSynchronizationMode RlsMode;
	
	public Cutscene SyncCutscene;
	public Cutscene ReleaseCutscene;
	
	public SynchronizedCutscene( int id, CutsceneFlags flags, int syncId, int syncCustom, int rlsId, int rlsCutsom ) : base( id, flags )
	{
		this.SyncId = syncId;
		this.SyncCustomId = syncCustom;
		this.ReleaseId = rlsId;
		this.ReleaseCustomId = rlsCutsom;
		UpdateMode();
	}
	
	public SynchronizedCutscene( GameBinaryReader reader ) : base( reader )
	{
		this.SyncId = reader.ReadInt32();
		this.SyncCustomId = reader.ReadInt32();
		this.ReleaseId = reader.ReadInt32();
		this.ReleaseCustomId = reader.ReadInt32();
		UpdateMode();
	}
	
	/// <summary>
	/// For example, a SyncId with SyncCustomId equal to IgonreCustomEvent gives Synchornize (wait
	/// for the finish), and both ids set give SynchronizeCustom (wait for that custom event). A
	/// SyncId equal to IgnoreCutsceneId gives None. The release mode is derived the same way.
	/// </summary>
	protected void UpdateMode()
	{
		if( this.SyncId != Cutscene.IgnoreCutsceneId )
		{
			if( this.SyncCustomId != Cutscene.IgonreCustomEvent )
			{
				this.SyncMode = CutsceneSynchronizationMode.SynchronizeCustom;
			}
			else
			{
				this.SyncMode = CutsceneSynchronizationMode.Synchornize;
			}
		}
		else
		{
			this.SyncMode = CutsceneSynchronizationMode.None;
		}
		
		if( this.ReleaseId != Cutscene.IgnoreCutsceneId )
		{
			if( this.ReleaseCustomId != Cutscene.IgonreCustomEvent )
			{
				this.RlsMode = CutsceneSynchronizationMode.SynchronizeCustom;
			}
			else
			{
				this.RlsMode = CutsceneSynchronizationMode.Synchornize;
			}
		}
		else
		{
			this.RlsMode = CutsceneSynchronizationMode.None;
		}
	}
	
	public override void Start ()
	{
		base.Start();
		FindSyncReleaseCutscenes();
		AttachSyncCutscene();
		AttachRlsCutscene();
        // Only a cutscene that is still playing after both attaches and has a release link becomes
        // a blocker; OnRelease clears the flag again.
        if (IsPlaying && RlsMode != CutsceneSynchronizationMode.None )
        {
            IsBlocker = true;
        }
	}
	
	protected void FindSyncReleaseCutscenes()
	{
		if( this.SyncMode != CutsceneSynchronizationMode.None )
		{
			// A cutscene that was already found is kept, so a restart does not search again.
			if( SyncCutscene == null )
			{
				SyncCutscene = this.Root.FindCutscene( this.SyncId );
			}
		}
		
		if( RlsMode != CutsceneSynchronizationMode.None )
		{
			if( this.ReleaseCutscene == null )
			{
				ReleaseCutscene = this.Root.FindCutscene( this.ReleaseId );
			}
		}
	}
	
	public void AttachSyncCutscene()
	{
		if( SyncCutscene != null )
		{
			if( SyncMode == CutsceneSynchronizationMode.SynchronizeCustom )
			{
				// If the event has already happened, sync at once with preSync true and return
				// without subscribing, so SyncAttached stays false.
				if( Root.HasCustomFinished( this.SyncCutscene, this.SyncCustomId ) )
				{
					this.OnSync( true );
					return;
				}
				
				SyncCutscene.Custom += SyncCutscene_Custom;
			}
			else if( SyncMode == CutsceneSynchronizationMode.Synchornize )
			{
				if( Root.HasCutsceneFinished( this.SyncCutscene ) )
				{
					this.OnSync( true );
					return;
				}
				
				SyncCutscene.Finished += SyncCutscene_Finished;
			}
				
			SyncAttached = true;
		}
	}
	
	public void AttachRlsCutscene()
	{
		if( ReleaseCutscene != null )
		{
			if( RlsMode == CutsceneSynchronizationMode.SynchronizeCustom )
			{
				if( Root.HasCustomFinished(this.ReleaseCutscene, this.ReleaseCustomId ) )
				{
					this.OnRelease(true);
					return;
				}
				
				ReleaseCutscene.Custom += ReleaseCutscene_Custom;
			}
			else if( RlsMode == CutsceneSynchronizationMode.Synchornize )
			{
				if( Root.HasCutsceneFinished( this.ReleaseCutscene ) )
				{
					this.OnRelease(true);
					return;
				}
				
				ReleaseCutscene.Finished += ReleaseCutscene_Finished;
			}
			
			ReleaseAttached = true;
		}
	}
	
	void ReleaseCutscene_Custom(Cutscene id, int customEvent)
	{
		// Custom events with other ids are ignored, so the handler stays attached until the
		// matching one arrives.
		if( customEvent == this.ReleaseCustomId )
		{
			DetachReleaseCutscene();
			OnRelease( false );
		}
	}

	void ReleaseCutscene_Finished (Cutscene cut)
	{
		DetachReleaseCutscene();
		OnRelease( false );
	}
	
	void SyncCutscene_Custom(Cutscene id, int customEvent)
	{
		if( customEvent == this.SyncCustomId )
		{
			DetachSyncCutscene();
			OnSync( false );
		}
	}

	void SyncCutscene_Finished (Cutscene cut)
	{
		DetachSyncCutscene();
		OnSync( false );
	}
	
	public virtual void OnRelease( bool preRls )
	{
		IsBlocker = false;
	}
	
	public virtual void OnSync( bool preSync )
	{
		IsPlaying = false;
	}
	
	public void DetachSyncCutscene()
	{
		if( this.SyncAttached )
		{
			// Picks the event to unhook by SyncCustomId, which agrees with the mode chosen in
			// AttachSyncCutscene whenever SyncAttached is set.
			if( this.SyncCustomId != Cutscene.IgonreCustomEvent )
			{
				SyncCutscene.Custom -= SyncCutscene_Custom;
			}
			else
			{
				SyncCutscene.Finished -= SyncCutscene_Finished;
			}
				
			SyncAttached = false;
		}
	}
	
	public void DetachReleaseCutscene()
	{
		if( this.ReleaseAttached )
		{
			if( RlsMode == CutsceneSynchronizationMode.SynchronizeCustom )
			{
				ReleaseCutscene.Custom -= ReleaseCutscene_Custom;
			}
			else
			{
				ReleaseCutscene.Finished -= ReleaseCutscene_Finished;
			}	
			
			ReleaseAttached = false;
		}
	}
	
	public override void FinalizeCutscene ()
	{
		this.DetachSyncCutscene();
		this.DetachReleaseCutscene();
	}
}
