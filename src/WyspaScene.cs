/*
 * Scene controller. Methods taking (string, int) forward requests to the player controller, swans,
 * diva, weather and three fly items. It also runs a timed telekinesis flies game: ToFliesGame and
 * FromFliesGame swap the grouped AllFlies object for three separate flies and mirror the mode in
 * adventure variable 30320, which OnEnter reads back. Update ends the game when its 12-second
 * timer fires or when Violett's state becomes 0. Each frame it also places two sound transforms
 * relative to the camera. Write and Read store camera, fly, collider, controller and weather data
 * in matching order.
 */
using UnityEngine;

public class WyspaScene : AdventureScene
{
    /// <summary>
    /// Together with developer mode, this gates the number-key cutscene shortcuts in Update and the
    /// GUI label in OnGUI.
    /// </summary>
    private bool _WYSPA_DEBUG = false;
    /// <summary>
    /// One-shot time limit for the flies game. ToFliesGame restarts it and FromFliesGame disables
    /// it.
    /// </summary>
    private SimpleTimer TelekinesisGameTimer = new SimpleTimer(12.0f, SimpleTimer.TimerType.ONCE);

	public SoundPlayer    AltarSound;
	public AdventureItem  Elevator;
	public Transform FliesPosition;
	public Transform AltarPosition;
	public Transform BzyczenieSound;
	public Transform AltarSound2;
	public Transform MotorekPosition;
	public Transform MotorekSound;
	public MeshCollider[] Water;

    private bool FliesGameEnabled = false;

    /// <summary>
    /// Static, so once ApplyLowestQuality sets it, it stays true for every later instance in the
    /// process.
    /// </summary>
    public static bool IsLowEnd { get { return _IsLowEnd; } }
    static bool _IsLowEnd = false;

	public DivaNPC		   Diva;
	public WeatherChanger  Weather;
	public WyspaController MyController;
	public Swans 		   Swans;
	public NPCController   Violett;
	public FlyItem  Fly1;
	public FlyItem  Fly2;
	public FlyItem  Fly3;
	public AdventureItem   AllFlies;

	public  void ThrowFliesToZabon(string stringParam, int intParam)
	{
		// Variable 30300 picks how many flies fall: 1 throws Fly1, 2 throws Fly1 and Fly2, 3
		// throws all three, and any other value throws none.
		int whatToThrow = AdventureManager.Instance.GetVariable(30300);
		if( whatToThrow == 1)
		{
			Fly1.StartFallingToZabon();
		}
		else if( whatToThrow == 2)
		{
			Fly1.StartFallingToZabon();
			Fly2.StartFallingToZabon();			
		}
		else if( whatToThrow == 3)
		{
			Fly1.StartFallingToZabon();
			Fly2.StartFallingToZabon();
			Fly3.StartFallingToZabon();
		}
	}


    public void NextWeather(string stringParam, int intParam)
	{
		int oldMusic = Diva.GetCurrentMusic();
		Diva.ChangeToNextMusic();
		int newMusic = Diva.GetCurrentMusic();
		// Weather reacts only to a real change. The music index is cast directly to WyspaPogoda,
		// so the two numberings must match.
		if(oldMusic != newMusic)
			Weather.OnDivaChangedMusic((WyspaPogoda)newMusic);
	}

	public void ChangeWeatherToLastGivenMusic(string stringParam, int intParam)
	{
		int oldMusic = Diva.GetCurrentMusic();
		Diva.ChangeToLastGivenMusic();
		int newMusic = Diva.GetCurrentMusic();
		if(oldMusic != newMusic)
			Weather.OnDivaChangedMusic((WyspaPogoda)newMusic);
	}
	
	public override void Start()
	{
		base.Start();
		// These indices, 0 to 2, are the numbers used by the which and intParam arguments of the
		// fly callbacks below.
		Fly1.Index = 0;
		Fly2.Index = 1;
		Fly3.Index = 2;
	}
	public void SwansAttack(string stringParam, int intParam)
	{
		Swans.Attack();
	}
	
	public bool AreAllFliesTelekinesed()
	{
		return Fly1.Telekinesed && Fly2.Telekinesed && Fly3.Telekinesed;
	}
	
	public void UnleashFlies()
	{
		// Only flies not yet telekinesed arrive; the same rule holds in FliesAway.
		if(Fly1.Telekinesed == false)
			Fly1.Arrive();
		if(Fly2.Telekinesed == false)
			Fly2.Arrive();
		if(Fly3.Telekinesed == false)
			Fly3.Arrive();
	}
	
