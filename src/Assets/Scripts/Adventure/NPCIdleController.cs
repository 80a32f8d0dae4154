/*
 * Plays random clips from a named NPCIdleSettings scheme on an Animation while the NPC idles.
 * StartIdle chooses a scheme and enters TransitionToIdle; Update counts down the scheme's
 * crossFade time to Idle and keeps replacing clips through UpdateClip and PlayNext. StopIdle
 * enters TransitionToNoIdle, which counts down to NoIdle and plays no further clips.
 */
using UnityEngine;

// Plays the clips of an idle scheme while the NPC idles (StartIdle) until StopIdle.
public class NPCIdleController : MonoBehaviour, IIdleBehaviour
{
    public NPCIdleSettings[] settings = new NPCIdleSettings[0];
    // the animation that plays the clips; the NPC's own (or its model's) when not set
    public Animation target;

    NPCIdleState state = NPCIdleState.NoIdle;
    NPCIdleSettings scheme;
    string clip;
    float clipLeft;
    float transitionLeft;

    public NPCIdleSettings[] idleSettings
    {
        get { return settings; }
    }

    public NPCIdleState idleState
    {
        // With no settings the controller reports Disabled, whatever its internal state is.
        get { return (settings == null || settings.Length == 0) ? NPCIdleState.Disabled : state; }
    }

    void Awake()
    {
        if (target == null)
            target = GetComponentInChildren<Animation>();
    }

    // schemeName null: the last scheme, or the first one
    public void StartIdle(string schemeName = null)
    {
        NPCIdleSettings found = FindScheme(schemeName);
        if (found == null)
        {
            Debug.LogWarning(string.Format("NPCIdleController: idle scheme \"{0}\" not found", schemeName), this);
            return;
        }
        // Asking again for the scheme that is already idling, or fading into idle, is ignored, so
        // the current clip keeps playing.
        if (found == scheme && (state == NPCIdleState.Idle || state == NPCIdleState.TransitionToIdle))
            return;

        scheme = found;
        // Clearing the last clip means the first pick of a new scheme never gets skipped as a
        // repeat.
        clip = null;
        state = NPCIdleState.TransitionToIdle;
        transitionLeft = scheme.crossFade;
        PlayNext();
    }

    public void StopIdle()
    {
        if (state != NPCIdleState.Idle && state != NPCIdleState.TransitionToIdle)
            return;
        state = NPCIdleState.TransitionToNoIdle;
        // With no scheme the countdown is 0, so the next Update goes straight to NoIdle.
        transitionLeft = (scheme != null) ? scheme.crossFade : 0f;
    }

    NPCIdleSettings FindScheme(string schemeName)
    {
        if (settings == null || settings.Length == 0)
            return null;
        // A null or empty name reuses the last scheme, or falls back to settings[0] when none was
        // chosen yet.
        if (string.IsNullOrEmpty(schemeName))
            return (scheme != null) ? scheme : settings[0];
        for (int i = 0; i < settings.Length; i++)
        {
            if (settings[i] != null && settings[i].name == schemeName)
                return settings[i];
        }
        return null;
    }

    void PlayNext()
    {
        // On each early return clipLeft stays 0, so UpdateClip calls PlayNext again on the next
        // frame.
        clipLeft = 0f;
        if (scheme.animations == null || scheme.animations.Length == 0)
            return;

        // Random.Range with ints excludes its maximum. A repeated pick moves on by one: with 3
        // clips, a repeat of the clip at index 1 plays the clip at index 2 instead.
        int next = Random.Range(0, scheme.animations.Length);
        if (scheme.animations.Length > 1 && scheme.animations[next] == clip)
            next = (next + 1) % scheme.animations.Length;
        clip = scheme.animations[next];

        if (target == null)
            return;
        AnimationState animState = target[clip];
        if (animState == null)
            return;
        if (target.IsPlaying(clip))
            target.Rewind(clip);
        target.CrossFade(clip, scheme.crossFade);
        float clipSpeed = Mathf.Abs(animState.speed);
        // The time left is the clip's length divided by its speed: 2 s at speed 0.5 gives 4 s. A
        // speed of zero uses the plain length.
        clipLeft = (clipSpeed > 0f) ? animState.length / clipSpeed : animState.length;
    }

    void Update()
    {
        switch (state)
        {
            case NPCIdleState.TransitionToIdle:
                transitionLeft -= Time.deltaTime;
                if (transitionLeft <= 0f)
                    state = NPCIdleState.Idle;
                UpdateClip();
                break;
            case NPCIdleState.Idle:
                UpdateClip();
                break;
            case NPCIdleState.TransitionToNoIdle:
                transitionLeft -= Time.deltaTime;
                if (transitionLeft <= 0f)
                    state = NPCIdleState.NoIdle;
                break;
        }
    }

    void UpdateClip()
    {
        clipLeft -= Time.deltaTime;
        if (clipLeft <= 0f)
            PlayNext();
    }
}
