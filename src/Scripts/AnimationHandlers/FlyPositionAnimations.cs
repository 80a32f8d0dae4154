/*
 * Plays a fly's arrive, hover loop, fly-away and falling clips, and forwards clip-end events to
 * its FlyItem, which decides what plays next. After arrival it chains straight into a random hover
 * loop.
 */
using UnityEngine;

public class FlyPositionAnimations : AnimationHandler 
{
    private const string CLIP_WLATUJE = "Wlatuje";
    private const string CLIP_WYLATUJE = "Wylatuje";
    private const string CLIP_POZYCJA_1 = "Pozycja 1";
    private const string CLIP_POZYCJA_2 = "Pozycja 2";
    
    /// <summary>
    /// This counter is static, so it counts Awake calls across every instance.
    /// </summary>
    static int FliesCounter = 0;
    public FlyItem Fly;
    
    string[] FallingsClipNames = { "Spada 1", "Spada 2", "Spada 3" };

    public override void Awake()
    {
        base.Awake();

        ++FliesCounter;

        BuildOnFinishedEvent(CLIP_WLATUJE, "OnArriveClipFinished", 1.0f);
        BuildOnFinishedEvent(CLIP_POZYCJA_1, "OnLoop1ClipFinished", 1.0f);
        BuildOnFinishedEvent(CLIP_POZYCJA_2, "OnLoop2ClipFinished", 1.0f);

        // All three falling variants report to the same handler.
        for (int i = 0; i < FallingsClipNames.Length; i++) 
        {
            BuildOnFinishedEvent(FallingsClipNames[i], "OnFallingFinished", 1.0f);
        }
    }

    public void PlayLoop1Clip()
    {
        PlayClip(CLIP_POZYCJA_1);
    }

    public void PlayLoop2Clip()
    {
        PlayClip(CLIP_POZYCJA_2);
    }

    public void PlayFlyAwayClip()
    {
        Fly.OnFlyAwayClipStarted();
        PlayClip(CLIP_WYLATUJE);
    }

    public void PlayArriveClip()
    {
        PlayClip(CLIP_WLATUJE);
    }

    public void OnLoop1ClipFinished()
    {
        Fly.OnLoop1ClipFinished();
    }

    public void OnLoop2ClipFinished()
    {
        Fly.OnLoop2ClipFinished();
    }
    public void PlayRandomLoopClip()
    {
        // With int arguments Range excludes the upper bound, so this picks 0 or 1 with equal
        // chance.
        int whichVar = UnityEngine.Random.Range(0, 2);
        
        if (whichVar == 0)
        {
            PlayLoop1Clip();
        }
        else
        {
            PlayLoop2Clip();
        }
    }

    public void OnArriveClipFinished()
    {
        Fly.OnArriveClipFinished();
        PlayRandomLoopClip();
    }

    public void OnFlyAwayClipFinished()
    {
    }

    public void PlayFallingClip(int whichVariant)
    {
        // whichVariant must be 0, 1 or 2; any other value throws IndexOutOfRangeException.
        string fallingClip = FallingsClipNames[whichVariant];
        PlayClip(fallingClip);
    }

    public void OnFallingFinished()
    {
        Fly.OnFallingClipFinished();
    }
}
