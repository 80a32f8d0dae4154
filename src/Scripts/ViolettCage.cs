/*
 * Drives a swinging cage and Violett inside it. Swipes push the cage's own swing animation, whose
 * blend weight animWeight moves toward targetWeight and decays when left alone, while Violett's
 * animations, head target and idle cycle are switched around it. While telekineza is 0, Update
 * also raises and lowers the fairy's hand, arms canConnect once the swing is strong enough, and
 * then starts the hand-catch QTE at the right point in the swing. ConnectWithFairy ends that phase
 * by zeroing the weights and setting telekineza to 1. Idle variety comes from the RandomizeIdle
 * coroutine, which actions stop and later restart through StopIdle and StartIdle.
 */
using UnityEngine;
using System.Collections;

public class ViolettCage : AdventureItem {
	public GameObject violett;
	/// <summary>
	/// These are states of the cage's own animation; Update sets idle to 1 - animWeight and swipe
	/// to animWeight every frame.
	/// </summary>
	private AnimationState idleState;
	private AnimationState swipeState;
	
	/// <summary>
	/// animWeight chases targetWeight while blendWeight is set; targetWeight is clamped to 0..1.2
	/// each Update.
	/// </summary>
	private float animWeight = 0f;
	private float targetWeight = 0f;
	
	private AnimationState swipeLeft;
	private AnimationState swipeRight;
	
	private AnimationState[] idleAnimation;
	private AnimationState idle;
	
	public enum CageDir { Left, Right };
	
	public FairyCage fairy;
	public GameObject blink;
	
	public GameObject[] lookTarget;
	public NPCHeadController headController;
	
	public enum LookAt {Spinacz, SpinaczDuch, Guzik, Oszczynka, Kartka, Pstryczek, Fairy, Null=99 };
	
	/// <summary>
	/// This is 0 while the swing-and-catch phase runs and 1 after ConnectWithFairy, when swipes
	/// only play cutscene 42.
	/// </summary>
	private int telekineza = 0;
	public PoczatekManager manager;
	
	/// <summary>
	/// Holds the Time.timeSinceLevelLoad of the last accepted swipe; Update lowers the fairy's hand
	/// after 2 s without one.
	/// </summary>
	private float lastSwipeTime;
	
	/// <summary>
	/// Used only in NoSwipe mode, to stop the same direction being pushed twice in a row.
	/// </summary>
	bool leftSwiped = false;
	bool rightSwiped = false;
	
	public override int OnBeforeEnter(bool play) {
		telekineza = AdventureManager.Instance.GetVariable(30136);
		
		if(telekineza == 1) {
			allowHelpHint = false;
			allowInputHint = false;
		} else {
			allowInputHint = true;
			allowHelpHint = true;
		}
		
		return -1;
	}
	
	public override void OnInitialize() {
		base.OnInitialize();
		
		blink.SetActive(false);
		
		targetWeight = 0.0f;
		animWeight = 0.0f;
		
		idleState = animation["idle"];
		swipeState = animation["swipe"];
		
		animation.Blend(idleState.name, 1.0f, 0.0f);
		animation.Blend(swipeState.name, 0.0f, 0.0f);
		
		idleAnimation = new AnimationState[3];
		idleAnimation[0] = violett.animation["PlanszaPoczatek-Idle1"];
		idleAnimation[1] = violett.animation["PlanszaPoczatek-Idle2"];
		idleAnimation[2] = violett.animation["PlanszaPoczatek-Idle3"];
		
		swipeLeft = violett.animation["PlanszaPoczatek-BujanieLewo"];
		swipeRight = violett.animation["PlanszaPoczatek-BujaniePrawo"];
		
		swipeLeft.speed = 0.8f;
		swipeRight.speed = 0.8f;
		
		blendWeight = false;
		
		StartIdle(0.0f);
		
		headController.TargetTransform = null;
	}
	
