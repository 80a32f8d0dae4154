/*
 * Drives the Grasshopper boat's arrival, idle and departure clips and the effects tied to them.
 * Awake registers clip events so the engine sound and the particles switch on early in each travel
 * clip and off near its end. It also disables the AdventureItem until arrival finishes. After
 * arrival, the idle clip plays and IdleTimer restarts; when the timer ticks, Update starts
 * departure and disables the item again, unless Boat.StartInSequence has stopped the timer.
 * Finishing departure changes the location to Location.Ogrod only when Violett is aboard.
 */
using UnityEngine;

public class GrasshopperBoatAnimations : AnimationHandler
{
    public const string CLIP_PRZYPLYWA = "Animacje_statku_przyplywa2";
    public const string CLIP_IDLE = "Animacje_statku_idle2";
    public const string CLIP_ODPLYWA = "Animacje_statku_odplywa2";

    private SimpleTimer IdleTimer = new SimpleTimer(6, SimpleTimer.TimerType.ONCE);

    public bool TransportSequenceContinues = false;

    public WyspaController Controller;
    public string OnBeforeEnterClipName;
    public float OnBeforeEnterClipTime;

    public GameObject KliwaterParticles;

    public SoundPlayer MotorekSound;

    private void OnEngineStoppedPrzyplywa()
    {
        MotorekSound.FadeOut(0.1f);

        // On low-end devices the particles are skipped, but the sound still fades.
        if (!WyspaScene.IsLowEnd)
        {
            ParticleEmitter emi = KliwaterParticles.GetComponent<ParticleEmitter>();
            emi.emit = false;
        }
    }

    private void OnEngineStoppedOdplywa()
    {
        // Departure fades out over 1 instead of the 0.1 used on arrival.
        MotorekSound.FadeOut(1f);

        if (!WyspaScene.IsLowEnd)
        {
            ParticleEmitter emi = KliwaterParticles.GetComponent<ParticleEmitter>();
            emi.emit = false;
        }
    }

    private void OnEngineStarted()
    {
        MotorekSound.Play();
        
        if (!WyspaScene.IsLowEnd)
        {
            ParticleEmitter emi = KliwaterParticles.GetComponent<ParticleEmitter>();
            emi.emit = true;
        }        
    }

    public override void Awake()
    {
        base.Awake();

        // Each travel clip gets three events: engine on, engine off and a finish handler.
        BuildOnStartedEvent(CLIP_ODPLYWA, "OnEngineStarted", 0.05f);
        BuildOnFinishedEvent(CLIP_ODPLYWA, "OnEngineStoppedOdplywa", 0.95f);
        BuildOnFinishedEvent(CLIP_ODPLYWA, "OnOdplywaFinished", 1f);
        BuildOnStartedEvent(CLIP_PRZYPLYWA, "OnEngineStarted", 0.05f);
        BuildOnFinishedEvent(CLIP_PRZYPLYWA, "OnEngineStoppedPrzyplywa", 0.95f);
        BuildOnFinishedEvent(CLIP_PRZYPLYWA, "OnPrzyplywaFinished", 1f);

        AdventureItem item = GetComponent<AdventureItem>();
        item.SetObjectEnabled(false);
    }

    public void OnOdplywaFinished()
    {
        TransportSequenceContinues = false;

        if (Controller.IsViolettOnGrasshopperBoat())
        {
            AdventureScene.Instance.SetLocation(Location.Ogrod);
        }

    }

    public void OnPrzyplywaFinished()
    {
        // Arrival ends in the idle clip, and the item becomes usable only at this point.
        CrossFadeToClip( CLIP_IDLE, 1);
        IdleTimer.Restart();

        AdventureItem item = GetComponent<AdventureItem>();
        item.SetObjectEnabled(true);
    }
    public void PlayOdplywaClip()
    {
        CrossFadeToClip( CLIP_ODPLYWA, 1);
        TransportSequenceContinues = true;
    }
    public void PlayPrzyplywaClip()
    {
        PlayClip( CLIP_PRZYPLYWA);
        TransportSequenceContinues = true;
    }
    public void PlayIdleClip()
    {
        PlayClip( CLIP_IDLE);
        TransportSequenceContinues = true;
    }

    public void Update()
    {
        if(IdleTimer.Tick())
        {
            PlayOdplywaClip();
            AdventureItem item = GetComponent<AdventureItem>();
            item.SetObjectEnabled(false);       
        }
    }

    public void StopIdleTimer()
    {
        IdleTimer.Disable();
    }

}
