/*
 * Drives the working ant through its errand loop. After a short break it leaves the hole and walks
 * path clips played by WorkingAntPositionAnimations. It picks up a stalk or the cork when
 * WorkingAntCollision reports one, turns around in place, and drops its load on return to the
 * hole. Progress lives in V_PRACUJACA_ANT_STAN, packed as stalk count in bits 0–7, carried item in
 * bits 8–15 and last path clip id in bits 16–23, and OnEnter rebuilds the ant from it. Update runs
 * the break, the 180-degree turn and the timer that re-enables the object after a turn.
 */
using UnityEngine;

public class WorkingAntNPC : ZegarAnt {

	/// <summary>
	/// Item in the ant's hands. Its int value is stored in bits 8–15 of V_PRACUJACA_ANT_STAN, so
	/// reordering members changes what a saved value means.
	/// </summary>
	public enum AntStuff
	{
		NOTHING,
		STALK,
		CORK
	};
	/// <summary>
	/// Serves as the position clips' speed multiplier and as the length in seconds of both the
	/// break before leaving the hole and each turn.
	/// </summary>
	public const float _WALK_ANIMATIONS_SPEED = 2f;

	public SoundPlayer TuptSound;
	public Clock Zegar;
	
	private bool m_bHoleUnlocked;
	private bool m_bAntMissionStalksPresent;
	private bool m_bAntMissionCorkPresent;

	private const int _STALKS_NO = 4;
	public GameObject CorkAtBranch;
	public GameObject CorkAtHole;
	public GameObject CorkAtHoleCollider;

	public GameObject[] StalksAtScene;

	private bool m_bPositionAnimationsPausedOnStart;

	/// <summary>
	/// Starts true, so the ant is hidden until ShowAnt runs; ShowAnt and HideAnt keep this flag in
	/// step with visibility.
	/// </summary>
	private bool m_bAntHidden = true;
	/// <summary>
	/// Fires once, one second after EndAntRotation restarts it; Update then re-enables the object
	/// disabled in StartAntRotation.
	/// </summary>
	private SimpleTimer m_ColliderEnableTimer = new SimpleTimer(1.0f, SimpleTimer.TimerType.ONCE);

	public SoundPlayer QuarrelSound;
	public WorkingAntPositionAnimations PositionAnimations;

	public GameObject RotationLayer;
	private int m_StalksCounter;

	/// <summary>
	/// Delay before GoOutOfHole; StartLittleBreakTimer arms it and Update polls it.
	/// </summary>
	private SimpleTimer LittleBreak = new SimpleTimer();

	/// <summary>
	/// Index of the locking ant just met, or -1. While set, the scene is told when the turn starts
	/// and ends; EndAntRotation clears it.
	/// </summary>
	private int m_LockingAntEncounteredIndex = -1;

	private AntStuff m_Stuff;

	private Quaternion Rot0 = Quaternion.Euler (0, 0, 0);
	private Quaternion Rot180 = Quaternion.Euler (0, 180, 0);

	/// <summary>
	/// Turn state: while enabled, Update advances CurrentRotationTime from 0 to RotationTime and
	/// slerps RotationLayer between 0 and 180 degrees.
	/// </summary>
	private bool m_RotationEnabled;
	private float RotationTime = _WALK_ANIMATIONS_SPEED;
	private float CurrentRotationTime;

	public WorkingAntNPC() : base(AntType.WORKING_ANT)
	{
	}
	
	public int StalksCounter {
		get { return m_StalksCounter; }
	}

	// ---------------------------------------------------------------------------
	// Enter / Leave / other working functions:
	// ---------------------------------------------------------------------------

	private void ShowAnt()
	{
		m_bAntHidden = false; 
		SetVisible (true);
		TuptSound.Play();
	}
	
	private void HideAnt()
	{
		TuptSound.Stop( true );
		m_bAntHidden = true;
		SetVisible( false );
	}