	public void SetLookTarget(LookAt lookAt) {
		if(lookAt == LookAt.Null) {
			headController.TargetTransform = null;
		} else {
			// The enum value is the index into lookTarget, so the array needs an entry for every
			// value up to Fairy (6); Null is handled above.
			headController.TargetTransform = lookTarget[(int)lookAt].transform;
		}
	}
	
	public void IsScared() {
		StopIdle();
		violett.animation.CrossFade("Spadanie", 0.5f);
		violett.animation.CrossFadeQueued("Zjazd", 0.5f);
	}
	
	public void KartkaClick(string s, int p) {
		// Ignored while the cage swings strongly, at weight 0.6 or more.
		if(animWeight < 0.6f) {
			StopIdle();
			violett.animation.CrossFade("PlanszaPoczatek-SieganiePoKartke", 0.5f);
			
			StartIdle(1.5f);
		
			CutsceneManager.Instance.PlayCutscene(4);
		}
	}
	
	public void CageCrash() {
		violett.animation.CrossFade("WypadZKlatki", 0.5f);
	}
	
	public void ForceMove(float time) {
		StopIdle();
		
		StopCoroutine("CantDoItLoop");
		// Stopping the coroutine by name skips its own reset of this flag, so it is cleared here.
		cantDoItIsPlaying = false;
		violett.animation.CrossFade("PlanszaPoczatek-ForceMove", 0.5f);
		
		StartIdle(time);
	}
	
	public override void OnSwipeSuccess(string successVariable, BroadcastCollider broadcastCollider) {
		if(AdventureScene.Instance.CanPlayCutscene) {
			if(!ViolettPlayerPrefs.NoSwipe) {					
				if(telekineza == 0) {
					lastSwipeTime = Time.timeSinceLevelLoad;
						
					// Variable 30139 picks the direction: 1 swings right and 0 left; other values
					// do nothing.
					if(AdventureManager.Instance.GetVariable(30139) == 1) {
						SwipeRight();
					}
					
					if(AdventureManager.Instance.GetVariable(30139) == 0) {
						SwipeLeft();
					}
				} else {
	
					CutsceneManager.Instance.PlayCutscene(42);
	
				}
			} else {
				// In NoSwipe mode the push follows the cage's current half-cycle and is accepted
				// at most every 0.2 s. The same direction is refused until the other one is used
				// or 1.5 s pass.
				if(ViolettPlayerPrefs.NoSwipe) {
					float s = Time.timeSinceLevelLoad - lastSwipeTime;
					float val = 0.2f;
					
					if(s > 1.5) {
						leftSwiped = false;
						rightSwiped = false;
					}
					
					if(s > val) {
		
						lastSwipeTime = Time.timeSinceLevelLoad;
						
						if(CageDirection == CageDir.Right && !rightSwiped) {						
							SwipeRight();
							rightSwiped = true;
							leftSwiped = false;
						} else if(CageDirection == CageDir.Left && !leftSwiped) {
							SwipeLeft();
							leftSwiped = true;
							rightSwiped = false;
						}
					}
				}	
			}
		}
	}
	
	/// <summary>
	/// Returns the fraction of the playing swing clip's current loop still remaining, or 0 if
	/// neither clip plays; e.g. normalizedTime 2.3 gives 0.7.
	/// </summary>
	private float GetTime() {
		if(violett.animation.IsPlaying(swipeLeft.name)) {
			return 1.0f-(swipeLeft.normalizedTime-Mathf.Floor(swipeLeft.normalizedTime));
		} else if(violett.animation.IsPlaying(swipeRight.name)) {
			return 1.0f-(swipeRight.normalizedTime-Mathf.Floor(swipeRight.normalizedTime));
		}
		
		return 0.0f;
	}
	
	private IEnumerator SwipeDelay(CageDir dir) {
		yield return new WaitForSeconds(GetTime());
		
		if(dir == CageDir.Right) {
			SwipeRight();
		} else {
			SwipeLeft();
		}
	}
	
