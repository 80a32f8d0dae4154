/*
 * A state machine for one of the three locking ants, told apart by AntIndex 0 to 2, which block or
 * open a passage. Touches, end-of-clip callbacks from PositionAnimations and a pass timer move
 * AntState between the LOCK, LOCK2, LOCK3, PASS and WALK_TO_* states. Each move pairs a mesh clip
 * in MeshAnimations with a position clip in PositionAnimations. On entry, OnEnterWithState turns
 * walking or annoyed states into resting ones and restores the matching pose through
 * AdjustAnimationsToState.
 */
using UnityEngine;


public class LockingAntNPC : ZegarAnt
{
	public LockingAntPositionAnimations	PositionAnimations	= null;
	public SoundPlayer WalkSound = null;
	
	public int	AntIndex	= 0;
	
	/// <summary>
	/// Used only to end ant 0's rest in PASS and send it back to lock. OnEnterWithState replaces
	/// the period with the ant's entry in PassTimes.
	/// </summary>
	private SimpleTimer			m_TimerAnt	= new SimpleTimer(5.0f, SimpleTimer.TimerType.ONCE);
	/// <summary>
	/// One entry per AntIndex 0 to 2. Any other index makes the lookups in OnEnterWithState and
	/// OnInitialize throw.
	/// </summary>
	private static float[]		PassTimes = new float[] { 10.0f, 5.0f, 5.0f };
	private static float[]		_WALK_ANIMATIONS_SPEED_MULTPLIERS = new float[] { 2.0f, 2.0f, 2.0f };

	public 	LockingAntNPC()	: base(AntType.LOCKING_ANT)
	{
		
	}

	public override void OnTouchDown(BroadcastCollider broadcastCollider)
	{
		base.OnTouchDown(broadcastCollider);
		// In a lock state, ant 1 only gets annoyed. Ant 0 walks to pass. Ant 2 chooses by lock
		// counter: 0 walks to the first lock, 1 to the second, 2 or more to pass. For example, ant
		// 2 with counter 1 goes to WALK_TO_LOCK2.
		if( IsLockState() )
		{
			if( AntIndex == 1)
			{
				MeshAnimations.PlayAnnoyedClip();
			}
			else
			{
				MeshAnimations.PlayWalkClip();
				WalkSound.Play();

				if(AntIndex == 0)
				{
					AntState = LockingAntState.WALK_TO_PASS;
					PositionAnimations.PlayWalkToPassClip();
				}
				else if(AntIndex == 2)
                {
                    int lock_count = PositionAnimations.GetLockCounter();
                    if(  lock_count == 0)
					{
						AntState = LockingAntState.WALK_TO_LOCK;
						PositionAnimations.PlayWalkToLockClip();
					}
					else if (lock_count == 1)
					{
						AntState = LockingAntState.WALK_TO_LOCK2;
						PositionAnimations.PlayWalkToLock2Clip();
					}else
					{
						AntState = LockingAntState.WALK_TO_PASS;
						PositionAnimations.PlayWalkToPassClip();
					}
				}
			}
		}
		else if( IsPassState() )
		{
			// In PASS, ants 1 and 2 get annoyed and touches on ant 0 do nothing.
			if( AntIndex == 1 || AntIndex == 2)
			{
				MeshAnimations.PlayAnnoyedClip();
			}
		}
		else if( AntState == LockingAntState.ANNOYED )
		{
			
		}
	}

	public bool	IsLockState()
	{
		// WALK_TO_LOCK counts as a lock state, but WALK_TO_LOCK2 and WALK_TO_PASS do not, so
		// touches during those two walks are ignored.
		return AntState == LockingAntState.LOCK || AntState == LockingAntState.WALK_TO_LOCK || AntState == LockingAntState.LOCK2 || AntState == LockingAntState.LOCK3;
	}
	
	public bool	IsPassState()
	{	// activate pass
		return AntState == LockingAntState.PASS;
	}


	public override void Update()
	{
		base.Update();
		if( m_TimerAnt.Tick() ) 
		{
			// Disabled before the callback, so only a later Restart can fire it again.
			m_TimerAnt.Disable();
			OnPassTimeFinished();
		}
	}
	
