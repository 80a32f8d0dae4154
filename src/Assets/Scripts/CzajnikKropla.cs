/*
 * Plays the drop's fall and floor-idle clips, and adds an extra path to the fly's node list. Saved
 * variable 30152 records whether the drop has already fallen once.
 */
using UnityEngine;

public class CzajnikKropla : AdventureItem
{
    public CzajnikFlyNode additionalFlyPath;

    public CzajnikMucha fly;

    public AnimationClip clipIdle;

    public AnimationClip clipFall;

    public AnimationClip clipFallIdle;

    public AnimationClip clipFallAgain;

    public Transform splash;

    public override void OnInitialize()
    {
        base.OnInitialize();
    }

    public void ChangeState(string s, int i)
    {
        // The first fall plays clipFall, marks variable 30152, and gives the fly its extra path
        // unless variable 30150 is 1. Later falls only play clipFallAgain.
        if (AdventureManager.Instance.GetVariable(30152) == 0)
        {
            this.Graphics[0].animation.Play(this.clipFall.name);
            // Both branches use the same timing: the splash scale resets at 0.5 s, and the floor
            // idle fades in at 1 s.
            base.Invoke("StartFlorIdle", 1f);
            base.Invoke("ResetSplashSize", 0.5f);
            AdventureManager.Instance.SetVariable(30152, 1);
            if (AdventureManager.Instance.GetVariable(30150) != 1)
            {
                this.fly.nodes.Add(this.additionalFlyPath);
            }
        }
        else
        {
            this.Graphics[0].animation.Play(this.clipFallAgain.name);
            base.Invoke("StartFlorIdle", 1f);
            base.Invoke("ResetSplashSize", 0.5f);
        }
    }

    private void ResetSplashSize()
    {
        this.splash.localScale = new Vector3(1f, 1f, 1f);
    }

    private void StartFlorIdle()
    {
        this.Graphics[0].animation.CrossFade(this.clipFallIdle.name, 0.3f);
    }

    public void OnFlorStart(string a, int b)
    {
        this.fly.nodes.Add(this.additionalFlyPath);
    }
}
