/*
 * Reads a play mode and clips from the stream and plays them on the object a subclass finds,
 * through that object's AnimationSequencer, which is added when missing. The cutscene stays
 * playing until the sequencer raises sequenceFinished. Stop and FinalizeCutscene unhook the
 * handler, so a later sequence on the same object does not end this cutscene.
 */
using System.Collections.Generic;
using UnityEngine;
using Violett.Sound;

/// <summary>
/// Plays a sequence of clips on a game object through its AnimationSequencer and ends when the sequence finishes.
/// Base of AnimationItemCutscene, AnimationNPCCutscene and AnimationSceneObjectCutscene.
/// </summary>
public abstract class AnimationSequenceCutscene : Cutscene
{
    public SequencePlayMode playMode;
    public List<BaseAnimationCutsceneClip> clips;

    protected AnimationSequencer sequencer;

    public AnimationSequenceCutscene(GameBinaryReader reader): base(reader)
    {
    }

    /// <summary>
    /// Reads the play mode and the clips; called by the subclasses after they read their target.
    /// </summary>
    protected void ReadSequence(GameBinaryReader reader)
    {
        this.playMode = (SequencePlayMode)reader.ReadInt32();
        int count = reader.ReadInt32();
        // A negative count from the stream gives an empty list instead of a negative capacity,
        // which would throw; the loop then reads no clips.
        this.clips = new List<BaseAnimationCutsceneClip>(count > 0 ? count : 0);
        for (int i = 0; i < count; i++)
        {
            this.clips.Add(new BaseAnimationCutsceneClip(reader));
        }
    }

    protected abstract GameObject FindAnimatedObject();

    public override void Start()
    {
        base.Start();

        GameObject animatedObject = FindAnimatedObject();
        if (animatedObject == null || this.clips.Count == 0)
        {
            UnityEngine.Debug.LogWarning(string.Format("[{0}] id {1}: nothing to animate", GetType().Name, this.Id));
            this.IsPlaying = false;
            return;
        }

        this.sequencer = animatedObject.GetComponent<AnimationSequencer>();
        if (this.sequencer == null)
        {
            this.sequencer = animatedObject.AddComponent<AnimationSequencer>();
        }

        // Removing before adding keeps a single subscription when the cutscene is started again on
        // the same sequencer.
        this.sequencer.sequenceFinished -= this.OnSequenceFinished;
        this.sequencer.sequenceFinished += this.OnSequenceFinished;
        this.sequencer.PlaySequence(this.clips, this.playMode, animatedObject);
    }

    private void OnSequenceFinished()
    {
        this.sequencer.sequenceFinished -= this.OnSequenceFinished;
        this.IsPlaying = false;
    }

    public override void Stop()
    {
        // The playing state is taken before base.Stop runs, so the sequencer is stopped only when
        // this cutscene was still playing at the call.
        bool playing = this.IsPlaying;
        base.Stop();
        if (this.sequencer != null)
        {
            this.sequencer.sequenceFinished -= this.OnSequenceFinished;
            if (playing)
            {
                this.sequencer.Stop();
            }
        }
    }

    public override void FinalizeCutscene()
    {
        base.FinalizeCutscene();
        if (this.sequencer != null)
        {
            this.sequencer.sequenceFinished -= this.OnSequenceFinished;
        }
    }
}
