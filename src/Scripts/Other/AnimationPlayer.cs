/*
 * Advances one animation state by hand using real time, so playback keeps going while
 * Time.timeScale is 0 or reduced. Play or OnEnable selects a state and samples it. Update then
 * adds the unscaled frame delta times speed to the tracked time, wraps looping clips and stops the
 * rest at their ends. StopAnimation disables the state and raises onAnimationEnded with the state
 * name, and an optional endTime countdown stops playback early.
 */
using UnityEngine;

public class AnimationPlayer : MonoBehaviour 
{
    float timeLastFrame;
    float timeNow;
    float myDeltaTime;
    AnimationState currState;
    bool isPlaying = false;
    float currTime = 0;    
    public bool playOnEnable;
    public bool randomStart;
    public float endTime;

    public delegate void OnAnimationEnded(string name);
    public event OnAnimationEnded onAnimationEnded;
    

    void OnEnable()
    {

        // Resetting both timestamps makes the first Update after enabling see a zero delta instead
        // of the time spent disabled.
        timeNow = Time.realtimeSinceStartup;
        timeLastFrame = timeNow;


        if (playOnEnable)
        {
            if (randomStart)
                Play(animation.clip.name, Random.Range(0, animation.clip.length), 1, -1);
            else
                Play(animation.clip.name, 0, 1, -1);
        }
    }

	
	// Update is called once per frame
	void Update () 
    {
        timeNow = Time.realtimeSinceStartup;
        myDeltaTime = (timeNow - timeLastFrame);
        timeLastFrame = timeNow;

        if (isPlaying)
        {            
            // -1 means no cutoff; any other value is a countdown in real seconds.
            if (endTime != -1f)
            {
                 endTime -= myDeltaTime;
                 if (endTime < 0)
                 {                    
                     AnimationUpdate();
                     StopAnimation();
                 }
            }

            AnimationUpdate();            
        }
	}


    void AnimationUpdate()
    {
        // Example: a clip of length 2 with Loop, currTime 1.9, delta 0.2 and speed 1 gives 2.1,
        // which wraps to 0.1. Without Loop, the state is pinned at 2, sampled and stopped.
        currTime = currTime + myDeltaTime * currState.speed;
        currState.time = currTime;

        if (currState.speed > 0)
        {
            if (currTime >= currState.length && currState.wrapMode == WrapMode.Loop)
            {
                currTime = currTime - currState.length;
                currState.time = currTime;
            }
            else 
            if (currTime >= currState.length)
            {
                currState.time = currState.length;
                animation.Sample();
                StopAnimation();
            }
        }
        else
        {
            // Negative speed plays backwards, so the wrap and stop checks mirror the forward case
            // at time 0.
            if (currTime <= 0 && currState.wrapMode == WrapMode.Loop)
            {
                currTime = currState.length + currTime;
                currState.time = currTime;
            }
            else
            if (currTime <= 0)
            {
                currState.time = 0;
                animation.Sample();
                StopAnimation();
            }
        }
    }

    public void Play(string name, float startTime = 0, float speed = 1, float finishTime = -1)
    {
        currTime = startTime;
        endTime = finishTime;        
        currState = animation[name];

        if (currState == null)
            Debug.LogWarning(name, this);
        
        currState.time = currTime;
        currState.weight = 1;
        currState.speed = speed;
        currState.enabled = true;
        isPlaying = true;
        animation.Sample();
    }

    public void Sample(string name, float normalizedTime)
    {
        // The time is applied as a normalized value, and the state is sampled once and then
        // disabled again, leaving a posed frame.
        currTime = normalizedTime;
        endTime = normalizedTime;
        currState = animation[name];
        currState.normalizedTime = normalizedTime;
        currState.weight = 1;
        currState.speed = 1;
        currState.enabled = true;
        isPlaying = true;
        animation.Sample();
        currState.enabled = false;
    }

    public void Play()
    {
        currTime = 0;        
        currState = animation[animation.clip.name];        
        currState.time = currTime;
        currState.weight = 1;
        currState.speed = 1;
        currState.enabled = true;
        isPlaying = true;
        animation.Sample();
    }

    public void StopAnimation()
    {
        if (currState != null)
        {            
            currState.enabled = false;
            isPlaying = false;
            if (onAnimationEnded != null)
            { 
                onAnimationEnded(currState.name);
            }
        }
    }

    public float CurrentTime
    {
        // Overshoot past either end is reported as the nearest end of the clip.
        get { return Mathf.Clamp(currTime, 0f, currState.length); }
    }
    
    public bool IsPlaying
    {
        get { return isPlaying; }
    }
    
}
