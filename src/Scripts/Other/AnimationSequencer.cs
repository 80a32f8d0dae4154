/*
 * Reads cutscene clip descriptions from a binary stream and plays them as a sequence on another
 * object's Animation. Each BaseAnimationCutsceneClip carries a flag set telling which optional
 * settings were stored. AnimationSequencer either queues every clip at once with cross-fades
 * (CrossQueue) and times the whole queue, or starts one clip at a time with Play, Blend or Cross.
 * In the second case it moves to the next clip when the current one's computed time runs out,
 * carrying any overshoot forward, and invokes sequenceFinished when the sequence ends.
 */
using UnityEngine;
using System.Collections.Generic;
using Violett.Sound;

public class BaseAnimationCutsceneClip
{
    public ClipParameters clipParameters;
    public string clipName;
    public float start, length, speed, transitionTime, blendWeight;
    public WrapMode wrapMode;
    public AnimationBlendMode blendMode;

    /// <summary>
    /// After the name and the flag word, fields follow in a fixed order (start, length, speed, wrap
    /// mode, blend weight, transition time, blend mode), each present only if its flag is set, so
    /// the writer must use the same order. Start and normalized start share one float, as do length
    /// and normalized length.
    /// </summary>
    public BaseAnimationCutsceneClip(GameBinaryReader reader)
    {
        clipName = reader.ReadString();


        clipParameters = (ClipParameters)reader.ReadInt32();

        if (HasStart || HasNormalizedStart)
        {
            start = reader.ReadSingle();
        }

        if (HasLength || HasNormalizedLength)
        {
            length = reader.ReadSingle();
        }

        if (HasSpeed)
        {
            speed = reader.ReadSingle();
        }

        if (HasWrapMode)
        {
            wrapMode = (WrapMode)reader.ReadInt32();
        }

        if (HasBlendWeight)
        {
            blendWeight = reader.ReadSingle();
        }

        if (HasTransitionTime)
        {
            transitionTime = reader.ReadSingle();
        }

        if (HasBlendMode)
        {
            blendMode = (AnimationBlendMode)reader.ReadInt32();
        }   

    }

    public bool HasStart { get { return (clipParameters & ClipParameters.Start) != 0; } }
    public bool HasNormalizedStart { get { return (clipParameters & ClipParameters.NormalizedStart) != 0; } }
    public bool HasLength { get { return (clipParameters & ClipParameters.Length) != 0; } }
    public bool HasNormalizedLength { get { return (clipParameters & ClipParameters.NormalizedLength) != 0; } }
    public bool HasSpeed { get { return (clipParameters & ClipParameters.Speed) != 0; } }
    public bool HasTransitionTime { get { return (clipParameters & ClipParameters.TransitionTime) != 0; } }
    public bool HasBlendWeight { get { return (clipParameters & ClipParameters.BlendWeight) != 0; } }
    public bool HasWrapMode { get { return (clipParameters & ClipParameters.WrapMode) != 0; } }
    public bool HasBlendMode { get { return (clipParameters & ClipParameters.BlendMode) != 0; } }
}


public class AnimationSequencer : MonoBehaviour
{
    /// <summary>
    /// Used for any clip that does not carry its own transition time.
    /// </summary>
    public static float DefaultTransitionTime = 0.5f;
    public ClipSequenceFinishedHandler sequenceFinished;
    List<BaseAnimationCutsceneClip> clips;    
    GameObject animateObject;
    int seqIdx = 0;
    bool isPlaying;
    SequencePlayMode playMode;
    /// <summary>
    /// Seconds until the current clip or queued sequence ends; Update counts down only while this
    /// is positive.
    /// </summary>
    float animationTimeLeft = 0;

    public void PlaySequence(List<BaseAnimationCutsceneClip> clips, SequencePlayMode playMode, GameObject animateObject)
    {
        this.clips = clips;
        this.animateObject = animateObject;
        this.playMode = playMode;

        if (clips.Count > 0)
        {
            isPlaying = true;
            seqIdx = 0;
            if (playMode == SequencePlayMode.CrossQueue)
            {                
                animationTimeLeft = 0;
                // In CrossQueue mode, the index is parked on the last clip, since the whole list
                // is handed to the Animation at once.
                seqIdx = clips.Count - 1;
                for (int i = 0; i < clips.Count; i++)
                {
                    float transitionTime = DefaultTransitionTime;
                    if (clips[i].HasTransitionTime)
                    {
                        transitionTime = clips[i].transitionTime;
                    }

                    // Overlapping cross-fades shorten the total: clips of 2 and 3 seconds with a
                    // 0.5 transition give 2 + 3 - 0.5 = 4.5 seconds.
                    animationTimeLeft += animateObject.animation[clips[i].clipName].length;

                    if (i == 0)
                        animateObject.animation.CrossFade(clips[i].clipName, transitionTime);
                    else
                    {
                        animationTimeLeft -= transitionTime;
                        animateObject.animation.CrossFadeQueued(clips[i].clipName, transitionTime);
                    }
                }
            }
            else
            {
                PlaySequenceAnimationClip(clips[seqIdx], 0);
            }
        }
    }
    
