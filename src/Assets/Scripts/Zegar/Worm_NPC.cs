/*
 * Drives a worm that periodically appears at one of the scene's unlocked holes, or at a fourth
 * valley spot once every hole is locked. A SimpleTimer polled in Update fires OnShowTick, which
 * places the worm and plays Show. Animation events added by BuildEvents then chain Show into Idle,
 * Idle three times into Hide, and Hide into hidden, which rearms the timer. The scene and the
 * cuckoo call in to rearm the timer or force a hide, OnTryToCatch speeds the hide up, and the
 * AdventureManager variable "RobakDziura" carries the current hole plus one while the worm is out.
 */
using UnityEngine;

public class WormNPC : AdventureNPC {

	// clip names
	const string CLIP_SHOW = "Show";
	const string CLIP_IDLE = "Idle";
	const string CLIP_HIDE = "Hide";


	public ZegarScene		Scene;
	public CuckooNPC		Cuckoo;


	// in idle loop worm behaves 3 times and then is hidden
	const int CLIP_IDLE_LOOP_TIMES = 3;
	/// <summary>
	/// Counts finished Idle plays since Show ended; it is reset both when Show finishes and before
	/// hiding.
	/// </summary>
	int m_iClipIdleLoopCounter = 0;

	public GameObject Worm;
	public GameObject[] Holes;

	/// <summary>
	/// Published as RobakDziura = index + 1, so the valley reads as 4, and OnHideClipFinished sets
	/// it back to 0.
	/// </summary>
	int m_iCurrentHole;				// 0,1,2 hole index, 3 valley



	public enum WormState {
		SHOWED_AND_IDLE,	// showed and playes idle animation atm
		SHOWING,			// playes show clip atm
		HIDING,				// playes hide clip atm
		HIDDEN				// invisible
	}


	/// <summary>
	/// Read only by IsPossibleToPeck; playback itself is driven by the Animation component and its
	/// events.
	/// </summary>
	WormState m_WormState = WormState.HIDDEN;


	/// <summary>
	/// Both are overwritten in OnEnter from the Hide clip's speed, the fast one at 1.3 times it;
	/// these initial values apply only before OnEnter.
	/// </summary>
	float m_fOriginalHideSpeed = 1.0f;
	float m_fSpeedUpHideSpeed = 2.0f;

	// internal timer that makes worm show
	SimpleTimer m_WormTimer = new SimpleTimer();

	/// <summary>
	/// Appends one event at the very end of each clip, which Unity delivers by calling the named
	/// method. ClampForever keeps each clip on its last frame instead of resetting. Each call adds
	/// another event, so calling it twice makes each handler fire twice per clip.
	/// </summary>
	public void BuildEvents()
	{
		// build show clip event and add it to clip
		Animation anim = this.GetComponent<Animation>();
		AnimationClip showClip = anim.GetClip( CLIP_SHOW );

		AnimationEvent showEvent = new AnimationEvent();
		showEvent.functionName = "OnShowClipFinished";
		showEvent.time = showClip.length;

		showClip.wrapMode = WrapMode.ClampForever;

		showClip.AddEvent( showEvent );
		// ---

		// build idle clip event and add it to clip
		anim = this.GetComponent<Animation>();
		AnimationClip idleClip = anim.GetClip( CLIP_IDLE );

		AnimationEvent idleEvent = new AnimationEvent();
		idleEvent.functionName = "OnIdleClipFinished";
		idleEvent.time = idleClip.length;

		idleClip.wrapMode = WrapMode.ClampForever;

		idleClip.AddEvent( idleEvent );
		// ---

		// build hide clip event and add it to clip
		anim = this.GetComponent<Animation>();
		AnimationClip hideClip = anim.GetClip( CLIP_HIDE );

		AnimationEvent hideEvent = new AnimationEvent();
		hideEvent.functionName = "OnHideClipFinished";
		hideEvent.time = hideClip.length;

		hideClip.wrapMode = WrapMode.ClampForever;

		hideClip.AddEvent( hideEvent );
		// ---
	}



	// ---------------------------------------

	protected override void Awake()
	{
		base.Awake();

		this.BuildEvents();
		

		// The first show comes 4 to 5.5 seconds after Awake, but only if the cuckoo is not at its
		// branch.
		this.GenerateNextShowTick( false, 3.0f );
		
	}