	public void FliesAway()
	{
		if(Fly1.Telekinesed == false)
			Fly1.FlyAway();
		if(Fly2.Telekinesed == false)
			Fly2.FlyAway();
		if(Fly3.Telekinesed == false)
			Fly3.FlyAway();
	}
	
	public void OnFlyTelekinesedAnimationStarted(int which)
	{
		// While one fly's telekinesis animation plays, the other untelekinesed flies are hidden.
		// For example, which 1 hides Fly1 and Fly3 if they are untouched. Values outside 0 to 2 do
		// nothing.
		if(which == 0)
		{
			if(Fly2.Telekinesed == false)
				Fly2.SetObjectEnabled(false);
			if(Fly3.Telekinesed == false)
				Fly3.SetObjectEnabled(false);
		}
		else if(which == 1)
		{
			if(Fly1.Telekinesed == false)
				Fly1.SetObjectEnabled(false);
			if(Fly3.Telekinesed == false)
				Fly3.SetObjectEnabled(false);
		}
		else if(which == 2)
		{
			if(Fly1.Telekinesed == false)
				Fly1.SetObjectEnabled(false);
			if(Fly2.Telekinesed == false)
				Fly2.SetObjectEnabled(false);
		}
	}
	
	public void OnFlyTelekinesedAnimationFinished(int which)
	{
		// Mirrors OnFlyTelekinesedAnimationStarted, showing again the flies that it hid.
		if(which == 0)
		{
			if(Fly2.Telekinesed == false)
				Fly2.SetObjectEnabled(true);
			if(Fly3.Telekinesed == false)
				Fly3.SetObjectEnabled(true);
		}
		else if(which == 1)
		{
			if(Fly1.Telekinesed == false)
				Fly1.SetObjectEnabled(true);
			if(Fly3.Telekinesed == false)
				Fly3.SetObjectEnabled(true);
		}
		else if(which == 2)
		{
			if(Fly1.Telekinesed == false)
				Fly1.SetObjectEnabled(true);
			if(Fly2.Telekinesed == false)
				Fly2.SetObjectEnabled(true);
		}
	}
	
	public void OnMusicGivenToDiva(string stringParam, int intParam)
	{
		Diva.OnMusicGivenToDiva((WyspaPogoda)intParam);
	}
	
	public int GetDivaMusicsNo()
	{
		return Diva.GetMusicsNo();
	}
	
	public void GoIntoSmallBoat(string stringParam, int intParam)
	{
		MyController.GoIntoSmallBoat();
	}
	
	public void SitDownSmallBoat(string stringParam, int intParam)
	{
		MyController.SitDownSmallBoat();
	}

	public void SitDownSmallBoat2(string stringParam, int intParam)
	{
		MyController.SitDownSmallBoat2();
	}

	public void GoOutSmallBoat(string stringParam, int intParam)
	{
		MyController.GoOutSmallBoat();
	}

	public void AttachToSmallBoat(string stringParam, int intParam)
	{
		MyController.AttachToSmallBoat();
	}

	public void AttachToGrasshopperBoat(string stringParam, int intParam)
	{
		MyController.AttachToGrasshopperBoat();
	}

	public void AttachToElevator(string stringParam, int intParam)
	{
		MyController.AttachToElevator();
	}

	public void AttachToWalkmesh(string stringParam, int intParam)
	{
		MyController.AttachToWalkmesh();
	}

	public void GoOutGrasshopperBoat(string stringParam, int intParam)
	{
		MyController.GoOutGrasshopperBoat();
	}

	public void GoIntoGrasshopperBoat(string stringParam, int intParam)
	{
		MyController.GoIntoGrasshopperBoat();
	}

	public void GoIntoGrasshopperBoat2(string stringParam, int intParam)
	{
		MyController.GoIntoGrasshopperBoat2();
	}

	public void GoOutGrasshopperBoat2(string stringParam, int intParam)
	{
		MyController.GoOutGrasshopperBoat2();
	}

	public void ForceJump(string StringParam, int intParam)
	{
		MyController.ForceJump(intParam);
	}

	public bool AreSwansBlockingPass()
	{
		return Swans.AreSwansBlockingPass();
	}

	public void GoAwaySwans()
	{
		Swans.GoAway();	
	}
	
	// FLIES GAME FUNCTIONS //

