/*
 * Runs a scene in which water flows through up to three chained positions, worked out from
 * korki.korekState and uchwyty.kranState and stored in waterPoz (-1 meaning none). OnBeforeEnter
 * sets up the helpers, copies the water arrays into the BudowaWaterCoroutine on kurtynaOrigin,
 * starts the kolowrotek loop at speed 0, and calls CalculateWaterFlow with 99. That call poses
 * every water object in its final state without animating. Later calls clone kurtynaOrigin to
 * animate hiding and showing a single position. Update eases the kolowrotek speed toward on or
 * off. The remaining public methods are message handlers for the camera, rynna, hammer, drag
 * permission and sounds.
 */
using UnityEngine;
using System.Collections;

public class BudowaScene : AdventureScene {
	
	
	public BudowaKorki korki;
	public BudowaUchwyty uchwyty;
	
	public GameObject[] water;
	public float[] waterSpeed;
	public ParticleSystem[] kolowrotekParticle;
	public GameObject kolowrotek;
	public AnimationState kolowotekState;
	private bool kolowrotekOn;
	public Transform rynna;
	public GameObject rynna_child;
	public GameObject[] waterRynna;
	public GameObject waterRura15;
	
	public int[] waterPoz = new int[3];
	public int[] activeWater = new int[3];
    public NPCController npcController;
	
	private int changePoz;
	
	public GameObject kurtynaOrigin;
	
	private bool canDragg;
    public Transform[] cameraTarget;
	private bool onBike;
	
	private AnimationState waterRynnaState;
	
	public CurvePathMover mlotek;
	public GameObject[] deski;
	
	public SoundPlayer waterFallSound;
	public SoundPlayer pedalowanieSound;
	
	
	public bool IsWindaOn {
	    get { return kolowrotekOn; }   
	}

	public override int OnBeforeEnter(bool play) {

	    waterFallSound.SetPlayerParams();
		korki.Init();
		uchwyty.Init();
		
		// The arrays go onto kurtynaOrigin before any clone exists, so the copies Instantiate
		// makes in CalculateWaterFlow start with the same references.
		BudowaWaterCoroutine _coroutine = kurtynaOrigin.GetComponent<BudowaWaterCoroutine>();
		_coroutine.water = new GameObject[water.Length];
		for(int i = 0; i < water.Length; i++) _coroutine.water[i] = water[i];
			
		_coroutine.waterRynna = new GameObject[waterRynna.Length];	
		for(int i = 0; i < waterRynna.Length; i++) _coroutine.waterRynna[i] = waterRynna[i];
		
		// The loop keeps playing at speed 0, so Update can ease it up and down instead of
		// restarting it.
		kolowotekState = kolowrotek.animation["Take 001"];
		kolowotekState.wrapMode = WrapMode.Loop;	
		kolowrotek.animation.Play("Take 001");
		kolowotekState.speed = 0;
		
		// When game variable 30346 equals 16, the camera starts in follow mode on the pipes (mode
		// 2).
		if(AdventureManager.Instance.GetVariable(30346) == 16) {
		    SetCameraOnPipes(string.Empty, 2);
		}
		
		rynna_child.transform.parent = rynna;

		waterSpeed = new float[water.Length];
		for(int i = 0; i < water.Length; i++) {
			
			// Playback rate is the inverse of the water tiling: a tiling_y of 2 gives 0.5, so the
			// hide and fall clips run at half speed.
			waterSpeed[i] = 1 / water[i].GetComponent<BudowaWaterDeactivator>().tiling_y;
			water[i].animation["water_hide"].speed = waterSpeed[i];
			water[i].animation["water_fall"].speed = waterSpeed[i];
			water[i].SetActive(false);
		}
		 	
		// The 99 sampling must come after kolowotekState is set and the water objects are
		// deactivated, because SampleWater re-enables them and sets the wheel speed.
		CalculateWaterFlow(string.Empty, 99);
		
		for(int i = 0; i < kolowrotekParticle.Length; i++) {
            kolowrotekParticle[i].Clear();
        }
	    
		return -1;
	}
	
	
	public override bool CanPlayCutscene { 
		// Cutscenes are allowed when none is playing or the current one can break, AllowCutscene
		// is set, and the NPC is not on the ladder.
		get { return (!cutsceneScript.IsPlaying || cutsceneScript.CanBreak) && AllowCutscene
                        && npcController.state != NPCController.State.Ladder; }
	}
    