	private void SwipeRight() {
		// Once the catch is armed, further swipes are ignored.
		if(canConnect) return;
		
		StopCoroutine("SwipeDelay");
		blendWeight = true;
		
		// From rest, the swing phase is set so the cage starts on the matching side; e.g. a Left
		// cage at 0.4 is mirrored to 0.75 - 0.15 = 0.6, which reads as Right.
		if(animWeight < 0.05f) {
			if(CageDirection == CageDir.Left) {
				swipeState.normalizedTime = 0.75f - (CageNormalizedTime - 0.25f);
			} else {
				swipeState.normalizedTime = 0.75f;
			}
			
			targetWeight = animWeight + 0.3f;
			
			SoundPlayer player = SoundSystem.Instance.GetPlayer();
			player.SetPlayerParams(SoundSystem.SoundPlayFlags.Sfx | SoundSystem.SoundPlayFlags.Custom, "1/klatka skrzyp");
			player.Play();
			player.customVolume = targetWeight*0.15f;
			player.AdjustVolume(1.0f);
		} else if(CageDirection == CageDir.Left && CageNormalizedTime < 0.4f) {
			targetWeight = animWeight - 0.3f;
		} else {
			targetWeight = animWeight + 0.3f;
		}
		
		StopIdle();
		violett.animation.CrossFade(swipeRight.name, 0.2f);
		StartIdle(swipeRight.length);
	}
	
	private void SwipeLeft() {
		if(canConnect) return;
		
		StopCoroutine("SwipeDelay");
		blendWeight = true;
		
		if(animWeight < 0.05f) {
			if(CageDirection == CageDir.Right) {
				// This mirrors SwipeRight; e.g. a Right cage at 0.6 maps to 0.25 + 0.15 = 0.4, a
				// Left phase.
				swipeState.normalizedTime = 0.25f + (0.75f - CageNormalizedTime);
			} else {
				swipeState.normalizedTime = 0.25f;
			}
			
			targetWeight = animWeight + 0.3f;
		} else if(CageDirection == CageDir.Right && CageNormalizedTime < 0.9f) {
			targetWeight = animWeight - 0.3f;
		} else {
			targetWeight = animWeight + 0.3f;
		}
		
		StopIdle();
		
		violett.animation.CrossFade(swipeLeft.name, 0.2f);
		StartIdle(swipeLeft.length);
	}
	
	private void HandConnect(float deltaTime) {
		CutsceneManager.Instance.PlayCutscene(38);
		StopIdle();
		violett.animation.CrossFade("PlanszaPoczatek-LapanieWrozkiQTE", 0.5f);
		// The QTE clip starts deltaTime seconds in, matching how far the cage has already passed
		// the catch point.
		violett.animation["PlanszaPoczatek-LapanieWrozkiQTE"].time = deltaTime;
	}
	
	public void ConnectWithFairy(string s, int p) {
		blink.SetActive(true);
		blink.animation.Play();
		blink.animation.Sample();
		
		SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "1/wyladowanie el");
		
		Camera.main.animation.Play();
		
		fairy.ViolettConnected();
		
		targetWeight = 0.0f;
		animWeight = 0.0f;
		
		blendWeight = false;
		
		animation.CrossFade("odepchniecie_violett");
		canConnect = false;	
		