	public override void Update()
	{		
		base.Update();

		// The timer is disabled on its tick, so each scheduling gives at most one show; a tick
		// skipped because the cuckoo is at the branch is not rescheduled here.
		if( m_WormTimer.Tick() )
		{
			// don't care anymore
			m_WormTimer.Enabled = false;

            if(!Cuckoo.IsAtBranch())
			    this.OnShowTick();
		}
	}

	// ---------------------------------------

	void PlayShowClip()
	{
		// Hole 0 is stored as 1 and the valley (3) as 4.
		AdventureManager.Instance.SetVariable( "RobakDziura", m_iCurrentHole + 1 );

		this.SetState( WormState.SHOWING );

		var npc = GetComponent<AdventureNPC>();
		npc.SetVisible(true, true);

		var anim = this.GetComponent<Animation>();
		// Rewind resets clip times so Show starts from its first frame even if it ran before.
		anim.Rewind();
		anim.Play( CLIP_SHOW );	
		
	}

	void PlayIdleClip()
	{
		this.SetState( WormState.SHOWED_AND_IDLE );


		var anim = this.GetComponent<Animation>();
		anim.Rewind();
		anim.Play( CLIP_IDLE );
		
	}

	void PlayHideClip()
	{
		this.SetState( WormState.HIDING );


		var anim = this.GetComponent<Animation>();
		anim.Rewind();
		// Restores normal speed, since PlayHideClipSpeedUp may have left the Hide state at the
		// faster speed.
		anim[CLIP_HIDE].speed = m_fOriginalHideSpeed;
		anim.Play( CLIP_HIDE );
		
	}

	void PlayHideClipSpeedUp(float time) // playes hide animation with 0.3 faster speed than normal.
	{
		this.SetState( WormState.HIDING );


		var anim = this.GetComponent<Animation>();
		// Samples Hide at time to set the pose before playing; time comes from OnTryToCatch.
		gameObject.SampleAnimation(anim.GetClip( CLIP_HIDE ), time);
		anim[CLIP_HIDE].speed = m_fSpeedUpHideSpeed;
		anim.Play( CLIP_HIDE );

		
	}

	public void OnShowClipFinished()
	{
		m_iClipIdleLoopCounter = 0;

		this.PlayIdleClip();
	}

	/// <summary>
	/// Counter values 1 and 2 replay Idle, and 3 resets the counter and starts Hide, so Idle plays
	/// three times per appearance.
	/// </summary>
	public void OnIdleClipFinished()
	{
		m_iClipIdleLoopCounter++;

		if( m_iClipIdleLoopCounter < CLIP_IDLE_LOOP_TIMES )
		{
			this.PlayIdleClip();
		}
		else
		{
			m_iClipIdleLoopCounter = 0;

			this.PlayHideClip();
		}
	}

	/// <summary>
	/// Ends one appearance and schedules the next with the default 4 to 5.5 second delay, unless
	/// the cuckoo is at its branch.
	/// </summary>
	void OnHideClipFinished()
	{
		this.SetState( WormState.HIDDEN );

		AdventureManager.Instance.SetVariable( "RobakDziura", 0 );

		var npc = GetComponent<AdventureNPC>();
		npc.SetVisible(false, true);

		this.GenerateNextShowTick();
	}

	// called when all holes are locked
	public void OnAllHolesLocked()
	{
		// force skips the branch check, and the delay becomes 11.5 to 13 seconds (10.5 + 1 up to
		// 10.5 + 2.5).
		this.GenerateNextShowTick( true, 10.5f );
	}

	/// <summary>
	/// Float Random.Range returns a value in [minTime + 1, minTime + 2.5], e.g. the default 3 gives
	/// 4 to 5.5 seconds. Without force, nothing is scheduled while the cuckoo is at its branch.
	/// </summary>
	void GenerateNextShowTick( bool force = false, float minTime = 3.0f )
	{
		if( !Cuckoo.IsAtBranch() || force )
        {
		    m_WormTimer.SetPeriod( Random.Range( minTime + 1.0f, minTime + 2.5f ) );
            
		    // run timer
		    m_WormTimer.Enabled = true;
        }
	}

	/// <summary>
	/// GetRandomUnlockedHole returns -1 once every hole is locked, and the worm then uses the
	/// valley. That spot needs the left cone released: if it is not, only the release clip plays
	/// here, and the worm appears when the scene later calls OnLeftConePushed.
	/// </summary>
	void OnShowTick()
	{
		m_iCurrentHole = Scene.GetRandomUnlockedHole();

		// special case
		if( m_iCurrentHole == -1 )
		{
			m_iCurrentHole = 3;	// set it to 3 which means valley

			if( !Scene.IsLeftConeReleased() )
			{			
				Scene.PlayLeftConeReleaseClip();
			}
			else
			{				
				PlaceAndShowWorm();
			}
		}
		else
		{
			this.SetPositionAtHole( m_iCurrentHole );
	
			this.PlayShowClip();
		}
	}