    public void AllowSaving(string message, int param) {
        // A param of 1 allows saving and 0 forbids it; any other value leaves the setting
        // unchanged.
        if(param == 1) AllowSaveGame = true;
        if(param == 0) AllowSaveGame = false;
    }
    
    
    
	
	public override void Update() {
	    
	    base.Update();
		
		// Kolo - Animation speed change
		if(kolowrotekOn) {
			// SmoothStep with t = deltaTime * 5 eases the speed toward 1, about 0.083 of the way
			// per frame at 60 fps. Stopping uses a gentler 3.
			kolowotekState.speed = Mathf.SmoothStep(kolowotekState.speed, 1, Time.deltaTime * 5f);
		} else {
			kolowotekState.speed = Mathf.SmoothStep(kolowotekState.speed, 0, Time.deltaTime * 3f);
		}
		
		// While the hammer is active and not animating, it turns toward a fixed resting rotation.
		if(mlotek.gameObject.activeSelf && !mlotek.animation.isPlaying) {
		    mlotek.transform.rotation = Quaternion.Lerp(mlotek.transform.rotation, Quaternion.Euler(-80, -40f, 90), Time.deltaTime * 2.8f);
		}	
	
		
	}
	
	
	public void ActivateWater(int id, int p) {
		// id must be 0 to 2, because activeWater has three slots.
		activeWater[id] = p;
	}
	
	
	public void CalculateWaterFlow(string s = "", int p = -1) {
		
		// Skoro pierwsza rynna to xx to nie licz reszty
		if(AdventureManager.Instance.GetVariable(2815) == 20) {
		    waterPoz[0] = -1;
		} else {
            waterPoz[0] = PierwszaRynna();    
		}
		
		
		// The chain continues only from a first position above 0, so both 0 and -1 end it. For
		// example, 5 leads to DrugaRynna(5), which may give 8, then TrzeciaRynna(8).
		if(waterPoz[0] > 0 && waterPoz[0] != -1) {
			waterPoz[1] = DrugaRynna(waterPoz[0]);
			if(waterPoz[1] != -1) {
				waterPoz[2] = TrzeciaRynna(waterPoz[1]);
			} else {
				waterPoz[2] = -1;	
			}
		} else {
			waterPoz[1] = -1;
			waterPoz[2] = -1;
		}
		
		// To co innego je¿eli inicjacja
		if(p == 99) {
			 // U¿ywaj tylko przy pierwszym starcie sceny!!! (sprawdza czy woda ma byc - bez animacji)
            SampleWater();
		} else {
	        // Any p other than 99 animates a change at position p. One clone hides it and another
	        // shows it, and both are parented beside the original.
	        changePoz = p;
            GameObject show = (GameObject)Object.Instantiate(kurtynaOrigin) as GameObject;
            
            GameObject hide = (GameObject)Object.Instantiate(kurtynaOrigin) as GameObject;
            
            show.transform.parent = kurtynaOrigin.transform.parent;
            hide.transform.parent = kurtynaOrigin.transform.parent;
            
            hide.GetComponent<BudowaWaterCoroutine>().Hide(changePoz);
            show.GetComponent<BudowaWaterCoroutine>().Show(changePoz);
            
			// Ustaw jako nieaktywn¹
			for(int i = 0; i < 3; i++) {
				// Only the first slot holding p is cleared.
				if(changePoz == activeWater[i]) {
					activeWater[i] = -1;
					break;
				}
			}
            
         }
        
        
	}
	