	/// <summary>
	/// True once four stalks are counted. OnCorkEncountered needs it before the cork can be taken,
	/// and at the end of path 3-6 it chooses 6-8 over 6-5.
	/// </summary>
	public bool AreAllStalksTransportedToHole()
	{
		return m_StalksCounter >= _STALKS_NO;
	}

	/// <summary>
	/// Reached when path 01 ends walking backward. Stops all clips, hides the ant and drops what it
	/// carries; dropping the cork also writes the two mission variables. Another trip is scheduled
	/// only while stalks or the cork remain to fetch, otherwise the break timer is disabled.
	/// </summary>
	public void OnAntBackToHole()
	{
		MeshAnimations.StopAllClips();
		PositionAnimations.StopAnimation();

		HideAnt();

		if (CarryingStuff == AntStuff.STALK)
		{
			LeaveStalkAtHole();
		}
		else if (CarryingStuff == AntStuff.CORK)
		{
			LeaveCorkBeforeHole ();
			
			AdventureManager.Instance.SetVariable( (int)ZegarekVariables.V_3_ANT_MISJA, (int)ZegarekVariablesEnum._3_KOMUNIKAT_LOCK_6_ZATKAJ_KORKIEM );
			AdventureManager.Instance.SetVariable( (int)ZegarekVariables.V_3_ANT_POWIEDZ_O_KLAPCE, 1 );
		}

		if (AreAntMissionStalksPresent () || IsAntMissionCorkPresent ())		//jesli sa igly do przyniesienia LUB jest korek do przyniesienia, to zlecam
		{
			StartLittleBreakTimer();
		}
		else
		{
			LittleBreak.Disable();
		}
	}

	private void StartLittleBreakTimer()
	{
		LittleBreak.SetPeriod( _WALK_ANIMATIONS_SPEED );	// wait some time, until the animation(s) end (animation speed is fixed, so the timer is excluded)
		LittleBreak.Enabled = true;
	}

	/// <summary>
	/// Both parameters are ignored; OnEnter also calls this to schedule leaving the hole.
	/// </summary>
	public void OnCorkReleased( string stringParam, int intParam )
	{
		StartLittleBreakTimer();

	}

	/// <summary>
	/// Moves the cork from the branch to the ant. The setter stores CORK in the state variable,
	/// then OnLockingHoleCorkTaken resumes the walk and updates the mission variables.
	/// </summary>
	private void TakeCork()
	{
		CorkAtBranch.SetActive (false);
		CorkAtAnt.SetActive (true);

		CarryingStuff = AntStuff.CORK;

		OnLockingHoleCorkTaken();
	}
	
	private void LeaveCorkBeforeHole()
	{
		CorkAtAnt.SetActive (false);
		AdventureScene.Instance.SetObjectActive (CorkAtHole, true);

		CarryingStuff = AntStuff.NOTHING;
	}
	
	/// <summary>
	/// Sets the stalk's named variable to 3, hides the scene stalk, shows the carried one, and
	/// stores the incremented count in bits 0–7. The name is built from the 0-based index:
	/// whichStalk 2 gives Igla3_Zegar.
	/// </summary>
	private void TakeStalk( int whichStalk )
	{
		string variableWatchName = "Igla" + (whichStalk + 1).ToString() + "_Zegar";
		AdventureManager.Instance.SetVariable( variableWatchName, 3 );



		StalksAtScene[ whichStalk ].SetActive (false);		
		StalkAtAnt.SetActive (true);
		CarryingStuff = AntStuff.STALK;

		m_StalksCounter++;
		UpdateStalksNoVariable();
	}

	private void LeaveStalkAtHole()
	{
		StalkAtAnt.SetActive (false);

		CarryingStuff = AntStuff.NOTHING;
	}
	
