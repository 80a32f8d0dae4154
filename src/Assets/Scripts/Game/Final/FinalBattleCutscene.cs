/*
 * Plays the scripted final battle as one coroutine started from Start. Each step starts an
 * animation clip on Violett or Pajeczyca, then waits on a timer, on the clip's state becoming
 * disabled, or on its normalizedTime passing a threshold. Violett casts a fireball that knocks
 * Pajeczyca down and below the scene. Violett then runs along WalkPoints with CamFollow tracking
 * her and charges a second spell. Finally it asks AdventureScene for the Outro movie. Spell
 * particle emission is switched on and off through SetSpellActive around each cast.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class FinalBattleCutscene : MonoBehaviour
{
    /// <summary>
    /// Names of clips looked up in Violett's Animation component, so they must match the clip names
    /// there exactly.
    /// </summary>
    public static readonly string WALK_IN = "PlanszaFinal-WejscieDoRory";
    public static readonly string WALK_OUT = "PlanszaFinal-WyjscieZRury";
    public static readonly string WALK = "PlanszaFinal-Run";
    public static readonly string GROWTH = "PlanszaFinal-Growth";
    public static readonly string HIT = "PlanszaFinal-Hit";
    public static readonly string IDLE1 = "PlanszaFinal-Idle1";
    public static readonly string IDLE2 = "PlanszaFinal-Idle2";
    public static readonly string STRONG_CAST = "PlanszaFinal-StrongCast";

    public GameObject Violett;
    public GameObject Pajeczyca;
    public Transform[] Punkty;
    public GameObject Wyladowanie;
    public GameObject ViolettFireballPrefab;
    public ParticleSystem[] violettSpells;
    public GameObject ViolettFireballHit;

    public AudioSource audioSrc;
    public AudioClip[] clips;
    /*
     * 0 - spidegrnessDialog
     * 1 - rockfall
     * 2 - fireballHitPajeczyca
     * 3 - fireballLaunch
     * 4 - violettPower
     * 5 - violett footstep
     * 6 - red magic cast
     */

    public Transform[] WalkPoints;
    public Transform CamFollow;
    public float runspeed = 0.4f;
    /// <summary>
    /// Index of the walk point Violett is heading for. It starts at 1 because she is placed on
    /// WalkPoints[0] before the walk starts.
    /// </summary>
    private int currentPoint = 1;
    

    private void Start()
    {
        StartCoroutine("FinalBattle");

    }

    IEnumerator FinalBattle()
    {
        Debug.Log("---> Final battle START");

        yield return new WaitForSeconds(2f);
        audioSrc.PlayOneShot(clips[0]);

        //pajeczyca dialog
        Pajeczyca.animation.CrossFade("Taunt");
        Pajeczyca.animation.CrossFadeQueued("Idle2");

        yield return new WaitForSeconds(2f);

        //violett - walk in cave
        Violett.animation.Rewind(WALK_IN);
        // The idles are stopped and WALK_IN rewound so the zero-length StopAll crossfade starts
        // the walk-in from its first frame with no blending.
        Violett.animation.Stop(IDLE1);
        Violett.animation.Stop(IDLE2);
        Violett.animation.CrossFade(WALK_IN, 0, PlayMode.StopAll);
        while(Violett.animation[WALK_IN].enabled) yield return 0;
        // Reached once the loop above sees the WALK_IN state disabled, that is, once the clip has
        // stopped.
        audioSrc.PlayOneShot(clips[5]);

        // Teleports to Punkty[1], where the walk-out starts, so Punkty needs at least two entries.
        Violett.transform.position = Punkty[1].position;

        //violett - walk out from cave
        Violett.animation.Rewind(WALK_OUT);
        Violett.animation.CrossFade(WALK_OUT, 0, PlayMode.StopAll);
        // IDLE1 is queued to start when WALK_OUT finishes.
        Violett.animation.CrossFadeQueued(IDLE1);

        yield return new WaitForSeconds(1f);

        //violett - growt
        Violett.animation.Rewind(GROWTH);
        Violett.animation.CrossFade(GROWTH);
        SetSpellActive(true);

        audioSrc.PlayOneShot(clips[4]);

        //fireball preparation
        Vector3 fireballPos = Violett.transform.position + new Vector3(0.02f, 0.18f, 0);
        // Spawned 0.02 to the right of and 0.18 above Violett, and shown only once GROWTH reaches
        // 60% of its length.
        GameObject violettFireball = Instantiate(ViolettFireballPrefab, fireballPos, Quaternion.identity) as GameObject;

        while (Violett.animation[GROWTH].normalizedTime < 0.6f) yield return 0;
        
        violettFireball.SetActive(true);
        
        Violett.animation.Rewind(STRONG_CAST);
        Violett.animation.CrossFade(STRONG_CAST);
        
        while (Violett.animation[STRONG_CAST].normalizedTime < 0.7f) yield return 0;

        // The launch sound plays when STRONG_CAST passes 70% of its length, together with the end
        // of the spell emission.
        audioSrc.PlayOneShot(clips[3]);

        SetSpellActive(false);
        violettFireball.animation.Play();

        // State of the fireball's default clip. The loop below waits until it reaches 0.334 s or
        // stops playing, and passes straight through if there is no state.
        AnimationState state = violettFireball.animation[violettFireball.animation.clip.name];
        while (state != null && state.enabled && state.time < 0.334f) yield return 0;

        violettFireball.SetActive(false);
        // The hit effect appears where the fireball's first child is. It is parented to Pajeczyca
        // so it sinks with her, and it is destroyed 1.2 s later.
        ViolettFireballHit.transform.position = violettFireball.transform.GetChild(0).transform.position;
        ViolettFireballHit.SetActive(true);
        ViolettFireballHit.transform.parent = Pajeczyca.transform;
        Destroy(ViolettFireballHit, 1.2f);
        audioSrc.PlayOneShot(clips[2]);
        
        //pajeczyca down
        Pajeczyca.animation.CrossFade("Down");

        AnimationState downstate = Pajeczyca.animation["Down"];
        // Once makes the Down state disable itself at the end of the clip, which is the exit
        // condition of the sinking loop below.
        downstate.wrapMode = WrapMode.Once;

        //falling down
        Vector3 pajpos = Pajeczyca.transform.position;
        while(downstate.enabled)
        {
            Vector3 pos = pajpos;
            // The drop grows with clip progress from the fixed start position. For example,
            // normalizedTime 0.5 puts her 0.03 lower and the clip end puts her 0.06 lower.
            pos.y -= downstate.normalizedTime * 0.06f;
            Pajeczyca.transform.position = pos;
            yield return 0;
        }

        // PingPong keeps Dazzed playing back and forth after Down ends, while she sinks.
        Pajeczyca.animation["Dazzed"].wrapMode = WrapMode.PingPong;
        Pajeczyca.animation.CrossFadeQueued("Dazzed");

        float targetY = -1.2f;

        audioSrc.PlayOneShot(clips[1]);

        Vector3 pajeczycaPos = Vector3.zero;
        // Sinks 1 unit per second until y falls to -1.2 or below. The do-while still moves her one
        // frame if she is already below.
        do {
            pajeczycaPos = Pajeczyca.transform.position;
            pajeczycaPos.y -= Time.deltaTime;
            Pajeczyca.transform.position = pajeczycaPos;
            yield return 0;
        } while(pajeczycaPos.y > targetY);

        //Violett
        Violett.animation.Rewind(WALK_IN);
        Violett.animation.Stop(IDLE1);
        Violett.animation.Stop(IDLE2);
        Violett.animation.CrossFade(WALK_IN, 0, PlayMode.StopAll);
        while(Violett.animation[WALK_IN].enabled) yield return 0;
        audioSrc.PlayOneShot(clips[5]);

        Violett.transform.position = WalkPoints[0].position;


        // Loop keeps the run cycle going for however long the path takes.
        Violett.animation[WALK].wrapMode = WrapMode.Loop;
        Violett.animation.Play(WALK);

        while(true) {
            float distance = Vector3.Distance(Violett.transform.position, WalkPoints[currentPoint].position);
            Vector3 dir = -(Violett.transform.position - WalkPoints[currentPoint].position).normalized;
            // Steps runspeed units per second straight toward the current point.
            Violett.transform.position += (dir * Time.deltaTime * runspeed);
            CamFollow.transform.position = Violett.transform.position;

            float distance2 = Vector3.Distance(Violett.transform.position, WalkPoints[currentPoint].position);
            // A larger distance after the step means the point was passed. For example, 0.005 away
            // with a 0.02 step leaves 0.015, so the target moves on to the next point.
            if (distance2 > distance)
            {
                Debug.Log("Next Point " + currentPoint);
                ++currentPoint;
            }

            if (currentPoint >= WalkPoints.Length)
            {
                // After the last point is passed, she snaps onto it and the walk ends.
                Violett.transform.position = WalkPoints[currentPoint - 1].position;
                break;
            }

            yield return 0;
        }

        //violett power up

        Violett.animation.Blend(WALK, 0f);
        // The Blend call above fades the run weight to zero while the idles take over.
        Violett.animation.CrossFade(IDLE2);
        Violett.animation.CrossFadeQueued(IDLE1);

        yield return new WaitForSeconds(2);

        //violett - growt
        Violett.animation.Rewind (GROWTH);
        Violett.animation.CrossFade (GROWTH);
        SetSpellActive (true);

        audioSrc.PlayOneShot (clips [6]);

        while (Violett.animation[GROWTH].normalizedTime < 0.6f) yield return 0;

        Violett.animation.Rewind(STRONG_CAST);
        Violett.animation.CrossFade(STRONG_CAST);

        while (Violett.animation [STRONG_CAST].normalizedTime < 0.3f) yield return 0;

        //power charge

        SetSpellActive (false);
        // Plays the main camera's default animation and shows Wyladowanie, then holds 2.5 s before
        // the movie switch.
        Camera.main.animation.Play ();
        Wyladowanie.SetActive (true);
        yield return new WaitForSeconds (2.5f);

        AdventureScene.Instance.SetMovieLocation(Location.Menu, "Outro");

        Debug.Log("---> Final battle END");


        //End of game

    }

    /// <summary>
    /// Turns emission on or off for every system in violettSpells. Particles already emitted are
    /// left to finish.
    /// </summary>
    protected void SetSpellActive(bool state)
    {
        for(int a = 0; a < violettSpells.Length; ++a)
        {
            violettSpells[a].enableEmission = state;
        }
    }
}
