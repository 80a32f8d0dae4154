/*
 * Runs the final battle. It loads tuning values (from PlayerPrefs in developer mode), initializes
 * the Violett, spider and plant controllers, and turns drags on a click-intercepting collider into
 * ViolettInputCommand values for the Violett controller. Controllers and input stay disabled until
 * a coroutine enables them five seconds after initialization. Each Update watches Violett's
 * vitality power; when it runs out, a delayed check reloads the last save slot unless the spider
 * is already dying or dead. A developer-only OnGUI panel pauses time to edit tuning, and
 * StartFinalCutscene walks Violett along WalkPoints and plays the closing animations before the
 * outro movie.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class FinalScene : AdventureScene
{
    /// <summary>
    /// Static, so every FinalScene shares them. With these values the flora, cast and vitality
    /// checks all read the Air power, and only the shield reads Water.
    /// </summary>
    static public AdventureManager.PowerType powerFlora = AdventureManager.PowerType.Air;
    static public AdventureManager.PowerType powerCast = AdventureManager.PowerType.Air;
    static public AdventureManager.PowerType powerShield = AdventureManager.PowerType.Water;
    static public AdventureManager.PowerType powerVitality = AdventureManager.PowerType.Air;

    public FinalViolettController violettCtrl;
    public FinalSpidernessController spiderCtrl;
    public FinalShieldingPlant[] plants;
    /// <summary>
    /// Fields marked NonSerialized are not taken from the Inspector; Awake assigns the tuning
    /// values on every load.
    /// </summary>
    [NonSerialized]
    public FinalShieldingPlant currentPlant = null;
    [NonSerialized]
    public int castWeight = 5;
    [NonSerialized]
    public int shieldWeight = 4;
    [NonSerialized]
    public int floraWeight = 3;
    [NonSerialized]
    public int violettHitWeight = 5;
    [NonSerialized]
    public int spidernessHitWeight = 30;
    [NonSerialized]
    public int spidernessHP = 100;
    [NonSerialized]
    public int shieldInterval = 8;
    [NonSerialized]
    public float spidernessAccuracy = 1.2f;
    [NonSerialized]
    public float spidernessShieldInterval = 3.3f;
    [NonSerialized]
    public float additionalChargeTime = 2f;
    public AnimationCurve plantGrowthCurve;
    public AnimationCurve violettBallCurve;
    public AnimationCurve plantColliderSizeCurve;
    public BroadcastCollider clickInterceptor;
    public Camera mainCam;
    public FinalViolettFireball fireball;
    public GameObject violettFireballHit;
    public GameObject[] skandaliczneParticle;
    /// <summary>
    /// Read by FinalCutscene: if it is still false when the battle ends, achievement 9 is set.
    /// </summary>
    [NonSerialized]
    public bool UseFlora;

    public AudioClip[] audioClips;
    public AudioSource audioSrc;

    /// <summary>
    /// PlayerPrefs keys for starting power amounts, used only in developer mode; defaults are 65
    /// Air, 64 Water and 66 Flora, and the debug panel clamps saved values to those maxima.
    /// </summary>
    public static readonly string KEY_START_AIR = "_STARTAIR";
    public static readonly string KEY_START_WATER = "_STARTWATER";
    public static readonly string KEY_START_FLORA = "_STARTFLORA";

    /// <summary>
    /// Reference direction for drag classification: drags toward -X compare positively against it,
    /// drags toward +X negatively.
    /// </summary>
    private Vector3 dirCheck = Vector3.left;
    /// <summary>
    /// World units per second that Violett moves between WalkPoints during the final cutscene.
    /// </summary>
    private float runspeed = 0.6f;
    
    /// <summary>
    /// Developer builds read persisted tuning from PlayerPrefs, using the same defaults as the
    /// release branch. Release builds always reset to the fixed values.
    /// </summary>
    public override void Awake()
    {
        if (AdventureManager.IsDeveloper)
        {
            castWeight = PlayerPrefs.GetInt("_CASTW", 5);
            shieldWeight = PlayerPrefs.GetInt("_SHIELDW", 4);
            floraWeight = PlayerPrefs.GetInt("_FLORAW", 3);
            violettHitWeight = PlayerPrefs.GetInt("_VIOLETTHITW", 5);
            spidernessHitWeight = PlayerPrefs.GetInt("_SPIDERNESSHITW", 30);
            shieldInterval = PlayerPrefs.GetInt("_SHIELDINTERVAL", 8);
            spidernessHP = PlayerPrefs.GetInt("_SPIDERNESSHP", 100);
            spidernessAccuracy = PlayerPrefs.GetFloat("_SPIDERNESSACC", 1.2f);
        }
        else
        {
            castWeight = 5;
            shieldWeight = 4;
            floraWeight = 3;
            violettHitWeight = 5;
            spidernessHitWeight = 30;
            shieldInterval = 8;
            spidernessHP = 100;
            spidernessAccuracy = 1.2f;
        }

        base.Awake();

        // Gravity is cut to about a twelfth of normal for this scene; OnApplicationQuit sets it
        // back to the standard -9.81.
        Physics.gravity = new Vector3(0, -0.81f, 0);

    }

    void OnApplicationQuit()
    {
	    Physics.gravity = new Vector3(0, -9.81f, 0);
    }

    public void PlaySfx(FinalSceneSFX sfx)
    {
        // The clip is picked by the enum's integer value, so audioClips must be ordered like
        // FinalSceneSFX. Volume is the SFX volume times the master volume.
        audioSrc.PlayOneShot(audioClips[(int) sfx], SoundSystem.Instance.SfxVolume * SoundSystem.Instance.MasterVolume);
    }

    public void PlayRandomSfx(FinalSceneSFX start, FinalSceneSFX end)
    {
        // The integer Random.Range excludes its maximum, hence the +1. For example, start 3 and
        // end 5 gives Range(3, 6), which yields 3, 4 or 5.
        int index = UnityEngine.Random.Range((int) start, (int) end + 1);
        PlaySfx((FinalSceneSFX) index);
    }

    /// <summary>
    /// Both overrides turn off saving for the whole final battle.
    /// </summary>
    public override bool AllowEnterSceneAutoSave
    {
        get
        {
            return false;
        }
    }

    public override bool CanSaveGame
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Each plant receives its array index, which CanGrowPlant later compares with Violett's
    /// current level. The controllers are initialized before base.OnInitialize.
    /// </summary>
    public override void OnInitialize()
    {
        AllowSaveGame = false;

        violettFireballHit.SetActive(false);

        violettCtrl.OnInitialize(this);
        spiderCtrl.OnInitialize(this);
        for (int i = 0; i < plants.Length; i++)
        {
            plants[i].OnInitialize(this, i);
        }

        base.OnInitialize();

        clickInterceptor.Input += clickInterceptor_Input;
        clickInterceptor.DragInput += clickInterceptor_DragInput;

        // Controllers and the input collider stay off until ShowStartupHint turns them on, so the
        // player cannot act during the opening delay.
        spiderCtrl.enabled = false;
        violettCtrl.enabled = false;
        clickInterceptor.gameObject.SetActive(false);

        StartCoroutine("ShowStartupHint");

        SetFinalGUI();
    }

    /// <summary>
    /// After five seconds it shows the hint panel and enables both controllers and the input
    /// collider together.
    /// </summary>
    private IEnumerator ShowStartupHint()
    {
        yield return new WaitForSeconds(5);
        gameUI.hints.visible = true;
        spiderCtrl.enabled = true;
        violettCtrl.enabled = true;
        clickInterceptor.gameObject.SetActive(true);
        gameUI.hints.ShowFinalHint();
    }

    /// <summary>
    /// In developer mode the start amounts come from the saved keys. Otherwise any power below 10
    /// is raised to 10 and higher values are kept: Air at 4 becomes 10, while Water at 30 stays 30.
    /// </summary>
    void SetFinalGUI()
    {
        gameUI.amulet.visible = true;
        gameUI.amulet.lerpSpeed = 3;
        
        if (AdventureManager.IsDeveloper)
        {
            this.SetPowerVisible(AdventureManager.PowerType.Air, 2);
            this.SetPowerVisible(AdventureManager.PowerType.Flora, 2);
            this.SetPowerVisible(AdventureManager.PowerType.Water, 2);
        
            this.SetupPower(AdventureManager.PowerType.Air, PlayerPrefs.GetInt(FinalScene.KEY_START_AIR, 65), true);
            this.SetupPower(AdventureManager.PowerType.Flora, PlayerPrefs.GetInt(FinalScene.KEY_START_FLORA, 66), true);
            this.SetupPower(AdventureManager.PowerType.Water, PlayerPrefs.GetInt(FinalScene.KEY_START_WATER, 64), true);
        }
        else
        {
            this.SetPowerVisible(AdventureManager.PowerType.Air, 2);
            this.SetPowerVisible(AdventureManager.PowerType.Flora, 2);
            this.SetPowerVisible(AdventureManager.PowerType.Water, 2);
            
            if (this.GetPower(AdventureManager.PowerType.Air) < 10)
            {
                this.SetupPower(AdventureManager.PowerType.Air, 10, true);
            }
            if (this.GetPower(AdventureManager.PowerType.Flora) < 10)
            {
                this.SetupPower(AdventureManager.PowerType.Flora, 10, true);
            }
            if (this.GetPower(AdventureManager.PowerType.Water) < 10)
            {
                this.SetupPower(AdventureManager.PowerType.Water, 10, true);
            }
        }

        gameUI.FinalRoundGui();
    }

    /// <summary>
    /// Drag state shared by the two input handlers: InputBegan arms it, the first drag event
    /// records the start, and InputEnded consumes it.
    /// </summary>
    Vector3 startPos;
    Vector3 currentPos;
    Vector3 deltaPos;
    float magnitude;
    float startTime;
    float curTime;
    float elapsed;

    /// <summary>
    /// Normalized drag offset from the drag start. When the release came before a meaningful drag,
    /// the Input handler sets the offset to Vector3.left.
    /// </summary>
    public Vector3 ThrowDirection {
        get { return deltaPos.normalized; }
    }
    /// <summary>
    /// Returns the hold duration in seconds, not a distance: elapsed is measured from the first
    /// drag event.
    /// </summary>
    public float ThrowMagnitude {
        get { return elapsed * 1f; }
    }

    /// <summary>
    /// Compared against sqrMagnitude, so 0.1 is a squared distance, about 0.32 world units.
    /// CHARGE_DELAY_TIME is in seconds here, but FinalCutscene also uses it as a normalized
    /// animation time.
    /// </summary>
    const float MIN_DRAG_MAGNITUDE = 0.1f;
    const float CHARGE_DELAY_TIME = 0.3f;
    bool startDragging = false;
    bool dragging = false;
    bool charging = false;
    public void SendCommand(ViolettInputCommand cmd)
    {
        Debug.Log("VIOLETTCMD: " + cmd.ToString());
        violettCtrl.SendCommand(cmd);
    }
    /// <summary>
    /// Release only acts while dragging is still true. Shield and walk gestures clear that flag, so
    /// their release sends nothing. A release that follows no drag event also does nothing, because
    /// only DragInput sets dragging.
    /// </summary>
    void clickInterceptor_Input(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        switch (inputPhase)
        {
            case InputPhase.InputBegan:
                startDragging = true;
                charging = false;
                elapsed = 0;
                magnitude = 0; 
                break;
            case InputPhase.InputEnded:
                if (dragging)
                {
                    curTime = Time.time;
                    // Elapsed is refreshed at release so ThrowMagnitude reflects the full hold
                    // time when Fire is sent.
                    elapsed = curTime - startTime;
                    if (charging)
                    {
                        charging = false;
                        // For a charge with almost no movement (squared distance under 0.1), the
                        // aim is forced to Vector3.left so the shot still has a direction.
                        if (magnitude < MIN_DRAG_MAGNITUDE)
                        {
                            Debug.Log("magnitude: " + magnitude);
                            deltaPos = Vector3.left;
                        }
                        SendCommand(ViolettInputCommand.Fire);
                    }
                    else
                    {
                        // A drag that never became a gesture or a charge counts as a tap and
                        // toggles plant growth.
                        SendCommand(ViolettInputCommand.TogglePlantGrowth);
                    }
                    dragging = false;
                }
                break;
        }
    }
    /// <summary>
    /// The first call after InputBegan records the start point and time. Later calls refresh the
    /// offset and elapsed time, so a charging drag keeps updating the aim until release.
    /// </summary>
    void clickInterceptor_DragInput(Vector3 position, BroadcastCollider broadcastCollider)
    {
        if (startDragging)
        {
            startDragging = false;
            startPos = position;
            startTime = Time.time;
            dragging = true;
        }
        if (dragging)
        {
            currentPos = position;
            deltaPos = currentPos - startPos;
            magnitude = deltaPos.sqrMagnitude;
            curTime = Time.time;
            elapsed = curTime - startTime;
            // Classification happens only once, before charging starts. A charge keeps dragging
            // true so that the release fires.
            if (!charging)
            {
                // A quick, long-enough drag is a gesture. The direction is compared to dirCheck: a
                // dot above 0.707 (within about 45° of -X) toggles the shield, and one below -0.5
                // (within 60° of +X) begins a charge; anything else walks by vertical direction.
                // Example: a move to (-0.5, 0.1) in 0.1 s has squared length 0.26 and dot ≈ 0.98,
                // so the shield toggles.
                if (elapsed < CHARGE_DELAY_TIME && magnitude > MIN_DRAG_MAGNITUDE)
                {
                    float dot = Vector3.Dot((position - startPos).normalized, dirCheck);
                    if (dot > 0.707f)
                    {
                        SendCommand(ViolettInputCommand.ToggleShield);
                        dragging = false;
                    }
                    else if (dot < -0.5)
                    {
                        charging = true;
                        SendCommand(ViolettInputCommand.BeginCharge);
                    }
                    else if (currentPos.y > startPos.y)
                    {
                        SendCommand(ViolettInputCommand.WalkUp);
                        dragging = false;
                    }
                    else
                    {
                        SendCommand(ViolettInputCommand.WalkDown);
                        dragging = false;
                    }
                }
                else if (elapsed >= CHARGE_DELAY_TIME)
                {
                    charging = true;
                    SendCommand(ViolettInputCommand.BeginCharge);
                }
            }
        }
    }

    /// <summary>
    /// Draws a labeled text box for an int and writes back only when the text changed and parses.
    /// Unparsable text is dropped, and the next frame redraws the old value.
    /// </summary>
    public bool IntField(string label, ref int field)
    {
        string oldValue = field.ToString();
        GUILayout.BeginHorizontal();
        GUILayout.Label(label);
        string str = GUILayout.TextField(oldValue, GUILayout.Width(200));
        GUILayout.EndHorizontal();
        if (oldValue != str)
        {
            int intVal = 0;
            if (Int32.TryParse(str, out intVal))
            {
                field = intVal;
                return true;
            }
        }
        return false;
    }

    public bool FloatField(string label, ref float field)
    {
        // The value is shown with the "00.00" format, so 1.2 appears as 01.20. Each edit is parsed
        // and then reformatted on the next redraw.
        string oldValue = field.ToString("00.00");
        GUILayout.BeginHorizontal();
        GUILayout.Label(label);
        string str = GUILayout.TextField(oldValue, GUILayout.Width(200));
        GUILayout.EndHorizontal();
        if (oldValue != str)
        {
            float floatVal = 0f;
            if (float.TryParse(str, out floatVal))
            {
                field = floatVal;
                return true;
            }
        }
        return false;
    }

    private bool guiEnabled = false;
    void ToggleGUI()
    {
        guiEnabled = !guiEnabled;
        // Time stops while the debug panel is open and resumes at normal speed when it closes.
        Time.timeScale = guiEnabled ? 0 : 1;
    }
    void OnGUI()
    {
        // Developer-only. With the panel closed it shows only the spider's HP against its maximum
        // and Violett's vitality power.
        if (!AdventureManager.IsDeveloper)
        {
            return;
        }
        if (!guiEnabled)
        {
            GUILayout.Label("Spiderness: " + spiderCtrl.hp + " / " + spidernessHP);
            GUILayout.Label("Violett: " + GetPower(powerVitality).ToString());
            return;
        }
        int air = PlayerPrefs.GetInt(KEY_START_AIR, 65);
        int water = PlayerPrefs.GetInt(KEY_START_WATER, 64);
        int flora = PlayerPrefs.GetInt(KEY_START_FLORA, 66);

        GUILayout.BeginVertical();

        // Start values are clamped to 0–65 Air, 0–66 Flora and 0–64 Water when saved, and take
        // effect the next time SetFinalGUI runs.
        if (IntField(FinalScene.KEY_START_AIR, ref air)) PlayerPrefs.SetInt(FinalScene.KEY_START_AIR, Mathf.Clamp(air, 0, 65));
        if (IntField(FinalScene.KEY_START_FLORA, ref flora)) PlayerPrefs.SetInt(FinalScene.KEY_START_FLORA, Mathf.Clamp(flora, 0, 66));
        if (IntField(FinalScene.KEY_START_WATER, ref water)) PlayerPrefs.SetInt(FinalScene.KEY_START_WATER, Mathf.Clamp(water, 0, 64));

        // Current powers apply immediately through SetupPower and are not persisted.
        int airp = this.GetPower(AdventureManager.PowerType.Air);
        if (IntField("AIR", ref airp)) this.SetupPower(AdventureManager.PowerType.Air, airp, true);
        int florap = this.GetPower(AdventureManager.PowerType.Flora);
        if (IntField("FLORA", ref florap)) this.SetupPower(AdventureManager.PowerType.Flora, florap, true);
        int waterp = this.GetPower(AdventureManager.PowerType.Water);
        if (IntField("WATER", ref waterp)) this.SetupPower(AdventureManager.PowerType.Water, waterp, true);

        // Each tuning value updates the live field and is saved under the key Awake reads. The hit
        // weight is labeled _VIOLETTHIT but stored as _VIOLETTHITW.
        int cw = castWeight;
        if (IntField("_CASTW", ref cw))
        {
            castWeight = cw;
            PlayerPrefs.SetInt("_CASTW", cw);
        }
        int sw = shieldWeight;
        if (IntField("_SHIELDW", ref sw))
        {
            shieldWeight = sw;
            PlayerPrefs.SetInt("_SHIELDW", sw);
        }
        int fw = floraWeight;
        if (IntField("_FLORAW", ref fw))
        {
            floraWeight = fw;
            PlayerPrefs.SetInt("_FLORAW", fw);
        }
        int vhw = violettHitWeight;
        if (IntField("_VIOLETTHIT", ref vhw))
        {
            violettHitWeight = vhw;
            PlayerPrefs.SetInt("_VIOLETTHITW", vhw);
        }
        int shw = spidernessHitWeight;
        if (IntField("_SPIDERNESSHITW", ref shw))
        {
            spidernessHitWeight = shw;
            PlayerPrefs.SetInt("_SPIDERNESSHITW", shw);
        }
        int siv = shieldInterval;
        if (IntField("_SHIELDINTERVAL", ref siv))
        {
            shieldInterval = siv;
            PlayerPrefs.SetInt("_SHIELDINTERVAL", siv);
        }
        int shp = spidernessHP;
        if (IntField("_SPIDERNESSHP", ref shp))
        {
            spidernessHP = shp;
            PlayerPrefs.SetInt("_SPIDERNESSHP", shp);
        }
        float sacc = spidernessAccuracy;
        if (FloatField("_SPIDERNESSACC", ref sacc))
        {
            spidernessAccuracy = sacc;
            PlayerPrefs.SetFloat("_SPIDERNESSACC", sacc);
        }

        // The else-if means at most one of CLOSE and RESTART acts per frame. RESTART unpauses
        // before reloading the Final location.
        if (GUILayout.Button("CLOSE"))
        {
            ToggleGUI();
        }
        else if (GUILayout.Button("RESTART"))
        {
            ToggleGUI();
            this.SetLocation(Location.Final, Location.Final);
        }

        GUILayout.EndVertical();
    }

    void SetUI()
    {
        // Fills inventory slots 6 through 19 (the loop end is exclusive) with one "flet" each,
        // then shows all three powers and switches the UI to instant mode.
        for (int i = 6; i < 20; i++)
        {
            this.InventorySet(i, "flet", 1);
        }

        this.SetPowerVisible(AdventureManager.PowerType.Air, 2);
        this.SetPowerVisible(AdventureManager.PowerType.Water, 2);
        this.SetPowerVisible(AdventureManager.PowerType.Flora, 2);

        gameUI.instant = true;

    }

    public override void Update()
    {
        if (AdventureManager.IsDeveloper)
        {
            // Developer shortcut: three touches or Caps Lock refill the powers to the same maxima
            // the debug panel allows.
            if (Input.touchCount >= 3 || Input.GetKeyDown(KeyCode.CapsLock))
            {
                this.SetupPower(AdventureManager.PowerType.Air, 65, true);
                this.SetupPower(AdventureManager.PowerType.Flora, 66, true);
                this.SetupPower(AdventureManager.PowerType.Water, 64, true);
            }
            if (Input.GetKeyDown(KeyCode.Tab))
            {
                ToggleGUI();
            }
        }
        // The death check starts only when vitality is at or below zero and at most one fireball
        // exists. deadInvoked lets it start just once per scene load.
        if (!deadInvoked && this.GetPower(powerVitality) <= 0 && FinalViolettFireball.TOTAL_COUNT <= 1)
        {
            deadInvoked = true;
            StartCoroutine("CheckDead");
        }
        base.Update();
    }

    private bool deadInvoked = false;
    /// <summary>
    /// Waits two seconds so a final hit on the spider can resolve; if the spider is then dying or
    /// dead, Violett does not lose. deadInvoked stays set, so vitality is not checked again.
    /// </summary>
    private IEnumerator CheckDead()
    {
        yield return new WaitForSeconds(2);
        if (this.spiderCtrl.CurrentState == FinalSpidernessController.State.Dead || this.spiderCtrl.CurrentState ==FinalSpidernessController.State.Dying)
        {
            yield break;
        }

        // Otherwise Violett is put out of power, input is turned off, the amulet plays its
        // out-of-power effect, and after five more seconds the last save slot loads.
        violettCtrl.state = FinalViolettController.State.OutOfPower;
        DisableController();

        gameUI.amulet.Sky.OutOfPower();
        yield return new WaitForSeconds(5);
        Debug.Log("SETLOC");
        LoadGame(ViolettPlayerPrefs.LastSaveGameSlot);
    }


    /// <summary>
    /// Growth is allowed only on the plant whose index equals Violett's current level, when the
    /// controller agrees and flora power is above zero.
    /// </summary>
    public bool CanGrowPlant(FinalShieldingPlant plant)
    {
        return this.violettCtrl.currentLevel == plant.index && this.violettCtrl.CanGrowPlant() && this.GetPower(powerFlora) > 0;
    }
    /// <summary>
    /// currentPlant is set for the whole growth so CanCastBall can cancel it; EndGrowPlant clears
    /// it after notifying the controller.
    /// </summary>
    public void StartGrowPlant(FinalShieldingPlant plant)
    {
        this.currentPlant = plant;
        this.violettCtrl.StartGrowPlant();
    }
    public void EndGrowPlant(FinalShieldingPlant plant)
    {
        this.violettCtrl.EndGrowPlant();
        this.currentPlant = null;
    }

    private FinalViolettFireball currentFireball;
    /// <summary>
    /// Not a pure query. While Violett is growing a plant, calling it cancels that growth and
    /// returns true. Zero or negative cast power always returns false.
    /// </summary>
    public bool CanCastBall()
    {
        if (this.GetPower(powerCast) <= 0)
        {
            return false;
        }
        if (this.violettCtrl.state == FinalViolettController.State.Idle)
        {
            return true;
        }
        else if (this.violettCtrl.state == FinalViolettController.State.GrowPlant
            && this.currentPlant != null)
        {
            this.currentPlant.CancelGrowth();
            return true;
        }
        return false;
    }
    public FinalViolettFireball GetFireball()
    {
        // Clones the fireball template and activates the clone, so the template itself may stay
        // inactive. currentFireball refers only to the latest clone.
        currentFireball = (UnityEngine.Object.Instantiate(fireball.gameObject) as GameObject).GetComponent<FinalViolettFireball>();
        currentFireball.gameObject.SetActive(true);
        return currentFireball;
    }
    public void EndCast(FinalViolettFireball fireball)
    {

    }

    public void InstantiateViolettHit(Vector3 pos)
    {
        // Spawns an active copy of the hit effect at the given point and destroys it after one
        // second.
        GameObject hit = UnityEngine.Object.Instantiate(violettFireballHit, pos, Quaternion.identity) as GameObject;
        hit.SetActive(true);
        UnityEngine.Object.Destroy(hit, 1);
    }

    /// <summary>
    /// CamFollow is moved onto Violett every frame of the cutscene walk, and WalkPoints are visited
    /// in array order.
    /// </summary>
    public Transform CamFollow;
    public Transform[] WalkPoints;
    public GameObject medialionExplosion;

    public override void EnableInput()
    {
        base.EnableInput();
    }

    /// <summary>
    /// Deactivating the collider stops all drag and click events, which blocks every player
    /// command.
    /// </summary>
    public void DisableController()
    {
        clickInterceptor.gameObject.SetActive(false);
    }

    public void StartFinalCutscene()
    {
        StartCoroutine("FinalCutscene");
    }

    private IEnumerator FinalCutscene()
    {
        // Hint achievements overlap: zero unique hints taken sets both 23 and 22, while one to ten
        // sets only 22.
        if (!UseFlora) SetAchievement(String.Empty, 9);
        if (this.gameUI.hints.uniqeHintsTaken == 0) SetAchievement(String.Empty, 23);
        if (this.gameUI.hints.uniqeHintsTaken <= 10) SetAchievement(String.Empty, 22);

        // The controller is disabled and one frame is yielded before the cutscene takes over
        // Violett's animations.
        violettCtrl.enabled = false;
        yield return 0;

        // Below level 3, Violett plays the walk-in clip, is placed at level 3's position, and
        // plays the walk-out clip. Each loop waits until its clip state is no longer enabled.
        if (violettCtrl.currentLevel < 3)
        {
            violettCtrl.animation.Rewind(FinalViolettController.WALK_IN);
            violettCtrl.animation.Stop(FinalViolettController.IDLE1);
            violettCtrl.animation.Stop(FinalViolettController.IDLE2);
            violettCtrl.animation.CrossFade(FinalViolettController.WALK_IN, 0, PlayMode.StopAll);
            while (violettCtrl.animation[FinalViolettController.WALK_IN].enabled)
            {
                yield return 0;
            }
            violettCtrl.transform.position = violettCtrl.levels[3].transform.position;
            violettCtrl.animation.Rewind(FinalViolettController.WALK_OUT);
            violettCtrl.animation.CrossFade(FinalViolettController.WALK_OUT, 0, PlayMode.StopAll);
            violettCtrl.animation.CrossFadeQueued(FinalViolettController.IDLE1);
            while (violettCtrl.animation[FinalViolettController.WALK_OUT].enabled)
            {
                yield return 0;
            }
        }

        violettCtrl.animation[FinalViolettController.WALK].wrapMode = WrapMode.Loop;
        violettCtrl.animation.Play(FinalViolettController.WALK);
        int currentPoint = 0;
        while (true)
        {
            // Moves toward the current point at runspeed. At 60 fps each step is about 0.01 units,
            // which matches the arrival tolerance.
            float lastDistance = Vector3.Distance(violettCtrl.transform.position, WalkPoints[currentPoint].position);
            var dir = -(violettCtrl.transform.position - WalkPoints[currentPoint].position).normalized;
            violettCtrl.transform.position += dir * Time.deltaTime * runspeed;
            CamFollow.transform.position = violettCtrl.transform.position;
            float currentDistance = Vector3.Distance(violettCtrl.transform.position, WalkPoints[currentPoint].position);
            // Advances when the distance grew, meaning Violett passed the point, or is within 0.01
            // units. This keeps a frame-sized step from circling the target.
            if (currentDistance > lastDistance || Mathf.Abs(lastDistance) < 0.01f || Mathf.Abs(currentDistance) < 0.01f)
            {
                Debug.Log("Next Point " + currentPoint);
                currentPoint++;
            }
            // After the last point, Violett is snapped exactly onto it before the loop ends.
            if (currentPoint >= WalkPoints.Length)
            {
                violettCtrl.transform.position = WalkPoints[currentPoint - 1].position;
                break;
            }
            yield return 0;
        }
        violettCtrl.animation.Blend(FinalViolettController.WALK, 0);
        violettCtrl.animation.CrossFade(FinalViolettController.IDLE2);
        violettCtrl.animation.CrossFadeQueued(FinalViolettController.IDLE1);

        yield return new WaitForSeconds(2);

        violettCtrl.animation.Rewind(FinalViolettController.GROWTH);
        violettCtrl.animation.CrossFade(FinalViolettController.GROWTH);
        violettCtrl.SetSpellActive(true);
        // The growth pose runs to 60% of its clip and the strong cast to 30%. The spell effect is
        // active only between those two marks.
        while (violettCtrl.animation[FinalViolettController.GROWTH].normalizedTime < 0.6f)
            yield return 0;

        violettCtrl.animation.Rewind(FinalViolettController.STRONG_CAST);
        violettCtrl.animation.CrossFade(FinalViolettController.STRONG_CAST);
        while (violettCtrl.animation[FinalViolettController.STRONG_CAST].normalizedTime < CHARGE_DELAY_TIME)
            yield return 0;
        violettCtrl.SetSpellActive(false);

        // Plays the main camera's animation and the medallion explosion at the scene object's
        // position, then after 2.5 seconds switches to the outro movie from the menu location.
        Camera.main.animation.Play();
        medialionExplosion.SetActive(true);
        medialionExplosion.GetComponent<HitExplosion>().Show(transform.position, 1.5f, transform.position.z);

        yield return new WaitForSeconds(2.5f);

        AdventureScene.Instance.SetMovieLocation(Location.Menu, "Outro");

        Debug.Log("---> Final battle END");
    }
}