	/// <summary>
	/// Ignored while anything is carried, so only one stalk is held at a time. Taking the stalk
	/// with index 3 also releases the clock's right cone and plays its release clip.
	/// </summary>
	public void OnStalkEncountered( int which )
	{
		if (CarryingStuff == AntStuff.NOTHING)
		{
			TakeStalk( which );

			if (which == 3)
			{
				Zegar.OnRightConeReleased();
				Scene.PlayRightConeReleaseClip();
			}

			if (which != 0)	// nie rotujemy gdy pierwsza igla
			{
				StartAntRotation();
			}
		}
	}

	private void InvertDirection()
	{
		PositionAnimations.InvertDirection();
	}
	
	/// <summary>
	/// The setter writes the new value into bits 8–15 of the state variable each time. Assigning
	/// m_Stuff directly, as OnEnter does, skips that write.
	/// </summary>
	public AntStuff CarryingStuff
	{
		set { m_Stuff = value;
			UpdateStuffVariable();
		}
		get { return m_Stuff; }
	}

	/// <summary>
	/// Pauses the walk and starts the turn that Update animates. The object stays disabled until
	/// one second after EndAntRotation.
	/// </summary>
	public void StartAntRotation()
	{
		if (m_LockingAntEncounteredIndex != -1)
		{
			Scene.OnWorkingAntRotationStarted( m_LockingAntEncounteredIndex );
		}

		PositionAnimations.Pause();

		CurrentRotationTime = 0.0f;
		m_RotationEnabled = true;
		SetObjectEnabled( false );
	}
	
	/// <summary>
	/// Runs after the turn completes. The walk resumes with the direction inverted and the current
	/// clip keeping its time, so the ant walks back from where it stopped. The collider timer then
	/// restarts.
	/// </summary>
	private void EndAntRotation()
	{
		PositionAnimations.Resume();

		PositionAnimations.InvertDirectionAfterCollisionWithAnt();
		
		if (m_LockingAntEncounteredIndex != -1)
		{
			Scene.OnWorkingAntRotationFinished( m_LockingAntEncounteredIndex );
			m_LockingAntEncounteredIndex = -1;
		}

		m_ColliderEnableTimer.Restart();
	}

	/// <summary>
	/// Remembers which locking ant was met so the scene is notified when the turn starts and ends.
	/// </summary>
	public void OnLockingAntEncountered( int whichAnt )
	{
		m_LockingAntEncounteredIndex = whichAnt;

		QuarrelSound.Play();

		StartAntRotation();
	}

	/// <summary>
	/// Id 5 picks up the cork only with all four stalks counted and empty hands, then enables the
	/// collider of the cork at the hole. Id 6 drops the cork, pauses the path and plays the idle
	/// clip.
	/// </summary>
	public void OnCorkEncountered( int which )
	{
		if (which == 5)	//korek w dziupli
		{
			if (AreAllStalksTransportedToHole() && (CarryingStuff == AntStuff.NOTHING))
			{
				TakeCork ();
				AdventureScene.Instance.SetObjectCollider (CorkAtHoleCollider, true);
			}
		}
		else if(which == 6)	//punkt layout 6 - do niego dochodzi praca wtedy, gdy pracuca blokuje lockingowi wejscie do dziupli
		{
			LeaveCorkBeforeHole();
			PositionAnimations.Pause();
			MeshAnimations.PlayIdleClip ();
		}
	}

	/// <summary>
	/// Resumes walking and records in the mission variable that the ant holds the cork;
	/// IsAntMissionCorkPresent returns false from then on.
	/// </summary>
	public void OnLockingHoleCorkTaken()
	{
		PositionAnimations.Resume();

		AdventureManager.Instance.SetVariable( (int)ZegarekVariables.V_3_ANT_MISJA, (int)ZegarekVariablesEnum._3_WIADOMOSC_ANT_Z_KORKIEM_TRZYMAM );
		AdventureManager.Instance.SetVariable( (int)ZegarekVariables.V_3_ANT_POWIEDZ_O_KLAPCE, 1 );	
	}
	