	void PlaceAndShowWorm()
	{		
		this.SetPositionAtHole( m_iCurrentHole );		
		PlayShowClip();		
	}

	// called from scene when left cone is released
	public void OnLeftConePushed()
	{
		PlaceAndShowWorm();
	}

	/// <summary>
	/// Holes needs at least four entries, with index 3 for the valley; localPosition is copied,
	/// which matches placement only when Worm and the hole share a parent space.
	/// </summary>
	void SetPositionAtHole( int iHoleIndex )
	{
		Worm.transform.localPosition = Holes[ iHoleIndex ].transform.localPosition;
	}

	/// <summary>
	/// Reacts only when the locked hole is the one in use; the hide ends through
	/// OnHideClipFinished, which rearms the timer.
	/// </summary>
	public void OnLockHoleForWormShowing( int which )
	{
		// compare 
		if( m_iCurrentHole == which )	// continue the same as when we hide normally
		{
			// don't care anymore
			m_WormTimer.Enabled = false;

			this.PlayHideClip();
		}
	}

	void SetState( WormState state )
	{
		m_WormState = state;
	}

	/// <summary>
	/// The worm must be at the valley in any state except HIDDEN.
	/// </summary>
	public bool IsPossibleToPeck()
	{
		bool bRet = (m_iCurrentHole == 3);	// must be at valley
		
		bRet &= ( m_WormState == WormState.SHOWING || m_WormState == WormState.SHOWED_AND_IDLE || m_WormState == WormState.HIDING );	// must be showing

		return bRet;
	}

	/// <summary>
	/// If Idle, Show or Hide is playing, the hide restarts sped up: from Show or Hide it samples
	/// Hide at that clip's current time (Show at 0.4 s gives Hide at 0.4 s), and from Idle at 0. If
	/// none is playing, nothing happens.
	/// </summary>
	public void OnTryToCatch(string stringParam, int intParam)
	{
		// manage worm state
		var anim = this.GetComponent<Animation>();

		float amountFromHiding = 0.0f;
		bool tryingCatching = false;

		if( anim.IsPlaying( CLIP_IDLE ) )	// has one sequence
		{
			tryingCatching = true;
		}
		else if( anim.IsPlaying( CLIP_SHOW ) )
		{
			amountFromHiding = anim[ CLIP_SHOW ].time;
			tryingCatching = true;
		}
		else if( anim.IsPlaying( CLIP_HIDE ) )
		{
			amountFromHiding = anim[ CLIP_HIDE ].time;
			tryingCatching = true;
		}

		if( tryingCatching )
		{
			this.PlayHideClipSpeedUp(amountFromHiding);
		}
	}

    /// <summary>
    /// Adds no worm-specific data to the base record, so timer, hole and state are not saved.
    /// </summary>
    public override void Read(GameBinaryReader reader)
    {
        base.Read(reader);
    }

    public override void Write(GameBinaryWriter writer)
    {
        base.Write(writer);
    }

	/// <summary>
	/// The Hide clip's current speed is stored as normal speed and 1.3 times it as fast speed (1.0
	/// gives 1.3); a read made while a sped-up hide is playing would store the faster value. The
	/// worm then starts hidden.
	/// </summary>
	public override int OnEnter(bool play)
	{
		int iRet = base.OnEnter(play);

		var anim = this.GetComponent<Animation>();
		this.m_fOriginalHideSpeed = anim[ CLIP_HIDE ].speed;
		this.m_fSpeedUpHideSpeed = this.m_fOriginalHideSpeed * 1.3f;

		var npc = GetComponent<AdventureNPC>();
		npc.SetVisible( false, true );

		return iRet;
	}

    /// <summary>
    /// Uses the default delay; if IsAtBranch still reports true here, nothing is scheduled.
    /// </summary>
    public void OnCuckooLeaveBranch()
    {
        this.GenerateNextShowTick();
    }

    /// <summary>
    /// force bypasses the branch check, so the worm comes back after 4 to 5.5 seconds even while
    /// the cuckoo is at the branch.
    /// </summary>
    public void OnCatchedByCuckoo()
    {
        this.GenerateNextShowTick(true);
    }
}