		// Setting telekineza to 1 stops Update's catch logic and turns later swipes into cutscene
		// 42.
		telekineza = 1;
		manager.spinaczItem.allowInputHint = true;
		manager.spinaczItem.gestureType = GestureType.Swipe;
		allowInputHint = false;
		allowHelpHint = false;
	}
	
	public void ResumeViolett() {
		// After 3.8 s the cage blend is forced back to pure idle; the 0 passed to StartIdle makes
		// the idle loop begin with the first clip.
		Invoke("InvokeBlendReset", 3.8f);
		StartIdle(0.0f, 0);
		
		fairy.StartIdle(2.0f);
	}
	
	private void InvokeBlendReset() {
		animation.Blend(idleState.name, 1.0f, 0.0f);
		animation.Blend(swipeState.name, 0.0f, 0.0f);
		animWeight = 0.0f;
	}
	
	bool canConnect = false;
	bool blendWeight = false;
	
	public override void Update() {
		base.Update();
		
		targetWeight = Mathf.Clamp(targetWeight, 0.0f, 1.2f);
				
		float swipeDeltaTime = Time.timeSinceLevelLoad - lastSwipeTime;
		
		if(blendWeight) {
			// The weight approaches the target at rate 4 per second and snaps once within 0.02,
			// which clears blendWeight.
			animWeight = Mathf.Lerp(animWeight, targetWeight, Time.deltaTime*4.0f);
			if(Mathf.Abs(animWeight - targetWeight) < 0.02f) {
				blendWeight = false;
				animWeight = targetWeight;
			}
			
		} else {
			if(!canConnect) {
				
				if(swipeDeltaTime > 2.0f) {
					if(fairy.IsHandOn) {
						fairy.HandOff();
					}
				}
				
				// With no swipe blending, the swing slowly dies away toward zero.
				animWeight = Mathf.Lerp(animWeight, 0.0f, Time.deltaTime*0.1f);
			}
		}

		if(telekineza == 0) {
			// Starting at 0, four +0.3 swipes reach the 1.2 clamp, the first step past 1.0. Arming
			// also needs CageTime within the first 0.1666 s of the loop.
			if(animWeight > 1.0f && !canConnect) {
				if(CageTime > 0.0f && CageTime < 0.1666f) {
					canConnect = true;
				}
			}
				
			// The catch fires once CageTime crosses 0.1666; e.g. at 0.2 the QTE starts 0.0334 s
			// in. The IsPlaying check keeps it from restarting every frame.
			if(canConnect && CageTime > 0.1666f && !violett.animation.IsPlaying("PlanszaPoczatek-LapanieWrozkiQTE")) {
				HandConnect(CageTime - 0.1666f);
				
				AdventureScene.Instance.adventureCamera.cameraPlane.animation.Play("kamera_zoom_hand");
			}
			
			// The fairy's hand is raised only while the weight is past 0.31 and the last swipe is
			// under 2 s old.
			if(animWeight > 0.31f && !fairy.IsHandOn) {
				if(swipeDeltaTime < 2.0f) {
					fairy.HandOn();
				}
				
			}
		}
		
		idleState.weight = 1.0f-animWeight;
		swipeState.weight = animWeight;
	
	}
	
	public void PlaySfx() {
		if(animWeight > 0.08f) {
			SoundPlayer player = SoundSystem.Instance.GetPlayer();
			player.SetPlayerParams(SoundSystem.SoundPlayFlags.Sfx | SoundSystem.SoundPlayFlags.Custom, "1/klatka skrzyp");
			player.Play();
			// The creak volume follows the swing; e.g. weight 1.0 gives 0.2.
			player.customVolume = animWeight*0.2f;
			player.AdjustVolume(1.0f);
		}
	}
	
	public void PlaySfx_Odepchniecie(int volume) {
		SoundPlayer player = SoundSystem.Instance.GetPlayer();
		player.SetPlayerParams(SoundSystem.SoundPlayFlags.Sfx | SoundSystem.SoundPlayFlags.Custom, "1/klatka skrzyp");
		player.Play();
		// e.g. a volume of 100 gives 0.5.
		player.customVolume = volume*0.005f;

		player.AdjustVolume(1.0f);
	}
	
	public float CageNormalizedTime {
		get {
			// Gives the phase within the current swing loop, from 0 up to 1.
			return swipeState.normalizedTime-Mathf.Floor(swipeState.normalizedTime);
		}
	}
	
	public float CageTime {
		get {
			// Gives the seconds into the current swing loop.
			return swipeState.time % swipeState.length;
		}
	}
	
	public CageDir CageDirection {
		get {
			// The first half of the loop is Left (0) and the second half is Right (1); e.g. 0.3 is
			// Left and 0.8 is Right.
			return (CageDir)(int)(Mathf.Floor(CageNormalizedTime*2.0f));
		}
	}
	
	private IEnumerator PlayIdle1() {
		StopIdle();
		
		violett.animation.CrossFade(idleAnimation[0].name, 0.5f);
		
		yield return new WaitForSeconds(0.5f);
		
		SetLookTarget(LookAt.SpinaczDuch);
	}
	
	public void StartIdle(float time = 0.0f, int nextIdle = 1) {
		this.nextIdle = nextIdle;
		
		// Restarting by name keeps just one idle loop running; nextIdle only chooses the first
		// clip.
		StopCoroutine("RandomizeIdle");
		StartCoroutine("RandomizeIdle", time);
	}
	
	public void StopIdle() {
		StopCoroutine("RandomizeIdle");
	}
	
	public void PlayHand() {
		
		StopIdle();
		
		SetLookTarget(LookAt.Null);
		
		violett.animation["PlanszaPoczatek-LapanieWrozki"].speed = 0.7f;
		
		violett.animation.CrossFade("PlanszaPoczatek-LapanieWrozki", 0.5f);
		
		StartIdle(2.5f);
	}
		
	public void PlayNothing() {
		SetLookTarget(LookAt.Null);
		StartIdle(0.0f, 0);
	}
	
	public void PlayListen() {
		StartCoroutine("ListenLoop");
	}
	
	private IEnumerator ListenLoop() {
		StopIdle();
		yield return new WaitForSeconds(0.1f);
		violett.animation.CrossFade("PlanszaPoczatek-Idle1", 0.8f);
		
		yield return new WaitForSeconds(0.5f);
		
		SetLookTarget(LookAt.Fairy);
	}
	
	bool cantDoItIsPlaying = false;
	
	public void CantDoIt(string s, int p) {
		if(!cantDoItIsPlaying) {
			// The flag ignores repeat calls until the loop ends or ForceMove clears it.
			StartCoroutine("CantDoItLoop", p);
		}
	}
	
	private IEnumerator CantDoItLoop(int id) {
		cantDoItIsPlaying = true;
		
		StopIdle();
		violett.animation.CrossFade("PlanszaPoczatek-Idle1", 0.5f);
		
		yield return new WaitForSeconds(0.4f);
		
		if(id == 0) {
			SetLookTarget(LookAt.Spinacz);
		} else if(id == 1) {
			SetLookTarget(LookAt.Pstryczek);
		} else if(id == 2) {
			SetLookTarget(LookAt.Guzik);
		} else if(id == 3) {
			SetLookTarget(LookAt.Oszczynka);
		} else if(id == 4) {
			SetLookTarget(LookAt.Fairy);
		}
		
		// id 9 skips the look pause and goes straight on to NieWiem.
		if(id != 9) {
			yield return new WaitForSeconds(0.9f);
		}
		
		SetLookTarget(LookAt.Null);
		
		yield return new WaitForSeconds(0.1f);
		
		violett.animation.CrossFade("NieWiem", 0.3f);
		
		yield return new WaitForSeconds(2.2f);
		
		StartIdle();
		
		cantDoItIsPlaying = false;
	}
	
	int nextIdle = 1;
	
	private IEnumerator RandomizeIdle(float time) {
		yield return new WaitForSeconds(time);
		
		SetLookTarget(LookAt.Null);
		
		idle = idleAnimation[nextIdle];
		violett.animation.CrossFade(idle.name, 0.8f);
		
		while(true) {
			float waitTime = (idle.length - 0.8f);
			
			if(idle == idleAnimation[0]) {
				// The first idle is held for three of its lengths and the others for one, each
				// minus the 0.8 s cross-fade.
				waitTime = (idle.length*3.0f - 0.8f);
			}
			
			yield return new WaitForSeconds(waitTime);
			
			int r = Random.Range(0,idleAnimation.Length);
			
			AnimationState newIdle = idleAnimation[r];
			
			// A repeat is replaced by the next index, wrapping; with three clips, a repeated 2
			// becomes 0.
			if(newIdle == idle) {
				if(r == idleAnimation.Length-1) {
					r = 0;
				} else {
					r = r+1;
				}
			}
			
			idle = idleAnimation[r];
			violett.animation.CrossFade(idle.name, 0.8f);
		}
	}
}