	private void SampleWater() {
		
		// This state is cached here because RynnaMoved uses it, so RynnaMoved relies on this
		// method having run.
		waterRynnaState = waterRura15.animation["Take 001"];
        
		// Active water related on kolorku
		int _state = AdventureManager.Instance.GetVariable(2816);
		
		// przerabiamy tylko jak powiedzial ze mozna
		if(_state == 21) {
		    // When game variable 2816 equals 21, the pipe is posed at the end of its clip;
		    // otherwise, at the start.
		    waterRura15.SampleAnimation(waterRura15.animation["Take 001"].clip, waterRura15.animation["Take 001"].length);
		} else {
		    waterRura15.SampleAnimation(waterRura15.animation["Take 001"].clip, 0);
		}
		
		// Each slot with a position shows that water at the end of its fall clip. Slot 2 at
		// position 15 shows waterRynna[0] with the kolowrotek running when variable 2816 is 21,
		// and waterRynna[1] with it stopped otherwise. Any other case hides both rynna waters and
		// stops the wheel.
		for(int i = 0; i < 3; i++) {
			if(waterPoz[i] != -1) {	
				
				water[waterPoz[i]].SetActive(true);
                
				water[waterPoz[i]].SampleAnimation(water[waterPoz[i]].animation["water_fall"].clip, water[waterPoz[i]].animation["water_fall"].length);

				if(i == 2) {
				    if(waterPoz[2] == 15) {
				        
				        if(_state == 21) {
    						waterRynna[0].SetActive(true);
    						waterRynna[1].SetActive(false);
    						waterRynna[0].SampleAnimation(waterRynna[0].animation["water_fall"].clip, waterRynna[0].animation["water_fall"].length);
                            
                            kolowrotekOn = true;
                            kolowotekState.speed = 1;
                            
                            for(int k = 0; k < kolowrotekParticle.Length; k++) {
                                kolowrotekParticle[k].enableEmission = true;
                            } 

    					} else {
    						
    						waterRynna[0].SetActive(false);
    						waterRynna[1].SetActive(true);
    						waterRynna[1].SampleAnimation(waterRynna[1].animation["water_fall"].clip, waterRynna[1].animation["water_fall"].length);
    						
    						kolowrotekOn = false;
    						kolowotekState.speed = 0;
    						for(int k = 0; k < kolowrotekParticle.Length; k++) {
    							kolowrotekParticle[k].enableEmission = false;
    						}
    					}
    				}
    				if(i == 2 && waterPoz[2] != 15) {
    				   
                       waterRynna[0].SetActive(false);
                       waterRynna[1].SetActive(false);
    
                       kolowrotekOn = false;
                       kolowotekState.speed = 0;
                       for(int k = 0; k < kolowrotekParticle.Length; k++) {
                           kolowrotekParticle[k].enableEmission = false;
                       }
    
                   }
    				
				}
				
			} else {
				
				waterRynna[0].SetActive(false);
				waterRynna[1].SetActive(false);
				
				kolowrotekOn = false;
                kolowotekState.speed = 0;
                for(int k = 0; k < kolowrotekParticle.Length; k++) {
                    kolowrotekParticle[k].enableEmission = false;
                }
			}
					
			// After this loop, activeWater mirrors waterPoz.
			activeWater[i] = waterPoz[i];
		}

	}
	
	
	/// <summary>
	/// Checks positions in order and returns the first match. An even position matches when its
	/// kranState equals 8, and an odd one when neither korekState entry equals the given index. If
	/// nothing matches, it returns -1.
	/// </summary>
	private int PierwszaRynna() {
			
		if(uchwyty.kranState[0] == 8)
			return 0;
			
		if(korki.korekState[0] != 0 && korki.korekState[1] != 0)
			return 1;
			
		if(uchwyty.kranState[1] == 8)
			return 2;
			
		if(korki.korekState[0] != 1 && korki.korekState[1] != 1)
			return 3;
			
		if(uchwyty.kranState[2] == 8)
			return 4;
			
		if(korki.korekState[0] != 2 && korki.korekState[1] != 2)
			return 5;
			
		if(uchwyty.kranState[3] == 8)
			return 6;
			
		return -1;
	
	}
	
	/// <summary>
	/// The chain continues only from first positions 5, 3 or 1. Any other start, or no match,
	/// returns -1.
	/// </summary>
	private int DrugaRynna(int startPoz) {
		
		if(startPoz == 5) {
			if(korki.korekState[0] != 4 && korki.korekState[1] != 4)
				return 8;
				
			if(uchwyty.kranState[5] == 8)
				return 9;
				
			if(korki.korekState[0] != 5 && korki.korekState[1] != 5)
				return 10;
				
			if(uchwyty.kranState[6] == 8)
				return 11;
		}
		
		if(startPoz == 3) {
			
			if(korki.korekState[0] != 5 && korki.korekState[1] != 5)
				return 10;
				
			if(uchwyty.kranState[6] == 8)
				return 11;
			
			Debug.Log("startPoz == 1");
		}
		if(startPoz == 1) {
		    Debug.Log("startPoz == 1");
		    if(uchwyty.kranState[6] == 8) return 11;
		}
		
		Debug.Log("startPoz == -1");
	    return -1;
		
	}
	
