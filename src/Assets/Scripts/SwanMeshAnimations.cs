/*
 * Keeps one swan mesh cycling through randomly chosen clips. Awake switches randomize on and plays
 * the first pick, and every ordinary clip finish picks again while randomize stays true.
 * PlayOdplywanieClip switches randomize off, so the swim clip plays and no clip follows it. The
 * attack clip's finish plays the attack clip again.
 */
using UnityEngine;

public class SwanMeshAnimations : AnimationHandler
{
    private const string CLIP_IDLE1 = "Idle1";
    private const string CLIP_IDLE2 = "Idle2";
    private const string CLIP_IDLE4 = "Idle4";
    private const string CLIP_PLYWANIE = "Plywanie";
    private const string CLIP_ATTACK = "Wkurzenie";

    private bool randomize = false;

    public override void Awake()
    {
        base.Awake();

        BuildOnFinishedEvent(CLIP_IDLE1, "OnFinishedClip", 1f);
        BuildOnFinishedEvent(CLIP_IDLE2, "OnFinishedClip", 1f);
        BuildOnFinishedEvent(CLIP_IDLE4, "OnFinishedClip", 1f);
        BuildOnFinishedEvent(CLIP_PLYWANIE, "OnFinishedClip", 1f);
        BuildOnFinishedEvent(CLIP_ATTACK, "OnFinishedAttackClip", 1f);

        randomize = true;
        PlayRandomClip();
    }

    public void PlayRandomClip()
    {
        // index runs from 0 to 89, which gives the swim clip 60 of 90 chances and each idle 10.
        // Example: Random.value 0.5 gives 500000 % 90 = 50, which is swimming.
        int index = (int) (Random.value * 1000000) % 90;

        if (index >= 0 && index < 60)
        {
            CrossFadeToClip2(CLIP_PLYWANIE);
            return;
        }
        if (index >= 60 && index < 70)
        {
            CrossFadeToClip2(CLIP_IDLE1);
            return;
        }
        if (index >= 70 && index < 80)
        {
            CrossFadeToClip2(CLIP_IDLE2);
            return;
        }
        if (index >= 80 && index < 90)
        {
            CrossFadeToClip2(CLIP_IDLE4);
            return;
        }
        if (index >= 90 && index < 100)
        {
            CrossFadeToClip2(CLIP_IDLE4);
            return;
        }
    }

    public void PlayPlywanieClip()
    {
        CrossFadeToClip2(CLIP_PLYWANIE);
    }
    public void PlayIdle1Clip()
    {
        CrossFadeToClip2(CLIP_IDLE1);
    }
    public void PlayIdle2Clip()
    {
        CrossFadeToClip2(CLIP_IDLE2);
    }
    public void PlayIdle3Clip()
    {
    }
    public void PlayIdle4Clip()
    {
        CrossFadeToClip2(CLIP_IDLE4);
    }
    public void PlayAttackClip()
    {
        PlayClip(CLIP_ATTACK);
    }
    public void PlayOdplywanieClip()
    {
        randomize = false;
        CrossFadeToClip2(CLIP_PLYWANIE);
    }

    /// <summary>
    /// This is ignored after PlayOdplywanieClip, so nothing follows the final swim.
    /// </summary>
    public void OnFinishedClip()
    {
        if (randomize)
        {
            PlayRandomClip();
        }
    }
    /// <summary>
    /// Swans.OnAttackClipFinished calls PlayRandomClip on each mesh.
    /// </summary>
    public void OnFinishedAttackClip()
    {
        PlayAttackClip();
    }
}
