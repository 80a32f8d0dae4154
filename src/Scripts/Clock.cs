/*
 * Tracks the clock's two cones and starts the clock once both are released: the pendulum plays,
 * ticking starts, and the cuckoo door opens if seven o'clock is set on the wheel. Setting seven
 * o'clock after both releases also opens the door. OnEnter restores release state from the cone
 * variables, and the open door from V_OTWARTE_DRZWI, which OpenCuckooDoor sets.
 */
using UnityEngine;

public class Clock : AdventureItem
{
	public ZegarScene Scene;

    public GameObject  Door;      // tarcza zegara 
    public ClockWheel  Wheel;     // godziny na zegarze 
    public CuckooNPC   Cuckoo;    // kukułka 
    public WahadloAnimation Pendulum;    // wahadło 

    public ConeAnimations m_LeftCone;
	public ConeAnimations m_RightCone;

	/// <summary>
	/// Counts calls to OnReleaseClipFinished, not distinct cones; two calls for the same id also
	/// reach 2.
	/// </summary>
	private int m_ConesReleasedCount;
	
	private bool m_bLeftReleased;
	private bool m_bRightReleased;

	private bool m_FirstTime = true;

	public SoundPlayer TickingSound;
	public SoundPlayer TimeSetSound;
	
	
	public bool IsFistTime()
	{
		return m_FirstTime;
	}

	/// <summary>
	/// After one cone's first move, the other cone's move clip starts; the flag is cleared for any
	/// id.
	/// </summary>
	public void OnFirstTimeMoveFinished( ConeId _id )
	{
		// starter on scene move (start right cone or left cone in case of left wounded cone)
		if (_id == ConeId.LEFT)
		{
			m_RightCone.PlayClip("RuchSzyszki2");
		}
		else if (_id == ConeId.RIGHT)
		{
			m_LeftCone.PlayClip("RuchSzyszki1");
		}

		m_FirstTime = false;
	}

	public void ConesMoveTest()
	{
		// just for the dev test room (kind of double releasing OnReleaseClipFinished) due to external, random release in cone move calback 
		OnReleaseClipFinished ( ConeId.LEFT );
		OnReleaseClipFinished( ConeId.RIGHT );
	}
	
	public void OnReleaseClipFinished( ConeId _id )
	{
		
		// From the second call on, each call restarts the pendulum and ticking and plays the move
		// clip of the cone just released.
		++m_ConesReleasedCount;

		if (_id == ConeId.LEFT)
		{
			m_LeftCone.ToReleased();
		}
		else if (_id == ConeId.RIGHT)
		{
			m_RightCone.ToReleased();
		}

		
		if (AreBothConesReleased())
		{
			Pendulum.PlayClip("Wachadlo");
			
			if (Wheel.IsSevenOclockSet())
			{
				OpenCuckooDoor();
			}
			
			if (_id == ConeId.LEFT)
			{
				m_LeftCone.PlayClip("RuchSzyszki1");
			}
			else if (_id == ConeId.RIGHT)
			{
				m_RightCone.PlayClip("RuchSzyszki2");
			}

			TickingSound.Play();
		}
	}
	
	private bool AreBothConesReleased()
	{
		return m_ConesReleasedCount >= 2;
	}
	
	public void OnSevenOclockSet()
	{
		if (AreBothConesReleased())
		{
			OpenCuckooDoor();

			TimeSetSound.Play();

			AdventureScene.Instance.SetAchievement("", 4);
		}
	}

	private void OpenCuckooDoor()
	{
		AdventureManager.Instance.SetVariable( (int)ZegarekVariables.V_OTWARTE_DRZWI, 1 );

		DoorAnimations tempDoor = Door.GetComponent<DoorAnimations>();
		tempDoor.OpenDoor();
	}
	
	public void OnCuckooDoorOpen()
	{
		Cuckoo.OnClockDoorOpen();
	}

	/// <summary>
	/// Gives both cones their ids and a link back to this clock, and links the wheel and the door
	/// to it.
	/// </summary>
	public override void OnInitialize()
	{
		base.OnInitialize();

		m_LeftCone.SetId( ConeId.LEFT );
		m_RightCone.SetId( ConeId.RIGHT );

		m_LeftCone.SetParent(this);
		m_RightCone.SetParent(this);

		Wheel.SetParent(this);

		DoorAnimations tempDoor = Door.GetComponent<DoorAnimations>();
		tempDoor.Init(this);
	}
	
	public override int OnEnter( bool play)
	{
		int variable = base.OnEnter(play);	

		m_bLeftReleased = false;
		int tempVar = AdventureManager.Instance.GetVariable( (int)ZegarekVariables.V_4_SZYSZKA_LEWA_WYLACZ );
		if (tempVar == (int)ZegarekVariablesEnum._4_WYLACZONO_LEWA_SZYSZKA)
		{
			m_bLeftReleased = true;
		}

		m_bRightReleased = false;
		tempVar = AdventureManager.Instance.GetVariable( (int)ZegarekVariables.V_4_SZYSZKA_PRAWA_WYLACZ );
		if (tempVar == (int)ZegarekVariablesEnum._4_WYLACZONO_PRAWA_SZYSZKA)
		{
			m_bRightReleased = true;
		}


		// Replays release handling for cones recorded as released. With both released, the second
		// call starts the pendulum, and ticking is played again just below.
		if (m_bLeftReleased)
		{
			OnReleaseClipFinished( ConeId.LEFT );
		}
		
		if (m_bRightReleased)
		{
			OnReleaseClipFinished( ConeId.RIGHT );
		}

		if (AreBothConesReleased())
		{
			TickingSound.Play();
		}

		int tempVariable = AdventureManager.Instance.GetVariable( (int)ZegarekVariables.V_OTWARTE_DRZWI );
		if (tempVariable == 1)
		{
			OpenCuckooDoor();
		}
		
		return variable;		
	}
	
	/// <summary>
	/// These only set the flags; the count that starts the clock changes only in
	/// OnReleaseClipFinished.
	/// </summary>
	public void OnLeftConeReleased()
	{
		m_bLeftReleased = true;
	}
	
	public void OnRightConeReleased()
	{
		m_bRightReleased = true;
	}
	
	public bool IsLeftConeReleased()
	{        
        return m_bLeftReleased;
	}
	
	public bool IsRightConeReleased()
	{
		return m_bRightReleased;            
	}
}