    void Update()
    {
        if (isPlaying  && animationTimeLeft > 0)
        {
            animationTimeLeft -= Time.deltaTime;
            if (animationTimeLeft < 0)
            {
                if (playMode == SequencePlayMode.CrossQueue)
                {
                    SequenceFinished();
                }
                else
                {
                    // The amount below zero is passed on, so a frame that ends a clip 0.1 seconds
                    // late starts the next clip 0.1 seconds in.
                    seqIdx++;
                    if (seqIdx <= clips.Count - 1)
                        PlaySequenceAnimationClip(clips[seqIdx], Mathf.Abs(animationTimeLeft));
                    else SequenceFinished();
                }
            }
        }
    }

    void PlaySequenceAnimationClip(BaseAnimationCutsceneClip clip, float delta)
    {
        // A missing Animation or clip ends the sequence at once when a finish listener is set;
        // otherwise the method just returns.
        if (animateObject.animation == null || animateObject.animation[clip.clipName] == null)
        {
            if (sequenceFinished != null)
                SequenceFinished();
            return;
        }


        AnimationState state = animateObject.animation[clip.clipName];

        state.speed = 1;

        // -1 marks that no explicit length has been set yet; the fallback below replaces any value
        // at or below 0.
        animationTimeLeft = -1;

        float blendWeight = 1;
        float transitionTime = DefaultTransitionTime;

        if (clip.HasTransitionTime)
        {
            transitionTime = clip.transitionTime;
        }

        if (clip.HasBlendWeight)
        {
            blendWeight = clip.blendWeight;
        }

        if (clip.HasWrapMode)
        {
            state.wrapMode = clip.wrapMode;
        }

        if (clip.HasBlendMode)
        {
            state.blendMode = clip.blendMode;
        }


        if (playMode == SequencePlayMode.Play)
        {
            animateObject.animation.Play(clip.clipName);
        }

        if (playMode == SequencePlayMode.Blend)
        {
            animateObject.animation.Blend(clip.clipName, blendWeight, transitionTime);
        }

        if (playMode == SequencePlayMode.Cross)
        {
            animateObject.animation.CrossFade(clip.clipName, transitionTime);
        }

        if (clip.HasSpeed)
        {
            state.speed = clip.speed;
        }

        // The carried-over real-time overshoot is scaled by speed into clip time, so 0.1 seconds
        // at speed 2 becomes 0.2 seconds of clip.
        delta = Mathf.Abs(delta * state.speed);

        if (clip.HasStart)
        {
            state.time = clip.start;
        }

        if (clip.HasNormalizedStart)
        {
            state.normalizedTime = clip.start;
        }

        state.time += delta;

        if (clip.HasLength)
        {
            animationTimeLeft = clip.length;
        }

        if (clip.HasNormalizedLength)
        {
            animationTimeLeft = clip.length * state.length;
        }

        // Without a start setting, the clip begins at its end when reversed and at its start
        // otherwise, offset by the overshoot.
        if (!clip.HasStart && !clip.HasNormalizedStart)
        {
            if (state.speed < 0)
                state.time = state.length - delta;
            else
                state.time = delta;
        }

        // The remaining time is the distance to the end in the direction of play divided by speed:
        // length 4, time 1 and speed 2 give 1.5 seconds.
        if (animationTimeLeft <= 0)
        {
            if(state.speed > 0)
                animationTimeLeft = (state.length - state.time) * Mathf.Abs((1/state.speed));
            else
                animationTimeLeft = state.time * Mathf.Abs((1 / state.speed));
        }

        animationTimeLeft -= delta;

        // Sampling applies the new time and weights immediately rather than at the next animation
        // update.
        animateObject.animation.Sample();
    }

    public void SequenceFinished()
    {
        isPlaying = false;
        if (sequenceFinished != null)
            sequenceFinished();
    }

    public void Stop()
    {
        isPlaying = false;
    }
}