	public void OnTryRepairSave()
	{
	}

	private void GoOutOfHole()
	{
		ShowAnt();
		
		MeshAnimations.PlayWalkClip();
		PositionAnimations.PlayPath01Clip();
	}

	/// <summary>
	/// Resumes a saved trip on the path clip with that id; the id-to-clip mapping is in
	/// PlayClipWithId.
	/// </summary>
	private void ContinueWalking( int PositionAnimation )
	{
		ShowAnt();
		
		MeshAnimations.PlayWalkClip();
		PositionAnimations.PlayClipWithId( PositionAnimation );
	}
	
	// ---------------------------------------------------------------------------
	// Overrides:
	// ---------------------------------------------------------------------------
	
	override public void Update()
	{
		base.Update();
		
		// The break runs once: it is disabled before the ant leaves the hole.
		if (LittleBreak.Tick())
		{
			LittleBreak.Enabled = false;
			GoOutOfHole();
		}

		if (m_RotationEnabled)
		{
			// With RotationTime 2 and frames of 0.5 s, the fraction goes 0.25, 0.5, 0.75, 1, so a
			// forward turn reaches 180 degrees on the fourth frame. Backward turns go 180 to 0.
			// With neither direction, time still runs but the layer is not moved.
			CurrentRotationTime += Time.deltaTime;
			bool finished = false;
			if (CurrentRotationTime >= RotationTime)
			{
				finished = true;	// end timer
				CurrentRotationTime = RotationTime;	// but make sure it doesn't go any further
			}

			if (PositionAnimations.IsForward ())
			{
				RotationLayer.transform.localRotation = Quaternion.Slerp( Rot0, Rot180, CurrentRotationTime / RotationTime );
			}
			else if (PositionAnimations.IsBackward ())
			{
				RotationLayer.transform.localRotation = Quaternion.Slerp( Rot180, Rot0, CurrentRotationTime / RotationTime );
			}

			if (finished)
			{
				m_RotationEnabled = false;
				OnRotationClipFinished();
			}
		}

		// Ends the post-turn delay by re-enabling the object.
		if (m_ColliderEnableTimer.Tick())
		{
			m_ColliderEnableTimer.Enabled = false;
			SetObjectEnabled( true );
		}	

	}
	
	/// <summary>
	/// Update calls this when the slerp completes; the base handler runs before the turn is
	/// finished.
	/// </summary>
	override public void OnRotationClipFinished()
	{
		base.OnRotationClipFinished();
		
		EndAntRotation();
	}

	/// <summary>
	/// Sets the facing instantly, with no slerp; PlayPath01Clip and the backward end of path 7-6
	/// use these.
	/// </summary>
	public void Rotation180()
	{
		RotationLayer.transform.localRotation = Quaternion.Euler(0, 180, 0);
	}

	public void Rotation0()
	{
		RotationLayer.transform.localRotation = Quaternion.Euler (0, 0, 0);
	}

	public bool IsSomethingCarried()
	{
		return m_Stuff != AntStuff.NOTHING;
	}

	public bool IsCorkCarried()
	{
		return m_Stuff == AntStuff.CORK;
	}

	/// <summary>
	/// Resumes walking; both parameters are ignored.
	/// </summary>
	public void OnTransportedCorkTaken( string stringParam, int intParam )
	{
		MeshAnimations.PlayWalkClip();

		PositionAnimations.Resume();
	}

	/// <summary>
	/// After the base data, writes a fixed sequence of int, three bools, int, two bools, float and
	/// int, all zero or false. Read consumes and discards the same sequence, so both methods must
	/// change together.
	/// </summary>
	override public void Write( GameBinaryWriter writer )
	{
		base.Write( writer );
		
		bool holdsSomething = false;
		float currentTime = 0.0f;
		int currentClipId = 0;
		
		writer.Write (currentClipId);
		writer.Write (holdsSomething);
		writer.Write (holdsSomething);
		writer.Write (holdsSomething);

		writer.Write (currentClipId);

		writer.Write( holdsSomething );
		writer.Write( holdsSomething );

		writer.Write( currentTime );
		writer.Write( currentClipId );
	}
	
