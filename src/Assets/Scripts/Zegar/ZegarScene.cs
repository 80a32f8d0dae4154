/*
 * Runs this scene's logic. It keeps the list of unlocked holes the worm may use, relays cone,
 * footbridge and ant events between objects, and packs several objects' states into shared
 * AdventureManager variables. OnEnter rebuilds the unlocked holes from variables 1628 to 1630 and
 * restores three locking ants from the bytes of variable 30268, which OnLockingAntStateChanged
 * writes back. Variable 30270 holds two flags, one in its low nibble and one in the next.
 * OnInitialize wires the footbridge, cones and cuckoo to the scene, and developer builds also get
 * cutscene keys and an optional state overlay.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


public class ZegarScene : AdventureScene {
	public const string STALK_COLLIDER_0 = "ColliderIgla1";
	public const string STALK_COLLIDER_1 = "ColliderIgla2";
	public const string STALK_COLLIDER_2 = "ColliderIgla3";
	public const string STALK_COLLIDER_3 = "ColliderIgla4";
	
	public const string ANT_COLLIDER_0 = "ColliderAnt1";
	public const string ANT_COLLIDER_1 = "ColliderAnt2";
	public const string ANT_COLLIDER_2 = "ColliderAnt3";
	
	public const string CORK_COLLIDER_5 = "ColliderKorek5";
	public const string CORK_COLLIDER_6 = "ColliderKorek6";
	
	public const string LEFT_CONE_RELEASE 	= "WybicieSzyszka1";
	public const string LEFT_CONE_MOVE 		= "RuchSzyszki1";
	
	public const string RIGHT_CONE_RELEASE	= "WybicieSzyszki2";
	public const string RIGHT_CONE_MOVE 	= "RuchSzyszki2";

	public const string DOOR_OPEN			= "OtwieranieDrzwi";

    /// <summary>
    /// OnGUI draws state labels only when this and developer mode are both true; nothing in this
    /// class sets it.
    /// </summary>
    bool _ZEGAR_DEBUG = false;

	public WorkingAntNPC WorkingAnt;
	public WormNPC Worm;
	public CuckooNPC Cuckoo;
	public Clock Zegar;
	
	public Animation Footbridge;			// kladka
	public GameObject BlackberriesAtFootbridge;
	
	public LockingAntNPC[]	LockingAnts;
	
	public BaseAdventureItem Violett;
	
	public ConeAnimations LeftCone;			// left cone animation scene object
	public ConeAnimations RightCone;		// right cone animation scene object

	/// <summary>
	/// Seeded in OnInitialize from the 0xF0 flag of variable 30270 and changed by the footbridge
	/// handlers.
	/// </summary>
	bool m_BlackberriesAtFootbridge = false;

	public SoundPlayer LeftConeReleaseSound;	// on the way to clock
	public SoundPlayer RightConeReleaseSound;	// on the scene

	// key hints for debug
	public GameObject KeyHints;

    public NPCController npcController;
    public GameObject kartkaBest;
    public GameObject Nail0;
    public GameObject Nail1;
	#region forest state
	// holes that are not locked yet
	private List<int> NonLockedHoles = new List<int>();
    #endregion

    /// <summary>
    /// Each call adds a subscription; KartkaPicked removes itself on the next pick, so one call
    /// handles one pick.
    /// </summary>
    public void WaitForTake(string s, int p) {
        npcController.ItemPicked += KartkaPicked;
    }

    /// <summary>
    /// Unsubscribes first, so the objects are deactivated for that one pick only.
    /// </summary>
    void KartkaPicked()
    {
        npcController.ItemPicked -= KartkaPicked;
        kartkaBest.SetActive(false);
        Nail0.SetActive(false);
        Nail1.SetActive(false);
    }

    #region left cone big clip played functions
    /// <summary>
    /// The worm calls this when it needs the valley and the left cone is not released yet.
    /// </summary>
    public void PlayLeftConeReleaseClip() {
		LeftCone.animation.Play(LEFT_CONE_RELEASE);
		LeftConeReleaseSound.Play();
	}
	
	public void PlayRightConeReleaseClip() {
		RightCone.animation.Play(RIGHT_CONE_RELEASE);
		RightConeReleaseSound.Play();
	}
	
	
	/// <summary>
	/// A pass counts as open whenever that locking ant is not in its lock state; which indexes
	/// LockingAnts directly.
	/// </summary>
	public bool IsPassOpen( int which ) {
		return !LockingAnts[which].IsLockState();
	}
	
	/// <summary>
	/// Removing a hole not in the list does nothing, but an empty list still calls OnAllHolesLocked
	/// on every call. For example, locking 1 when only [1] remains triggers it, and locking 1 again
	/// triggers it again.
	/// </summary>
	public void LockHole( int which ) {
		NonLockedHoles.Remove(which);
		
		// check this case if all routes are blocked
		if(NonLockedHoles.Count == 0)
		{
			Worm.OnAllHolesLocked();
		}
	}
	
	/// <summary>
	/// The hole is removed first, so if it was the last one the worm gets its forced 11.5 to 13
	/// second timer before OnLockHoleForWormShowing may hide it.
	/// </summary>
	public void LockHoleForWormShowing( int which )
	{
		LockHole( which );
		
		Worm.OnLockHoleForWormShowing( which );
	}

	/// <summary>
	/// Picks uniformly among the remaining holes: integer Random.Range excludes the maximum, so the
	/// list [0, 2] gives index 0 or 1 and hole 0 or 2. An empty list, once every hole is locked,
	/// gives -1.
	/// </summary>
	public int GetRandomUnlockedHole()
	{
		int iRet = -1;

		// actually remaining variants means 
		if( NonLockedHoles.Count > 0 )
		{
			iRet = UnityEngine.Random.Range( 0, NonLockedHoles.Count );
			iRet = NonLockedHoles[ iRet ];
		}

		return iRet;
	}

	/// <summary>
	/// stringParam is not read.
	/// </summary>
	public void OnHoleLocked( string stringParam, int intParam )
	{
		// int passed is first index
		LockHole( intParam );
	}
	

	// called when pushing left cone
	public void OnLeftConePushed()
	{
		// The clock is notified before the worm is placed at the valley and shown.
		Zegar.OnLeftConeReleased();
		
		Worm.OnLeftConePushed();
	}

	public bool IsLeftConeReleased()
	{
		return Zegar.IsLeftConeReleased();
	}

	public bool IsRightConeReleased()
	{
		return Zegar.IsRightConeReleased();
	}
	#endregion
	#region footbridge shit
	/// <summary>
	/// Sets the local flag and the 0xF0 flag of variable 30270 together.
	/// </summary>
	public void OnBlackberriesAtFootbridge( string stringParam, int intParam )
	{
		m_BlackberriesAtFootbridge = true;
	    this.OnBlackberriesGivenToCuckoo();
	}

	/// <summary>
	/// Clears both blackberry flags and sets KladkaJagody_Zegar to 4 before the footbridge clip and
	/// cutscene 28 start.
	/// </summary>
	public void OnFootbridgeRelease()		// after deconstruct was taken
	{
		BlackberriesAtFootbridge.SetActive( false );
		
		m_BlackberriesAtFootbridge = false;
        this.OnCuckooTakesBlackberries();

		// after taking appropriate item we set 4 for footbridge near cuckoo and start animation
		AdventureManager.Instance.SetVariable( "KladkaJagody_Zegar", 4 );
		
		
		Footbridge.Play( "Kladka");
		
		// start following cutscene where deconstruct falls
		AdventureScene.Instance.PlayCutscene(28, true);

	}

	/// <summary>
	/// Find with a leading slash matches only an active root object named ExitToTreehouseRasputin.
	/// </summary>
	public void OnFootbridgeReleaseStarted()	// called from synchronised animation clip at release begin
	{
		GameObject goBarrier = GameObject.Find( "/ExitToTreehouseRasputin" );
		AdventureScene.Instance.SetObjectCollider( goBarrier, true, false );
		
		AdventureManager.Instance.SetVariable("Kladka_Zegar", 7 );
	}

	/// <summary>
	/// Entering with the footbridge already open applies the same end state as a finished release.
	/// </summary>
	public void OnEnterWhenFootbridgeOpened( string stringParam, int intParam )
	{
		OnFootbridgeReleaseFinished();
	}
	
	/// <summary>
	/// Enables nav mesh layers Layer2 and Layer3 on Violett's NPCController, sets KladkaStan to 1
	/// and passes the footbridge bone collider to SetObjectCollider with false.
	/// </summary>
	public void OnFootbridgeReleaseFinished()	// call when violett starts walking across it
	{				
		
		int iLayer = NavMesh.GetNavMeshLayerFromName("Layer2");
		Violett.GetComponent<NPCController>().EnableLayer( iLayer );
		

		iLayer = NavMesh.GetNavMeshLayerFromName("Layer3");
		Violett.GetComponent<NPCController>().EnableLayer( iLayer );

		AdventureManager.Instance.SetVariable("KladkaStan", 1);

		GameObject goBarrier = GameObject.Find( "/ITEMS/Kladka/Kladka/Kladka/Bone_004/collider" );
		AdventureScene.Instance.SetObjectCollider( goBarrier, false, false );
	}
	

	#endregion

	public void OnHoleLockedForWormShowing( string stringParam, int intParam )
	{		
		LockHoleForWormShowing( intParam );
	}

	public bool AreBlackberriesAtFootbridge()
	{
		return m_BlackberriesAtFootbridge;
	}

	// called from Cuckoo when he is in it 
	public bool IsWormPossibleToPeck()
	{
		return Worm.IsPossibleToPeck();
	}

	public void OnWorkingAntRotationStarted( int whichAnt )
	{
		// whichAnt indexes LockingAnts directly and must be a valid index.
		LockingAnts[ whichAnt ].OnWorkingAntRotationStarted();
	}

	public void OnWorkingAntRotationFinished( int whichAnt )
	{
		LockingAnts[ whichAnt ].OnWorkingAntRotationFinished();
	}
	
	/// <summary>
	/// Developer builds keep KeyHints and move it to y = 155 with x and z unchanged; other builds
	/// hide it. The blackberry flag is seeded from stored state before the footbridge, cones and
	/// cuckoo are initialized.
	/// </summary>
	public override void OnInitialize()
	{
			
		
		base.OnInitialize();


		if(!AdventureManager.IsDeveloper)
		{
            KeyHints.SetActive( false );
        }
        else
        {
            Vector3 pos = KeyHints.transform.position;
            pos.Set(KeyHints.transform.position.x, 155f, KeyHints.transform.position.z);
            KeyHints.transform.position = pos;
        }

		// set variables
		m_BlackberriesAtFootbridge = this.AreStrawberriesGivenToCuckoo();


		FootbridgeAnimation kladka = Footbridge.GetComponent<FootbridgeAnimation>();
		kladka.Init( this );
		
        LeftCone.Init( this, LEFT_CONE_RELEASE, LEFT_CONE_MOVE );
        RightCone.Init( this, RIGHT_CONE_RELEASE, RIGHT_CONE_MOVE );

        Cuckoo.OnInitialize();
	}
	
	
	/// <summary>
	/// A hole is added only when its variable equals 7 (Opened in StateToString); variables 1628,
	/// 1629 and 1630 map to holes 0, 1 and 2.
	/// </summary>
	public override int OnEnter(bool play)
	{
		int iRet = base.OnEnter(play);


		
		#region Holes
		
		var block = AdventureManager.Instance.GetVariable( 1628 );

		if( block == 7 )	// opened
		{
			this.NonLockedHoles.Add( 0 );
		}


		
		block = AdventureManager.Instance.GetVariable( 1629 );
		if( block == 7 )
		{
			this.NonLockedHoles.Add( 1 );
		}


		block = AdventureManager.Instance.GetVariable( 1630 );
		if( block == 7 )
		{
			this.NonLockedHoles.Add( 2 );
		}       
		
		
		// Bits 0 to 7 hold ant 0, bits 8 to 15 ant 1 and bits 16 to 23 ant 2; for example 0x020100
		// gives states 0, 1 and 2.
		int keyData = AdventureManager.Instance.GetVariable( 30268 );

		LockingAntState ant0state = (LockingAntState) ((keyData) & 0xFF);
		LockingAntState ant1state = (LockingAntState) ((keyData >> 8) & 0xFF);
		LockingAntState ant2state = (LockingAntState) ((keyData >> 16) & 0xFF);
		
		this.LockingAnts[0].OnEnterWithState( ant0state );		
		this.LockingAnts[1].OnEnterWithState( ant1state );		
		this.LockingAnts[2].OnEnterWithState( ant2state );
		
		#endregion


		return iRet;
	}

	/// <summary>
	/// Outside developer mode only base.Update runs; in developer mode keys 1 to 7 each play a
	/// fixed cutscene through CutsceneManager.
	/// </summary>
	public override void Update()
	{
		base.Update();

		if(!AdventureManager.IsDeveloper)
			return;

        #region CUTSCENE DEBUG KEYS
        
        if( Input.GetKeyDown(KeyCode.Alpha1) )
        {
            CutsceneManager.Instance.PlayCutscene(79);
        }

        if( Input.GetKeyDown(KeyCode.Alpha2) )
        {
            CutsceneManager.Instance.PlayCutscene(80);
        }

        if( Input.GetKeyDown(KeyCode.Alpha3) )
        {
            CutsceneManager.Instance.PlayCutscene(85);
        }

        if( Input.GetKeyDown(KeyCode.Alpha4) )
        {
            CutsceneManager.Instance.PlayCutscene(84);
        }

        if( Input.GetKeyDown(KeyCode.Alpha5) )
        {
            CutsceneManager.Instance.PlayCutscene(81);
        }

        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            CutsceneManager.Instance.PlayCutscene(83);
        }

        if( Input.GetKeyDown(KeyCode.Alpha7) )
        {
            CutsceneManager.Instance.PlayCutscene(86);
        }

        #endregion
	}
	
	void OnGUI()
	{
		if(AdventureManager.IsDeveloper && _ZEGAR_DEBUG)
		{
			

			GUILayout.Label("Can save: " + CanSaveGame );
			GUILayout.Label("Ant 0 state: " + this.LockingAnts[0].AntState );
			GUILayout.Label("Ant 1 state: " + this.LockingAnts[1].AntState );
			GUILayout.Label("Ant 2 state: " + this.LockingAnts[2].AntState );

			GUILayout.Label("Stalks no: " + WorkingAnt.StalksCounter );

			GUILayout.Label("Korek1: " + this.StateToString( AdventureManager.Instance.GetVariable( 1603 ) ) );
			GUILayout.Label("Korek5: " + this.StateToString( AdventureManager.Instance.GetVariable( 1607 ) ) );
			GUILayout.Label("Korek6: " + this.StateToString( AdventureManager.Instance.GetVariable( 1608 ) ) );
		}
	}

	/// <summary>
	/// Turns a stored state number into a label for the debug overlay; values outside 0 to 26 give
	/// an empty string.
	/// </summary>
	public string StateToString( int state )
	{
		if( state == 0 ) return "NotInitialized";
		if( state == 1 ) return "Spawned";
		if( state == 2 ) return "NotEnabled";
		if( state == 3 ) return "Invisible";
		if( state == 4 ) return "Taken";
		if( state == 5 ) return "Ready";
		if( state == 6 ) return "Finished";
		if( state == 7 ) return "Opened";
		if( state == 8 ) return "Closed";
		if( state == 9 ) return "Wear";
		if( state == 10 ) return "ON";
		if( state == 11 ) return "OFF";
		if( state == 12 ) return "Placed";
		if( state == 13 ) return "Given";
		if( state == 14 ) return "Empty";
		if( state == 15 ) return "Full";
		if( state == 16 ) return "Yes";
		if( state == 17 ) return "No";
		if( state == 18 ) return "Down";
		if( state == 19 ) return "Up";
		if( state == 20 ) return "Left";
		if( state == 21 ) return "Right";
		if( state == 22 ) return "Visible";
		if( state == 23 ) return "Hiden";
		if( state == 24 ) return "Pushed";
		if( state == 25 ) return "Moved";
		if( state == 26 ) return "Blocked";

		return string.Empty;
	}

	/// <summary>
	/// Uses the byte layout OnEnter reads. An ANNOYED ant is stored as its previous state, so
	/// ANNOYED itself is never saved: ant 0 at 1, ant 1 ANNOYED after 2, and ant 2 at 0 store
	/// 0x000201.
	/// </summary>
	public void OnLockingAntStateChanged()
	{
		// data structure looks like:
		//	Var0 State = Var0 & 0xFF
		//	Var1 State = (Var0 >> 8) & 0xFF
		//	Var2 State = (Var0 >> 16) & 0xFF
		
		LockingAntState state0 = LockingAnts[0].AntState;
		if( state0 == LockingAntState.ANNOYED )
		{
			state0 = LockingAnts[0].PreviousAntState;
		}

		int state = (int)(state0);
		
		LockingAntState state1 = LockingAnts[1].AntState;
		if( state1 == LockingAntState.ANNOYED )
		{
			state1 = LockingAnts[1].PreviousAntState;
		}

		state |= ((int)(state1)) << 8;
		
		LockingAntState state2 = LockingAnts[2].AntState;
		if( state2 == LockingAntState.ANNOYED )
		{
			state2 = LockingAnts[2].PreviousAntState;
		}

		state |= ((int)(state2)) << 16;

		// store in variable
		AdventureManager.Instance.SetVariable( 30268, state );
	}
	
	/// <summary>
	/// Tries two state combinations of variables 1603, 1607 and 1608 in order, and the second only
	/// if the first fails. With values 3, 4, 3 the first branch sets 1607 and plays cutscene 82.
	/// With 3, 2, 3 the second sets 1608, plays cutscene 81 and notifies the working ant. If 1603
	/// is not 3, nothing changes.
	/// </summary>
	public void TryRepairSave( string stringParam, int intParam )
	{
		// the only ways to reintagrate save is to set one of them as era

		// first condition steals clip from valley
		int state1 = AdventureManager.Instance.GetVariable( 1603 );		
		int state5 = AdventureManager.Instance.GetVariable( 1607 );
		int state6 = AdventureManager.Instance.GetVariable( 1608 );

		// Non-short-circuit & on bools gives the same result as && for these plain comparisons.
		bool cond1 =  ( state1 == 3 ) &								// 1 is gone (Picked up)
								  ( state5 == 4 ) &				// got 5 from worker
								  ( state6 == 3 );							// 6 is gone 

		if(cond1)
		{
			// repair save			
			AdventureManager.Instance.SetVariable( 1607, 1 );
			AdventureScene.Instance.PlayCutscene(82, true);
		}
		else
		{
			// second condition

			bool cond2 =  ( state1 == 3 ) &								// 1 is gone (Picked up)
										( state5 != 1 ) &		// 5 is not in valley
										( state6 == 3 );				// 6 is gone (Picked up)


			if(cond2)
			{				
				AdventureManager.Instance.SetVariable( 1608, 4 );
				AdventureScene.Instance.PlayCutscene(81, true);
				
				this.WorkingAnt.OnTryRepairSave();
			}
		}
	}

    #region Black berry given to cuckoo state inspection


	/// <summary>
	/// Any nonzero value in the low nibble of variable 30270 counts as given.
	/// </summary>
	public bool IsStrawberryGivenToCuckoo()
	{
		int state = AdventureManager.Instance.GetVariable( 30270 );

		return 0 != (state & 0x0F);
	}

	/// <summary>
	/// Reads the 0xF0 nibble, the same flag OnBlackberriesGivenToCuckoo sets.
	/// </summary>
	public bool AreStrawberriesGivenToCuckoo()
	{
		int state = AdventureManager.Instance.GetVariable( 30270 );

		return 0 != (state & 0xF0);
	}

	/// <summary>
	/// Sets the low nibble to 1 and keeps the other low bits; the mask also clears the sign bit.
	/// For example 0x1F becomes 0x11.
	/// </summary>
	public void OnStrawberryGivenToCuckoo()
	{
		int state = AdventureManager.Instance.GetVariable( 30270 );

		state &= 0x7FFFFFF0;
		state |= 0x01;

		AdventureManager.Instance.SetVariable( 30270, state );
	}

	/// <summary>
	/// Clears only the low nibble, so IsStrawberryGivenToCuckoo turns false while the 0xF0 flag
	/// stays.
	/// </summary>
	public void OnCuckooTakesWormForViolett()
	{
		int state = AdventureManager.Instance.GetVariable( 30270 );

		state &= 0x7FFFFFF0;
		
		AdventureManager.Instance.SetVariable( 30270, state );
	}

	/// <summary>
	/// Sets the 0xF0 nibble to 0x10 and keeps the low nibble, so 0x01 becomes 0x11.
	/// </summary>
	public void OnBlackberriesGivenToCuckoo()
	{
		int state = AdventureManager.Instance.GetVariable( 30270 );
		
		state &= 0x7FFFFF0F;
        state |= 0x10;
		
		AdventureManager.Instance.SetVariable( 30270, state );
	}

	/// <summary>
	/// Clears only the 0xF0 nibble; OnFootbridgeRelease calls this.
	/// </summary>
	public void OnCuckooTakesBlackberries()
	{
		int state = AdventureManager.Instance.GetVariable( 30270 );

		state &= 0x7FFFFF0F;

		AdventureManager.Instance.SetVariable( 30270, state );
	}
    #endregion
}
