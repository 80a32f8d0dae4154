/*
 * Controls the swan group's position clips together with three SwanMeshAnimations, and reports
 * progress through AdventureManager variables. While idle, the group loops random idles. Attack
 * plays the attack on the group and on every mesh, with a sound, and its finish sends all of them
 * back to random clips. GoAway disables the item, sets the variables and plays the leaving clips.
 * m_State changes to AWAY only when the leave clip finishes.
 */
using UnityEngine;

public class Swans : AnimationHandler
{
    public enum SwansState
    {
        BLOCKING,
        AWAY
    }

    private const string CLIP_IDLE1 = "Labadzie_poz_idle 0";
    private const string CLIP_IDLE2 = "Labadzie_poz_idle 1";
    private const string CLIP_IDLE3 = "Labadzie_poz_idle 3";
    private const string CLIP_ODPLYWANIE = "Labadzie_poz_odplywaja";
    private const string CLIP_ATTACK = "Labadzie_poz_idle 2";

    public SwanMeshAnimations MeshAnimations1;
    public SwanMeshAnimations MeshAnimations2;
    public SwanMeshAnimations MeshAnimations3;

    /// <summary>
    /// This starts as BLOCKING, the enum's default, so AreSwansBlockingPass returns true until the
    /// leave clip finishes.
    /// </summary>
    private Swans.SwansState m_State;

    public SoundPlayer SwansAttack;

    public override void Awake()
    {
        base.Awake();

        BuildOnFinishedEvent(CLIP_IDLE1, "OnIdleFinished", 1f);
        BuildOnFinishedEvent(CLIP_IDLE2, "OnIdleFinished", 1f);
        BuildOnFinishedEvent(CLIP_IDLE3, "OnIdleFinished", 1f);
        BuildOnFinishedEvent(CLIP_ATTACK, "OnAttackClipFinished", 1f);
        BuildOnFinishedEvent(CLIP_ODPLYWANIE, "OnGoAwayClipFinished", 1f);

        PlayRandomIdle();
    }

    public void PlayIdle1Clip()
    {
        PlayClip(CLIP_IDLE1);
    }
    public void PlayIdle2Clip()
    {
        PlayClip(CLIP_IDLE2);
    }
    public void PlayIdle3Clip()
    {
        PlayClip(CLIP_IDLE3);
    }
    public void PlayAttackClip()
    {
        MeshAnimations1.PlayAttackClip();
        MeshAnimations2.PlayAttackClip();
        MeshAnimations3.PlayAttackClip();
        CrossFadeToClip2(CLIP_ATTACK);
        SwansAttack.Play();
    }
    public void PlayOdplywanieClip()
    {
        // LabedzieStan is set here as the clip starts, and again in OnGoAwayClipFinished.
        AdventureManager.Instance.SetVariable("LabedzieStan", 1);
        AdventureItem item = gameObject.GetComponent<AdventureItem>();
        item.SetObjectEnabled(false);
        MeshAnimations1.PlayOdplywanieClip();
        MeshAnimations2.PlayOdplywanieClip();
        MeshAnimations3.PlayOdplywanieClip();
        CrossFadeToClip2(CLIP_ODPLYWANIE);
    }

    public void  Attack()
    {
        PlayAttackClip();	
	}
	
    public void GoAway()
    {
        PlayOdplywanieClip();
        OnGoAwayClipStarted();	
	}

	
	
    void OnIdleFinished()
    {
        PlayRandomIdle();

    }

    public void PlayRandomIdle()
    {
        // Random.Range with ints excludes the maximum, so index is 0 or 1, and CLIP_IDLE1 is never
        // chosen here.
        int index = Random.Range(0, 2);
        if (index == 0)
        {
            PlayIdle2Clip();
            return;
        }
        if (index == 1)
        {
            PlayIdle3Clip();
        }
    }
    /// <summary>
    /// GoAway calls this right after the leave clips start.
    /// </summary>
    public void OnGoAwayClipStarted()
    {
        AdventureManager.Instance.SetVariable("Labedzie_Wyspa", 3);
    }
    public void OnGoAwayClipFinished()
    {
        m_State = SwansState.AWAY;
        AdventureManager.Instance.SetVariable("LabedzieStan", 1); 
    }
	
	public bool AreSwansBlockingPass()
	{
		return m_State==SwansState.BLOCKING;
	}
	
    public void OnAttackClipFinished()
    {
        MeshAnimations1.PlayRandomClip();
        MeshAnimations2.PlayRandomClip();
        MeshAnimations3.PlayRandomClip();
        PlayRandomIdle();
    }
}