	override public void Read( GameBinaryReader reader )
	{
		base.Read( reader );

		reader.ReadInt32();
		reader.ReadBoolean ();
		reader.ReadBoolean ();
		reader.ReadBoolean();
		
		reader.ReadInt32 ();

		reader.ReadBoolean();
		reader.ReadBoolean();
		reader.ReadSingle ();

		reader.ReadInt32();
	}

	/// <summary>
	/// Rebuilds the ant after the scene is entered. The base call first deactivates both carried
	/// props, and the one being carried is reactivated further down.
	/// </summary>
	override public int OnEnter( bool play)
	{
		int variable = base.OnEnter(play);	
		
		int tempVariable = AdventureManager.Instance.GetVariable((int)ZegarekVariables.V_PRACUJACA_ANT_STAN);

		// Example: 0x00090102 unpacks to count 2, stuff 1 (STALK) and last clip 9 (path 7-4). The
		// count is then recomputed from the four needle variables that equal 3.
		m_StalksCounter = (tempVariable & 0xFF);
		m_Stuff = (AntStuff) ((tempVariable & 0xFF00) >> 8);
        int lastUsedAnimationId = (tempVariable & 0xFF0000) >> 16;

		// sprawdz czy nie zostaly jakies muzyczne igly, ktore ant niosac mogl zostawic nie zaliczone
		// (bo jako pierwsze zaliczane sa dobierane nuty jako kontakty w ramach punktow layoutu)
		m_StalksCounter = 0;
		if (AdventureManager.Instance.GetVariable((int)ZegarekVariables.V_2_IGLA_1_ANT) == 3)
		{
			m_StalksCounter++;
		}
		if (AdventureManager.Instance.GetVariable((int)ZegarekVariables.V_2_IGLA_2_ANT) == 3)
		{
			m_StalksCounter++;
		}
		if (AdventureManager.Instance.GetVariable((int)ZegarekVariables.V_2_IGLA_3_ANT) == 3)
		{
			m_StalksCounter++;
		}
		if (AdventureManager.Instance.GetVariable((int)ZegarekVariables.V_2_IGLA_4_ANT) == 3)
		{
			m_StalksCounter++;
		}


		if (m_bAntHidden)
		{
			HideAnt();
		}
		else
		{
			ShowAnt();
		}

		// Leaves the object disabled while a turn or the post-turn delay is still pending.
		bool enableObject = !(m_RotationEnabled || m_ColliderEnableTimer.Enabled);
		SetObjectEnabled (enableObject);	// if enabled, it does nothing, so we can always assume to be in this state
		
		if (m_Stuff == AntStuff.CORK)
		{
			CorkAtAnt.SetActive (true);
		}
		else if (m_Stuff == AntStuff.STALK)
		{
			StalkAtAnt.SetActive (true);
		}

		// Hides scene stalks 0 to m_StalksCounter-1 by index.
		for (int i = 0; i < m_StalksCounter; ++i)
		{
			AdventureItem stalk = StalksAtScene[i].GetComponent<AdventureItem>();
			
			if (stalk != null)
			{
				stalk.SetVisible(false);
			}
		}

		if (m_bPositionAnimationsPausedOnStart)
		{
			PositionAnimations.Pause();
		}

		// Resumes only with the hole unlocked and a stalk or the cork left to fetch. A saved id of
		// 0 (path 01, or no id stored yet) leaves the hole again after the break; any other id
		// resumes walking on that path.
		if (IsHoleUnlocked() && (AreAntMissionStalksPresent() || IsAntMissionCorkPresent()) )
		{
			if (lastUsedAnimationId == 0)
			{
				OnCorkReleased( string.Empty, 0 );
			}
			else
			{
				ContinueWalking( lastUsedAnimationId );
			}
		}
		else
		{
			HideAnt();
		}

		return variable;
	}