	private bool IsFliesGameEnabled()
	{
		return FliesGameEnabled;
	}

	private void ToFliesGame()
	{	
        // Plays cutscene 46, marks the game on in the field and in variable 30320, swaps the group
        // for the three flies, and starts the time limit.
        CutsceneManager.Instance.PlayCutscene(46);
		FliesGameEnabled = true;
		AdventureManager.Instance.SetVariable(30320, 1);
		AllFlies.SetObjectEnabled(false);
		Fly1.SetObjectEnabled(true);
		Fly2.SetObjectEnabled(true);
		Fly3.SetObjectEnabled(true);

        TelekinesisGameTimer.Restart();
	}

	private void FromFliesGame()
	{
        // The timer is disabled first so it cannot end the game a second time.
        TelekinesisGameTimer.Disable();
		
        CutsceneManager.Instance.PlayCutscene(47);
		FliesGameEnabled = false;
		AdventureManager.Instance.SetVariable(30320, 0);
		// The group object returns only while at least one fly is still untelekinesed.
		if( ! AreAllFliesTelekinesed())
			AllFlies.SetObjectEnabled(true);
	}

    public void OnTelekinesisGameStarted(string StringParam, int intParam)
    {
        ToFliesGame();
    }

    public void OnTelekinesisGameFinished()
    {
        FromFliesGame();
    }


    public override void Update()
    {
		base.Update();

        // Number keys 1 to 8 play cutscenes 99 to 106.
        if( AdventureManager.IsDeveloper && _WYSPA_DEBUG ){
            if (Input.GetKeyDown(KeyCode.Alpha1))
                CutsceneManager.Instance.PlayCutscene(99);
            
            if (Input.GetKeyDown(KeyCode.Alpha2))
                CutsceneManager.Instance.PlayCutscene(100);
            
            if (Input.GetKeyDown(KeyCode.Alpha3))
                CutsceneManager.Instance.PlayCutscene(101);
            
            if (Input.GetKeyDown(KeyCode.Alpha4))
                CutsceneManager.Instance.PlayCutscene(102);
            
            if (Input.GetKeyDown(KeyCode.Alpha5))
                CutsceneManager.Instance.PlayCutscene(103);
            
            if (Input.GetKeyDown(KeyCode.Alpha6))
                CutsceneManager.Instance.PlayCutscene(104);
            
            if (Input.GetKeyDown(KeyCode.Alpha7))
                CutsceneManager.Instance.PlayCutscene(105);
            
            if (Input.GetKeyDown(KeyCode.Alpha8))
                CutsceneManager.Instance.PlayCutscene(106);
        }
        
        if( TelekinesisGameTimer.Tick() ){
            OnTelekinesisGameFinished();
        }

        // Ends the game early if Violett's state, taken as an int, is 0 while the game is on.
        if( IsFliesGameEnabled() && (int)Violett.state == 0 )
        {
            OnTelekinesisGameFinished();
        }

		// Puts the emitter at the camera plus the offset from Violett to the flies. For example,
		// flies 3 units east of Violett put the sound 3 units east of the camera, so it is heard
		// from the flies' direction.
		Vector3 posDiff = ( FliesPosition.transform.position - Violett.transform.position);
		BzyczenieSound.position = GetComponent<Camera>().transform.position + posDiff;

		posDiff = ( AltarPosition.transform.position - Violett.transform.position);
		AltarSound2.position = GetComponent<Camera>().transform.position + posDiff;
    }

	public void OnAllFliesTelekinesed(string StringParam, int intParam)
	{
		Weather.OnAllFliesTelekinesed();
	}

	public void PlayAltarSound(string stringParam, int intParam)
	{
		AltarSound.Play();
	}
	
	public void StopAltarSound(string stringParam, int intParam)
	{
		AltarSound.Stop(true);
	}

	public override void Write(GameBinaryWriter writer)
	{
		// The field order here must match Read exactly: base data, zoom, look speed, three fly
		// flags, the MUCHY collider, controller, weather.
		base.Write(writer);
		
		float zoomVar = AdventureScene.Instance.adventureCamera.ZoomValue;
		writer.Write(zoomVar);
		
		float lookVar = AdventureScene.Instance.adventureCamera.LookSpeedValue;
		writer.Write(lookVar);
		
		writer.Write(Fly1.Telekinesed);
		writer.Write(Fly2.Telekinesed);
		writer.Write(Fly3.Telekinesed);

        // Needs a root object named MUCHY with a Collider; if it is missing, Find returns null and
        // saving throws. Read has the same requirement.
        GameObject muchy = GameObject.Find("/MUCHY");
        writer.Write(muchy.GetComponent<Collider>().enabled);
		MyController.Write(writer);
		Weather.Write(writer);
	}
	
