/*
 * Animates a fairy in a cage. A named coroutine cycles through random idle clips. The hand, speech
 * and reaction methods stop it and cross-fade to their own clips, and some restart it after a
 * delay. isHandOn records whether the hand pose was last requested.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FairyCage : AdventureItem
{
    public GameObject fairy;

    public AnimationClip[] idleClip;
    private AnimationState[] idleAnimation;

    private AnimationState idle;
    private AnimationState handState;

    private bool isHandOn = false;

    public override void OnInitialize()
    {
        base.OnInitialize();

        idleAnimation = new AnimationState[idleClip.Length];

        for (int i = 0; i < idleClip.Length; i++)
        {
            idleAnimation[i] = fairy.animation[idleClip[i].name];
        }

        handState = fairy.animation["WyciagnietaReka"];
    }

    public void HandOn()
    {
        isHandOn = true;

        StopIdle();
        fairy.animation.CrossFade(handState.name, 0.5f);
    }

    public void HandOff()
    {
        isHandOn = false;
        StartIdle();
    }

    public bool IsHandOn
    {
        get { return isHandOn; }
    }

    public void StartIdle(float time = 0)
    {
        // Stopping first keeps a single RandomizeIdle running.
        StopCoroutine("RandomizeIdle");
        StartCoroutine("RandomizeIdle", time);
    }

    void StopIdle()
    {
        StopCoroutine("RandomizeIdle");
    }

    IEnumerator RandomizeIdle(float time)
    {
        yield return new WaitForSeconds(time);

        // The first idle is always the second clip, so idleClip needs at least two entries.
        idle = idleAnimation[1];

        fairy.animation.CrossFade(idle.name, 0.8f);

        while (true)
        {
            // Waits until 0.8 s before the clip ends, matching the cross-fade length.
            yield return new WaitForSeconds(idle.length - 0.8f);

            int range = idleAnimation.Length;

            // While Telekineza is 1, only the first two clips are drawn.
            if (AdventureManager.Instance.GetVariable(AdventureVariables.Telekineza) == 1)
            {
                range = 2;
            }

            int r = Random.Range(0, range);

            AnimationState newIdle = idleAnimation[r];

            // A repeat steps to the next clip and wraps to 0; with range 2 and clip 1 current, r =
            // 1 becomes 0.
            if (newIdle == idle)
            {
                if (r == range - 1)
                {
                    r = 0;
                }
                else
                {
                    r++;
                }
            }

            idle = idleAnimation[r];
            fairy.animation.CrossFade(idle.name, 0.8f);
        }
    }

    public void ViolettConnected()
    {
        // HandOff restarts the idle and StopIdle cancels it at once, so only AfterHit and the
        // cage's own animation play.
        HandOff();
        StopIdle();

        fairy.animation.CrossFade("AfterHit");
        animation.Play();
    }
            
    /// <summary>
    /// Intro scene
    /// </summary>
    public void Intro()
    {
        fairy.animation.CrossFade("Idle2");
        fairy.animation.CrossFadeQueued("Idle4");
        fairy.animation.CrossFadeQueued("WyciagaReke");
    }
    /// <summary>
    /// Play "What" animation, then start idle
    /// </summary>
    public void PlayWhat()
    {
        StopIdle();
        
        fairy.animation.CrossFade("What", 0.5f); //What
        StartIdle(2.5f);
    }

    public void Speak()
    {
        StopIdle();

        fairy.animation.CrossFade("Idle2", 0.5f);
        // No idle restart follows here.
        fairy.animation.CrossFadeQueued("Idle3", 0.5f);
    }

    public void PlayHand()
    {        
        fairy.animation.CrossFade("WyciagaReke", 0.5f);
        // StartIdle stops any running cycle, so idle resumes 2.5 s after the reach.
        StartIdle(2.5f);
    }

    public void PlayNothing()
    {
        StartIdle();
    }
}
