/*
 * Plays randomly chosen clips on the attached Animation in an endless coroutine, waiting for each
 * clip's length plus an optional random pause before the next. Start checks the component, fills
 * the list from every animation state when it is empty, and launches the coroutine.
 * StartRandomizer and StopRandomizer restart or halt the coroutine by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Animation/Animation Randomizer")]

public class AnimationRandomizer : MonoBehaviour
{
    public List<AnimationClip> animationClips;

    public float startDelay;
    public bool crossFadeClips = true;

    public bool randomStartDelay;
    public float minRandomDelay;
    public float maxRandomDelay;

    public bool noRepeat;



    private float waitTime;
    private bool isEnabled = true;
    private bool isPlaying = true;
    int newIndex = -1;
    int currentIndex = -1;

    void Start()
    {
        isEnabled = true;
          
        if (animation == null || animation.GetClipCount() == 0)
        {
            isEnabled = false;
            return;
        }

        if (animationClips.Count == 0)
        {
            animationClips = new List<AnimationClip>();
            foreach (AnimationState state in animation)
            {
                animationClips.Add(animation.GetClip(state.name));
            }
        }

        if (animationClips.Count > 0)
        {
            // Puts the range in order: with max -3 and min 5, this gives max 3 and min clamped to
            // 3.
            maxRandomDelay = Mathf.Abs(maxRandomDelay);
            minRandomDelay = Mathf.Clamp(minRandomDelay, 0, maxRandomDelay);

            StartCoroutine("RandomAnimation");
        }
        else
            isEnabled = false;
    }

    IEnumerator RandomAnimation()
    {
        isPlaying = true;

        if (randomStartDelay)
            waitTime = Mathf.Abs(Random.Range(minRandomDelay, maxRandomDelay));
        else if (startDelay > 0)
            waitTime = startDelay;
        else waitTime = 0;

        yield return new WaitForSeconds(waitTime);
        while (true)
        {
            do
            {
                // Rerolls only when noRepeat is set and there is more than one clip, so a
                // single-clip list cannot loop forever.
                newIndex = Random.Range(0, animationClips.Count);
            } while (newIndex == currentIndex && noRepeat && animationClips.Count > 1);            

            // Rewinding first makes a clip that was played before start again from its beginning.
            animation.Rewind(animationClips[newIndex].name);
            if (crossFadeClips)
                animation.CrossFade(animationClips[newIndex].name);
            else
                animation.Play(animationClips[newIndex].name);

            currentIndex = newIndex;

            // Example: a delay range of 1 to 3 and a 2-second clip give a wait between 3 and 5
            // seconds.
            if (maxRandomDelay > 0)
                waitTime = Mathf.Abs(Random.Range(minRandomDelay, maxRandomDelay)) + animationClips[newIndex].length;
            else
                waitTime = animationClips[newIndex].length;

            yield return new WaitForSeconds(waitTime);         
        }
    }

    public bool IsPlaying { get { return isPlaying; } }

    public void StartRandomizer(float startDelay = -1)
    {
        if (isPlaying)
            StopRandomizer();

        if (isEnabled)
        {
            newIndex = -1;
            currentIndex = -1;
            
            // A non-positive argument keeps the existing startDelay, which is used only when
            // randomStartDelay is off.
            if (startDelay > 0)
                this.startDelay = startDelay;

            StartCoroutine("RandomAnimation");
        }
    }

    public void StopRandomizer()
    {
        isPlaying = false;
        StopCoroutine("RandomAnimation");        
    }

}
