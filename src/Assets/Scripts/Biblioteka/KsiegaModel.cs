/*
 * One book page. Its Start, Flip and End clips are picked by the State enum. FlipRight plays the
 * Flip clip forward from time 0 at speed 1.25, and FlipLeft plays it backward from the end.
 * Reverse negates the target speed, and Update eases the real speed toward it. When the flip state
 * stops playing, the speed's sign says which side the page landed on, and that is reported to
 * KsiegaData.FlipFinished. During a flip the material's render queue is raised by one, and
 * FlipEnded restores it.
 */
using UnityEngine;

[System.Serializable]
public class KsiegaModel 
{
    private enum State { Start, Flip, End}
    public GameObject kartka;
    public AnimationClip[] animationClips;
    public KsiegaData ksiegaData;

    private AnimationState flipState;
    private int renderQueue;
    private bool isPlaying;

    private float currSpeed;
    /// <summary>
    /// Speed the flip eases toward; its sign sets the direction the page ends up in.
    /// </summary>
    private float targetSpeed;

    public void Initialize()
    {
        SetVisible(false);
        renderQueue = kartka.renderer.material.renderQueue;
        flipState = kartka.animation[animationClips[(int)State.Flip].name];
    }

    public void Update()
    {
        if(isPlaying)
        {
            if(Mathf.Abs(targetSpeed - flipState.speed) > 0.01f)
            {
                // The gap closes by about deltaTime × 2 per frame: at 60 fps a gap of 2.5 shrinks
                // by roughly 3% a frame, and easing stops within 0.01.
                flipState.speed = Mathf.Lerp(flipState.speed, targetSpeed, Time.deltaTime * 2);
            }
            if(!flipState.enabled)
            {
                // A positive speed means the clip ran forward to the end side, reported as 0;
                // otherwise it is reported as 1.
                if (flipState.speed > 0)
                {
                    FlipEnded(0);
                }
                else
                {
                    FlipEnded(1);
                }
            }
        }
    }

    private void FlipEnded(int state)
    {
        isPlaying = false;
        kartka.renderer.material.renderQueue = renderQueue;
        ksiegaData.FlipFinished(state);
    }

    public void SetVisible(bool state)
    {
        kartka.SetActive(state);
    }

    public bool IsVisible
    {
        get {return kartka.activeSelf;}
    }

    public void SetStart()
    {
        kartka.animation.Play(animationClips[(int)State.Start].name);
        kartka.animation.Sample();
    }

    public void SetEnd()
    {
        kartka.animation.Play(animationClips[(int)State.End].name);
        kartka.animation.Sample();
    }

    public void FlipRight()
    {
        kartka.animation.Play(animationClips[(int)State.Flip].name);
        flipState.speed = 1.25f;
        currSpeed = 1.25f;
        targetSpeed = 1.25f;
        flipState.time = 0;
        kartka.animation.Sample();
        kartka.renderer.material.renderQueue = renderQueue + 1;
        isPlaying = true;
    }

    public void FlipLeft()
    {
        kartka.animation.Play(animationClips[(int)State.Flip].name);
        flipState.speed = -1.25f;
        currSpeed = -1.25f;
        targetSpeed = -1.25f;
        kartka.renderer.material.renderQueue = renderQueue + 1;
        // normalizedTime 1 starts the backward play from the clip's last frame.
        flipState.normalizedTime = 1;
        kartka.animation.Sample();
        isPlaying = true;
    }

    /// <summary>
    /// currSpeed holds the last requested direction, so two reversals return the page to its first
    /// heading.
    /// </summary>
    public void Reverse() 
    { 
        targetSpeed = currSpeed * -1;
        currSpeed = targetSpeed;
    }
}