	/// <summary>
	/// Keeps bits 8–30 and replaces bits 0–7 with the count: 0x00090201 with count 2 becomes
	/// 0x00090202. The mask also clears bit 31.
	/// </summary>
	private void UpdateStalksNoVariable()
	{
		int tempVariable = AdventureManager.Instance.GetVariable((int)ZegarekVariables.V_PRACUJACA_ANT_STAN);
		tempVariable &= 0x7FFFFF00;	// zeruj wszystko co nie jest licznikiem igiel
		tempVariable |= m_StalksCounter;

		AdventureManager.Instance.SetVariable((int)ZegarekVariables.V_PRACUJACA_ANT_STAN, tempVariable);
	}
	
	/// <summary>
	/// Same pattern for bits 8–15: CORK (2) puts 0x0200 in that byte.
	/// </summary>
	private void UpdateStuffVariable()
	{		
		int tempVariable = AdventureManager.Instance.GetVariable((int)ZegarekVariables.V_PRACUJACA_ANT_STAN);
		tempVariable &= 0x7FFF00FF;	// zeruj wszystko co nie jest przedmiotem ktory niesia
		tempVariable |= ((int)m_Stuff << 8);
		
		AdventureManager.Instance.SetVariable((int)ZegarekVariables.V_PRACUJACA_ANT_STAN, tempVariable);
	}

	/// <summary>
	/// Same pattern for bits 16–23; each PlayPath method calls it with its clip's id.
	/// </summary>
	public void UpdatePositionAnimationVariable( int id )
	{
		int tempVariable = AdventureManager.Instance.GetVariable((int)ZegarekVariables.V_PRACUJACA_ANT_STAN);
		tempVariable &= 0x7F00FFFF;	// zeruj wszystko co nie jest ostatnim id uzytego clipa
		tempVariable |= (id << 16);
		
		AdventureManager.Instance.SetVariable((int)ZegarekVariables.V_PRACUJACA_ANT_STAN, tempVariable);
	}
	
	/// <summary>
	/// Sets the walk speed multiplier before initializing the position clips.
	/// </summary>
	override public void OnInitialize()
	{
		base.OnInitialize();

		PositionAnimations.ClipsSpeedMultiplier = _WALK_ANIMATIONS_SPEED;
		PositionAnimations.OnInitialize();
		
		MeshAnimations.OnInitialize();
	}
	
	private bool IsHoleUnlocked() //czy lavastone odblokowane jest wejscie pracy do dziupli (czy pracujca ma udzwignac nuty)
	{
		return ( AdventureManager.Instance.GetVariable( (int)ZegarekVariables.V_3_LOCK_MISJA ) == (int)ZegarekVariablesEnum._3_KOMUNIKAT_LOCK_4_ODBLOKUJ_DZIUPLE );
	}

	private bool AreAntMissionStalksPresent() //czy sa nuty do wyniesienia przez pracujce
	{
		return ( m_StalksCounter < 4 );
	}
	/// <summary>
	/// True unless V_3_ANT_MISJA holds either of the values written by OnLockingHoleCorkTaken and
	/// OnAntBackToHole. The &amp; operator evaluates both reads.
	/// </summary>
	private bool IsAntMissionCorkPresent() // czy jest korek do wyniesienia przez pracujca
	{
		return ( AdventureManager.Instance.GetVariable( (int)ZegarekVariables.V_3_ANT_MISJA ) != (int)ZegarekVariablesEnum._3_WIADOMOSC_ANT_Z_KORKIEM_TRZYMAM )
			& ( AdventureManager.Instance.GetVariable( (int)ZegarekVariables.V_3_ANT_MISJA ) != (int)ZegarekVariablesEnum._3_KOMUNIKAT_LOCK_6_ZATKAJ_KORKIEM );
	}
}
