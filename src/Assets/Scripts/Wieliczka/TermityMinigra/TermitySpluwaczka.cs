/*
 * One water outlet of the pipe minigame. On entry it restores stream, particles, sound and puddles
 * from variables 3008+myId and 30358+myId. Refresh asks TermityRury whether nodeId is reached and
 * starts or stops the stream only when that answer changes. Start and stop animations never
 * overlap: a request made while the opposite one plays sets a flag. The animation-event handler
 * then carries out that pending change.
 */
using UnityEngine;

public class TermitySpluwaczka : AdventureItem
{
    // Values of the hose's variable (3008 + myId).
    public enum AnimationState { ANIM_HOSE_CLOSED, ANIM_HOSE_OPEN }

    public bool isActive;
    public int nodeId;
    public int myId;
    public TermityRury pipes;
    public GameObject water;
    public TermityMinigraZawory main;
    public GameObject[] bajoro;
    public ParticleSystem[] particle;

    public SoundPlayer waterSound;

    private bool start;
    private bool stop;

    public override int OnBeforeEnter(bool play)
    {
        if (AdventureManager.Instance.GetVariable(3008 + myId) == (int)AnimationState.ANIM_HOSE_OPEN)
        {
            water.renderer.enabled = true;
            water.SampleAnimation(water.animation["strumien_start"].clip, 0.0f);
            water.animation.Play("strumien_idle");
            SetParticle(true);
            isActive = true;
            waterSound.Play();
        }
        else
        {
            water.renderer.enabled = false;
            SetParticle(false);
            isActive = false;
        }
        // Both particle systems draw one step after the water's render queue offset.
        particle[0].GetComponent<MaterialRenderQueue>().ChangeRenderQueue(water.GetComponent<MaterialRenderQueue>().renderQueueOffset + 1);
        particle[1].GetComponent<MaterialRenderQueue>().ChangeRenderQueue(water.GetComponent<MaterialRenderQueue>().renderQueueOffset + 1);
        // With 30358+myId at 0 the puddles hold their first frame. Otherwise they are shown at the
        // end of their clip.
        if (AdventureManager.Instance.GetVariable(30358 + myId) == 0)
        {
            for (int i = 0; i < bajoro.Length; i++)
            {
                bajoro[i].SampleAnimation(bajoro[i].animation.clip, 0.0f);
            }
        }
        else
        {
            for (int i = 0; i < bajoro.Length; i++)
            {
                bajoro[i].SampleAnimation(bajoro[i].animation.clip, bajoro[i].animation.clip.length);
            }
        }
        return -1;
    }

    public void Refresh()
    {
        if (pipes.IsActive(nodeId))
        {
            if (isActive == false)
            {
                isActive = true;
                StartWater();
                // With 30358+myId at 1 the camera only looks at this water. At 0 cutscene 77+myId
                // plays instead.
                if (AdventureManager.Instance.GetVariable(30358 + myId) == 1)
                {
                    main.LookAtWater(myId);
                }
                else
                {
                    main.PlayWaterCut(myId);
                }
            }
        }
        else
        {
            if (isActive == true)
            {
                isActive = false;

                StopWater();
            }
        }
    }

    void StartWater()
    {
        if (water.animation.IsPlaying("strumien_stop") == false)
        {
            water.animation.Play("strumien_start");
            water.GetComponent<OnAnimationEvent>().onAnimationEvent += StartEnded;
            // The requested start is running now, so its pending flag is cleared.
            start = false;
            AdventureManager.Instance.SetVariable(3008 + myId, (int)AnimationState.ANIM_HOSE_OPEN);
            waterSound.Play();
        }
        else
        {
            start = true;
        }

    }

    void StopWater()
    {
        if (water.animation.IsPlaying("strumien_start") == false)
        {
            water.animation.CrossFade("strumien_stop");
            water.GetComponent<OnAnimationEvent>().onAnimationEvent += StopEnded;
            stop = false;
            SetParticle(false);
            AdventureManager.Instance.SetVariable(3008 + myId, (int)AnimationState.ANIM_HOSE_CLOSED);
            waterSound.Stop(true);
        }
        else
        {
            stop = true;
        }
    }


    /// <summary>
    /// Runs on the water's first animation event after StartWater subscribed it. A stop requested
    /// meanwhile is carried out now; otherwise the idle loop and particles begin. Puddles play here
    /// while 30358+myId is 0.
    /// </summary>
    void StartEnded(int id)
    {
        water.GetComponent<OnAnimationEvent>().onAnimationEvent -= StartEnded;
        if (stop == true)
        {
            StopWater();
        }
        else
        {
            water.animation.Play("strumien_idle");
            SetParticle(true);
        }

        if (AdventureManager.Instance.GetVariable(30358 + myId) == 0)
        {
            for (int i = 0; i < bajoro.Length; i++)
            {
                bajoro[i].animation.Play();
            }
        }
    }

    /// <summary>
    /// Runs on the first animation event after StopWater. A start requested meanwhile is carried
    /// out now.
    /// </summary>
    void StopEnded(int id)
    {
        water.GetComponent<OnAnimationEvent>().onAnimationEvent -= StopEnded;
        if (start == true)
        {
            StartWater();
        }
    }

    void SetParticle(bool state)
    {
        particle[0].enableEmission = state;
        particle[1].enableEmission = state;
    }

}