	public override void Read(GameBinaryReader reader)
	{
		base.Read(reader);
		float zoomVar = reader.ReadSingle();
		float lookVar = reader.ReadSingle();
		// The camera is pointed back at Violett with the saved zoom and look speed before the
		// remaining fields are read.
		AdventureScene.Instance.adventureCamera.LookAt(Violett.gameObject.transform, zoomVar, lookVar, false);
		Fly1.Telekinesed = reader.ReadBoolean();
		Fly2.Telekinesed = reader.ReadBoolean();
		Fly3.Telekinesed = reader.ReadBoolean();

        GameObject muchy = GameObject.Find("/MUCHY");
        muchy.GetComponent<Collider>().enabled = reader.ReadBoolean();
		MyController.Read(reader);
		Weather.Read(reader);
	}

	public void DetermineNextWeather(string stringParam, int intParam)
	{
		int newMusic = Diva.DetermineNextMusic();
		// Stored under the string key "NextWeather" rather than a numbered variable.
		AdventureManager.Instance.SetVariable("NextWeather", newMusic);
	}

	public override int OnBeforeEnter(bool play = true)
	{
		int retVal = base.OnBeforeEnter(play);
		
		// Runs after the base setup; weather first, then the WyspaController on Violett's object.
		Weather.OnBeforeEnter();
		Violett.GetComponent<WyspaController>().OnBeforeEnter();
		return retVal;
	}

	public void OnGrashopperBoatCall(string stringParam, int intParam)
	{
		Boat grasshopperBoat = MyController.GetGrasshopperBoat();
		GrasshopperBoatAnimations grasshopperBoatAnimations = grasshopperBoat.GetComponent<GrasshopperBoatAnimations>();

		// Calls the boat in only when its transport sequence is not already running.
		if(grasshopperBoatAnimations.TransportSequenceContinues == false)
			grasshopperBoatAnimations.PlayPrzyplywaClip();
	}

    void OnGUI()
    {   
        if( AdventureManager.IsDeveloper && _WYSPA_DEBUG ){
            GUILayout.Label("Can save: " + CanSaveGame);
        }
    }

	public void OnFlyTelekinesed(int index)
	{
		// Buzzing is muted once all three flies are telekinesed.
		if(Fly1.Telekinesed && Fly2.Telekinesed && Fly3.Telekinesed)
			Weather.SoundBzyczenieMuch.mute = true;
	}

	public void OnFlyIsPushed(string stringParam, int intParam)
	{
		// intParam 0 to 2 selects the fly; any other value does nothing.
		if(intParam == 0)
			Fly1.ToPushed();
		else if(intParam == 1)
			Fly2.ToPushed();
		else if(intParam == 2)
			Fly3.ToPushed();
	}

	public override int OnEnter(bool play = true)
	{
		int retVal = base.OnEnter(play);
		// The mode is reapplied on every entry, so an entry with 30320 at 0 still runs
		// FromFliesGame, including its cutscene 47 request and the AllFlies check.
		int fliesState = AdventureManager.Instance.GetVariable(30320);
		if( fliesState == 0 )
		{
			FromFliesGame();
		}
		else
		{
			ToFliesGame();
		}

		return retVal;
	}

    protected override void ApplyLowestQuality()
    {
        base.ApplyLowestQuality();
        _IsLowEnd = true;
    }

	public void ActivateWater(string stringParam, int intParam)
	{
		// Enables every water mesh collider along with the swans' collider; DeactivateWater
		// reverses both.
		for(int i = 0;i < Water.Length;i++)
			Water[i].enabled = true;

        AdventureItem swanAdventureItem = this.Swans.GetComponent<AdventureItem>();
        swanAdventureItem.SetColliderEnabled(true, true);
	}
	
	public void DeactivateWater(string stringParam, int intParam)
	{
		for(int i = 0;i < Water.Length;i++)
			Water[i].enabled = false;

        AdventureItem swanAdventureItem = this.Swans.GetComponent<AdventureItem>();
        swanAdventureItem.SetColliderEnabled(false, true);
	}
}