	public void OnWalkToPassPositionClipFinished()
	{
		// Only ant 0 starts its timer on arrival; with PassTimes[0] it returns to lock after 10
		// seconds.
		AntState	= LockingAntState.PASS;
		MeshAnimations.PlayClip(AntMeshAnimations.CLIP_IDLE);
		
		// uruchom timer dla obsługi czasu przejscia / pass
		if(AntIndex == 0)
			m_TimerAnt.Restart();
		
		WalkSound.Stop(true);
	}
	
	public void OnWalkToLockPositionClipFinished()
	{
		// Ant 2's first lock clip ends in LOCK2, while the other ants end in LOCK.
		// PositionAnimations has already increased its lock counter before this call.
		if( AntIndex == 2 )
			AntState	= LockingAntState.LOCK2;
		else
			AntState	= LockingAntState.LOCK;

		MeshAnimations.PlayClip(AntMeshAnimations.CLIP_IDLE);
		WalkSound.Stop(true);
	}

	public void OnWalkToLockPositionClipFinished2()
	{
		AntState = LockingAntState.LOCK3;		
		MeshAnimations.PlayClip(AntMeshAnimations.CLIP_IDLE);
		WalkSound.Stop(true);
	}
	
	public override void OnAnnoyedClipFinished()
	{
		base.OnAnnoyedClipFinished();
		// Returns to the state that was active before the annoyed clip. On entry both values are
		// set to the same state.
		AntState	= PreviousAntState;
		MeshAnimations.PlayClip(AntMeshAnimations.CLIP_IDLE);
	}
	
	public void OnPassTimeFinished()
	{
		// Reached from Update when the pass timer fires, so in practice only for ant 0.
		AntState	= LockingAntState.WALK_TO_LOCK;
	
		MeshAnimations.PlayWalkClip();
		PositionAnimations.PlayWalkToLockClip();
		WalkSound.Play();
	}

	// jak mrowka, ktora zatrzymuje przejscie, uderzona zostala mrowka niosaca korek, to mrowka blokujaca drogie 
	// wraca na podstawowe miejsce, odtwarzala bedzie animacje walk
	public void OnCorkCollision()
	{
		// AntState is not changed here; it becomes PASS only when the pass clip's end callback
		// arrives.
		MeshAnimations.PlayWalkClip();
		PositionAnimations.PlayWalkToPassClip();
		WalkSound.Play();
	}

	public void OnWorkingAntRotationStarted()
	{
		PositionAnimations.OnWorkingAntRotationStarted();
		MeshAnimations.PlayAnnoyedClip();
	}
	
	public void OnWorkingAntRotationFinished()
	{
		PositionAnimations.OnWorkingAntRotationFinished();
		// After the rotation, the ant walks if its position clip is still running and idles if
		// not.
		if( PositionAnimations.IsPlaying() )
		{
			MeshAnimations.PlayWalkClip();
		}
		else
		{
			MeshAnimations.PlayIdleClip();
		}
	}

	public override void Write(GameBinaryWriter writer)
	{
		base.Write(writer);
		// This flag is written and then discarded by Read; both sides must keep it so
		// PositionAnimations' data lines up.
		writer.Write(true); // always done
		PositionAnimations.Write(writer);
	}
	
	public override void Read(GameBinaryReader reader)
	{
		base.Read(reader);
		reader.ReadBoolean();
		PositionAnimations.Read(reader);
	}
	
	public void OnEnterWithState(LockingAntState _State)
	{
		// For example, ant 2 saved in WALK_TO_LOCK enters as LOCK2 with a 5-second timer period.
		// Ant 1 is then forced to PASS whenever variable 1603 is not 1.
		_State = StateCorrectionOnStart(_State);

		if(AntIndex == 1)
		{
			int pass = AdventureManager.Instance.GetVariable(1603);
			if( pass != 1)
			{
				_State = LockingAntState.PASS;
			}
		}

		AntState		= _State;
		PreviousAntState	= _State;
		// The period is set for every ant, but only ant 0 in PASS starts the timer now.
		m_TimerAnt.SetPeriod( PassTimes[AntIndex] );
		if( AntIndex == 0 && _State == LockingAntState.PASS)
		{
			m_TimerAnt.Restart();
		}
		
		AdjustAnimationsToState();
	}
	
