/*
 * Ties the small boat's path clips to the rowing animation, the particles and the WyspaController
 * callbacks. Awake registers a start event and a finish event on every path clip, so rowing starts
 * when any path begins and stops when it ends. CLIP_IDLE_WINDA and CLIP_IDLE_KARTKA finish with
 * their own controller callbacks; every other clip reports a plain path finish.
 */
using UnityEngine;

public class SmallBoatPositionAnimations : AnimationHandler
{
    private const string CLIP_WINDA_IDLE = "Lodka_poz_winda_idle";
    private const string CLIP_IDLE_WINDA = "Lodka_poz_idle_winda";
    private const string CLIP_IDLE_KARTKA = "Lodka_poz_idle_kartka";
    private const string CLIP_IDLE_GORA_IDLE = "Lodka_poz_idle_gora_idle";
    private const string CLIP_IDLE_DOL_IDLE = "Lodka_poz_idle_dol_idle";
    private const string CLIP_IDLE_LABEDZIE_IDLE = "Lodka_poz_idle_labedzie_idle";
    private const string CLIP_IDLE_WYSEPKA = "Lodka_poz_idle_wysepka";
    private const string CLIP_WYSEPKA_IDLE = "Lodka_poz_wysepka_idle";
    private const string CLIP_KARTKA_IDLE = "Lodka_poz_kartka_idle";

    public Animation Wioslowanie;

    public WyspaController controller;

    public GameObject[] KliwaterParticles;

    public override void Awake()
    {
        base.Awake();

        // The start events sit at time 0, so rowing and the particles switch on with the first
        // frame of each path clip.
        BuildOnStartedEvent(CLIP_WINDA_IDLE, "OnPathStarted", 0f);
        BuildOnStartedEvent(CLIP_IDLE_WINDA, "OnPathStarted", 0f);
        BuildOnStartedEvent(CLIP_IDLE_KARTKA, "OnPathStarted", 0f);
        BuildOnStartedEvent(CLIP_IDLE_GORA_IDLE, "OnPathStarted", 0f);
        BuildOnStartedEvent(CLIP_IDLE_DOL_IDLE, "OnPathStarted", 0f);
        BuildOnStartedEvent(CLIP_IDLE_LABEDZIE_IDLE, "OnPathStarted", 0f);
        BuildOnStartedEvent(CLIP_IDLE_WYSEPKA, "OnPathStarted", 0f);
        BuildOnStartedEvent(CLIP_WYSEPKA_IDLE, "OnPathStarted", 0f);
        BuildOnStartedEvent(CLIP_KARTKA_IDLE, "OnPathStarted", 0f);

        // The finish events sit at 1, while every start event sits at 0.
        BuildOnFinishedEvent(CLIP_WINDA_IDLE, "OnPathFinished", 1f);
        BuildOnFinishedEvent(CLIP_IDLE_WINDA, "OnPathToWindaFinished", 1f);
        BuildOnFinishedEvent(CLIP_IDLE_KARTKA, "OnPathToNutkiFinished", 1f);
        BuildOnFinishedEvent(CLIP_IDLE_GORA_IDLE, "OnPathFinished", 1f);
        BuildOnFinishedEvent(CLIP_IDLE_DOL_IDLE, "OnPathFinished", 1f);
        BuildOnFinishedEvent(CLIP_IDLE_LABEDZIE_IDLE, "OnPathFinished", 1f);
        BuildOnFinishedEvent(CLIP_IDLE_WYSEPKA, "OnPathFinished", 1f);
        BuildOnFinishedEvent(CLIP_WYSEPKA_IDLE, "OnPathFinished", 1f);
        BuildOnFinishedEvent(CLIP_KARTKA_IDLE, "OnPathFinished", 1f);
    }

    /// <summary>
    /// Each entry needs a ParticleEmitter component; on low-end devices none of them is touched.
    /// </summary>
    private void OnRowingFinished()
    {
        if (!WyspaScene.IsLowEnd)
        {
            for (int i = 0; i < KliwaterParticles.Length; i++)
            {
                ParticleEmitter emi = KliwaterParticles[i].GetComponent<ParticleEmitter>();
                emi.emit = false;
            }
        }
    }

    private void OnRowingStarted()
    {
        if (!WyspaScene.IsLowEnd)
        {
            for (int i = 0; i < KliwaterParticles.Length; i++)
            {
                ParticleEmitter emi = KliwaterParticles[i].GetComponent<ParticleEmitter>();
                emi.emit = true;
            }
        }
    }

    /// <summary>
    /// The rowing clip is stopped and then sampled at its length, which leaves the oars in the
    /// clip's final pose instead of wherever playback halted.
    /// </summary>
    public void OnPathFinished()
    {
        Wioslowanie.Stop("LudkaWioslowanie");
        Wioslowanie.gameObject.SampleAnimation(Wioslowanie["LudkaWioslowanie"].clip, Wioslowanie["LudkaWioslowanie"].length);
        controller.OnSmallBoatPathFinished();
        OnRowingFinished();
    }

    /// <summary>
    /// Sampling at 0 before Play makes the rowing start from its first frame, even after a finish
    /// left the oars on the last frame.
    /// </summary>
    public void OnPathStarted()
    {
        Wioslowanie.gameObject.SampleAnimation(Wioslowanie["LudkaWioslowanie"].clip, 0);
        Wioslowanie.Play("LudkaWioslowanie");
        controller.OnSmallBoatPathStarted();
        OnRowingStarted();
    }
    /// <summary>
    /// Does the same teardown as OnPathFinished, but reports the Nutki path to the controller.
    /// </summary>
    public void OnPathToNutkiFinished()
    {
        Wioslowanie.Stop("LudkaWioslowanie");
        Wioslowanie.gameObject.SampleAnimation(Wioslowanie["LudkaWioslowanie"].clip, Wioslowanie["LudkaWioslowanie"].length);
        controller.OnSmallBoatPathToNutkiFinished();
        OnRowingFinished();
    }
    /// <summary>
    /// Does the same teardown, but reports the ride to the elevator as finished.
    /// </summary>
    public void OnPathToWindaFinished()
    {
        Wioslowanie.Stop("LudkaWioslowanie");
        Wioslowanie.gameObject.SampleAnimation(Wioslowanie["LudkaWioslowanie"].clip, Wioslowanie["LudkaWioslowanie"].length);
        controller.OnSmallBoatRideToElevatorFinished();
        OnRowingFinished();
    }
	
	
}