	/// <summary>
	/// The chain continues only from second positions 10 or 8, and otherwise returns -1.
	/// </summary>
	private int TrzeciaRynna(int startPoz) {
		
		if(startPoz == 10) {
			
			if(uchwyty.kranState[8] == 8)
				return 13;
			
			if(korki.korekState[0] != 7 && korki.korekState[1] != 7)
				return 14;
			
			if(uchwyty.kranState[9] == 8)
				return 15;
			
			if(korki.korekState[0] != 8 && korki.korekState[1] != 8)
				return 16;
			
		}
		if(startPoz == 8) {
			
			if(uchwyty.kranState[9] == 8)
				return 15;
			
			if(korki.korekState[0] != 8 && korki.korekState[1] != 8)
				return 16;
		}
		
		return -1;
		
	}
	
	
	
	public override void Write(GameBinaryWriter writer) {
		base.Write(writer);
        // The displacement is written after the base data, so Read must read it back in the same
        // order.
        writer.Write(adventureCamera.cameraDisplacement);
	}
	
	public override void Read(GameBinaryReader reader) {
	    base.Read(reader);
		adventureCamera.cameraDisplacement = reader.ReadVector3();
	}
	
    public bool CanViolettDragg {
        get { return canDragg; }
    }
	
	public void CanDragg(string message, int _canDragg) {
	    
	    
		// 1 enables dragging; any other value disables it.
		if(_canDragg == 1) {
			canDragg = true;
		} else {
			canDragg = false;
		}
		
	}
    
    public bool IsViolettOnBike {
        get { return onBike; }   
    }
	
	public void SetCameraOnPipes(string message, int p) {
	    
		// Mode 0 enters bike mode and looks at the cameraTarget matching the aspect (indices 0 to
		// 4), so cameraTarget needs at least five entries. Mode 1 returns to the hero. Mode 2
		// follows the aspect's target at zoom -8.
		if(p == 0) {
		    
			onBike = true;
			
		    // Mo¿liwe camery 4:3, 3:2, 16:10, 16:9
            if(adventureCamera.perspAspect == CameraAspect.ASPECT_4_3)
                adventureCamera.LookAt(cameraTarget[0], -8.0f, 0.35f, false);
            if(adventureCamera.perspAspect == CameraAspect.ASPECT_3_2 )
                adventureCamera.LookAt(cameraTarget[1], -8.0f, 0.35f, false);
            if(adventureCamera.perspAspect == CameraAspect.ASPECT_16_10)
                adventureCamera.LookAt(cameraTarget[2], -8.0f, 0.35f, false);
            if(adventureCamera.perspAspect == CameraAspect.ASPECT_16_96)
                adventureCamera.LookAt(cameraTarget[3], -8.0f, 0.35f, false);
            if(adventureCamera.perspAspect == CameraAspect.ASPECT_UNKNOWN)
                adventureCamera.LookAt(cameraTarget[4], -8.0f, 0.35f, false);
		
		} 
		
		if(p == 1) {
			
			onBike = false;
			
			adventureCamera.LookAt(currentHero.transform, 0.0f, 0.5f, false);
		} 
                            
        if(p == 2) {
			
			onBike = true;

			if(adventureCamera.perspAspect == CameraAspect.ASPECT_4_3)
                adventureCamera.SetFollowTarget(cameraTarget[0], true);
            if(adventureCamera.perspAspect == CameraAspect.ASPECT_3_2 )
                adventureCamera.SetFollowTarget(cameraTarget[1], true);
            if(adventureCamera.perspAspect == CameraAspect.ASPECT_16_10)
                adventureCamera.SetFollowTarget(cameraTarget[2], true);
            if(adventureCamera.perspAspect == CameraAspect.ASPECT_16_96)
                adventureCamera.SetFollowTarget(cameraTarget[3], true);
            if(adventureCamera.perspAspect == CameraAspect.ASPECT_UNKNOWN)
                adventureCamera.SetFollowTarget(cameraTarget[4], true);
            
            adventureCamera.ZoomValue = -8f;
		}
	}
	