	private void AdjustAnimationsToState()
	{
		// Resting states sample a fixed pose, while walking states play their clip again from the
		// mesh side. ANNOYED has no case and leaves both animations untouched.
		switch (AntState) 
		{
			case LockingAntState.WALK_TO_LOCK:
				MeshAnimations.PlayWalkClip();
				PositionAnimations.PlayWalkToLockClip();
				break;
			case LockingAntState.LOCK:
				MeshAnimations.PlayIdleClip();
				PositionAnimations.SampleToLock();
				break;
			case LockingAntState.WALK_TO_PASS:
				MeshAnimations.PlayWalkClip();
				PositionAnimations.PlayWalkToPassClip();
				break;
			case LockingAntState.PASS:
				MeshAnimations.PlayIdleClip();
				PositionAnimations.SampleToPass();
				break;
			case LockingAntState.WALK_TO_LOCK2:
				MeshAnimations.PlayWalkClip();
				PositionAnimations.PlayWalkToLock2Clip();
				break;
			case LockingAntState.LOCK2:
				MeshAnimations.PlayIdleClip();
				PositionAnimations.SampleToLock2();
				break;
			case LockingAntState.LOCK3:
				MeshAnimations.PlayIdleClip();
				PositionAnimations.SampleToLock3();
				break;
		}
	}
	
	public override void OnAntStateChanged()
	{
		base.OnAntStateChanged();
		Scene.OnLockingAntStateChanged();
	}
	
	public override void OnInitialize()
	{
		
		base.OnInitialize();

		// Index and speed must be set before PositionAnimations.OnInitialize, because its
		// BuildEvents builds clip names from the index.
		PositionAnimations.ClipsSpeedMultiplier = _WALK_ANIMATIONS_SPEED_MULTPLIERS[AntIndex];
		PositionAnimations.SetIndex(AntIndex);
		PositionAnimations.OnInitialize();
		MeshAnimations.OnInitialize();
	}


	// koryguje state do wartosci podczas inicjalizacji
	public LockingAntState StateCorrectionOnStart(LockingAntState _State)
	{
		// WALK_TO_LOCK becomes LOCK for ants 0 and 1 and LOCK2 for ant 2. WALK_TO_LOCK2 becomes
		// LOCK3, WALK_TO_PASS becomes PASS, and any other state passes through except ANNOYED.
		if(_State == LockingAntState.WALK_TO_LOCK)
		{
			if(AntIndex == 0)
				_State = LockingAntState.LOCK;
			else if(AntIndex == 1)
				_State = LockingAntState.LOCK;
			else if(AntIndex == 2)
				_State = LockingAntState.LOCK2;
		}
		
		else if(_State == LockingAntState.WALK_TO_LOCK2)
		{
			_State = LockingAntState.LOCK3;
		}
		
		else if(_State == LockingAntState.WALK_TO_PASS)
		{
			_State = LockingAntState.PASS;
        }
		
		else if(_State == LockingAntState.ANNOYED)
		{
			// ANNOYED becomes LOCK for ant 0 and PASS for ant 2. Ant 1 goes to PASS only when
			// IsKorek1Invisible holds.
			if(AntIndex == 0)
				_State = LockingAntState.LOCK;
			else if(AntIndex == 1)
			{
				if( IsKorek1Invisible() )
					_State = LockingAntState.PASS;
				else
					_State = LockingAntState.LOCK;
			}
			else if(AntIndex == 2)
				_State = LockingAntState.PASS;
		}
		
		return _State;
	}

	
	public bool IsKorek1Invisible()
	{
        // True only when adventure variable 1603 equals 3.
        int pies_korek_state = AdventureManager.Instance.GetVariable(1603);
        return pies_korek_state == 3;
	}
    
}