	public void RynnaMoved(string message, int p) {
		
		// Mode 0 plays the pipe clip forward at a third of normal speed and, when water reaches
		// 15, hides waterRynna[1].
		if(p == 0) {
			
			waterRura15.animation.Play("Take 001");
			waterRynnaState.speed = 0.333f;
			waterRura15.animation.Sample();
			
			if(waterPoz[2] == 15) {
				waterRynna[1].animation.Play("water_hide");
				waterRynna[1].animation["water_hide"].speed = 1;
				waterRynna[1].animation.Sample();
				
			}

		}
		
		if(p == 1) {
			
			waterRura15.animation.Play("Take 001");
			waterRynnaState.speed = -0.333f;
			// A negative speed starting from normalizedTime 1 plays the clip backward from its
			// end.
			waterRynnaState.normalizedTime = 1;
			waterRura15.animation.Sample();
			
			if(waterPoz[2] == 15) {
				waterRynna[0].animation.Play("water_hide");
				waterRynna[0].animation["water_hide"].speed = 3;
				waterRynna[0].animation.Sample();
				
				// The coroutine is started by name with false, which switches the kolowrotek off
				// after its delay.
				StartCoroutine("SetKolowrotek", false);
			}
		}
		
        if(p == 9) {
			
			if(waterPoz[2] == 15) {
				
				// Mode 9 starts the fall of the rynna water that game variable 2816 selects. Only
				// waterRynna[0] starts the kolowrotek.
				if(AdventureManager.Instance.GetVariable(2816) == 21) {
					
				    waterRynna[0].SetActive(true);
					waterRynna[0].animation.Play("water_fall");
					waterRynna[0].animation["water_fall"].speed = 3;
					waterRynna[0].animation.Sample();
					StartCoroutine("SetKolowrotek", true);
					
				} else {
					waterRynna[1].SetActive(true);
					waterRynna[1].animation.Play("water_fall");
					waterRynna[1].animation["water_fall"].speed = 1;
					waterRynna[1].animation.Sample();

				}
			}
		}
		
	}
	
	/// <summary>
	/// Waits 0.3 s, then plays cutscene 17, stores the state in game variable 30351 as 1 or 0, and
	/// sets kolowrotekOn so Update eases the wheel. It also toggles every particle system's
	/// emission.
	/// </summary>
	private IEnumerator SetKolowrotek(bool state) {
		
		yield return new WaitForSeconds(0.3f);
		CutsceneManager.Instance.PlayCutsceneChecked(17, true);

		if(state) AdventureManager.Instance.SetVariable(30351, 1);
		else AdventureManager.Instance.SetVariable(30351, 0);
		
		kolowrotekOn = state;
		for(int i = 0; i < kolowrotekParticle.Length; i++) {
			kolowrotekParticle[i].enableEmission = state;
		}
	}
    
    protected override void OnSurfaceUnderInput(InputPhase inputPhase, BroadcastCollider broadcastCollider) {
        // Any press on the surface first tries cutscene 72, then falls through to the base
        // handling.
        if(inputPhase == InputPhase.InputStarted)
            CutsceneManager.Instance.PlayCutsceneChecked(72, true);
        base.OnSurfaceUnderInput(inputPhase, broadcastCollider);
    }
    
     protected override void OnSurfaceInput(InputPhase inputPhase, BroadcastCollider broadcastCollider) {
        if(inputPhase == InputPhase.InputStarted)
            CutsceneManager.Instance.PlayCutsceneChecked(72, true);
        base.OnSurfaceInput(inputPhase, broadcastCollider);
    }
    
    public void SetMlotekOnPosition(string message, int param) {
       
        // Only param 0 acts: it activates the hammer and starts its path from where it stands.
        // MlotekHit fires when the second waypoint is reached.
        if(param == 0) {
            
            mlotek.gameObject.SetActive(true);
            mlotek.curvePaths[0].waypoints[0].transform.position = mlotek.transform.position;
            mlotek.curvePaths[0].waypoints[1].operations.ExecuteOperation += MlotekHit;
        
        }
        
    }
    
    private void MlotekHit() {
        
        // Plays the hammer and each deska's default clip at a quarter of normal speed, then the
        // falling-board sound.
        mlotek.animation.Play();
        for(int i = 0; i < deski.Length; i++) {
            deski[i].animation.Play();
            deski[i].animation[deski[i].animation.clip.name].speed = 0.25f;
            deski[i].animation.Sample();
        }
        SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "14/upad deski");
    }
	
	public void WaterFall(string message, int param) {
	    
		// A param of 0 starts the waterfall sound; any other value stops it.
		if(param == 0) {
		    waterFallSound.Play();
		} else {
		    waterFallSound.Stop(true);
		}
	}
	
	
    public void PlayPedalowanieSound(string message, int p) {
        // 0 stops and 1 starts the pedalling sound; any other value does nothing.
        if(p == 0) pedalowanieSound.Stop(true);
        if(p == 1) pedalowanieSound.Play();
    }


}
