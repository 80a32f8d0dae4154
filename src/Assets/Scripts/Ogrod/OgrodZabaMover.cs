/*
 * Swims a character along a curve. Begin starts the swim animation, and 1.35 s later JumpToWater
 * starts the curve from the mover's current position. ReachedNode adds splashes, sounds and
 * animation changes at set node indices. When no path remains, BackToNormal sets a scene variable
 * and unhooks the handler. Replace puts the mover straight into the curve's final pose instead.
 */
using UnityEngine;

public class OgrodZabaMover : AdventureNPC
{
    public CurvePaths curve;
    public CurvePathMover mover;
    public ParticleSystem blowParticle;

    void Start()
    {
    }

    public void Replace(string a, int val)
    {
        // Snaps to the last waypoint and last orientation, with the parent at scale 40.
        mover.transform.parent.transform.localScale = new Vector3(40.0f, 40.0f, 40.0f);
        mover.transform.position = curve.waypoints[curve.waypoints.Count - 1].transform.position;
        mover.transform.rotation = curve.orientation[curve.orientation.Length - 1].transform.rotation;
    }

    public void Begin(string a, int val)
    {        
        mover.animation.CrossFade("Swiming", 0.2f);
        Invoke("JumpToWater", 1.35f);
    }

    void JumpToWater()
    {
        curve.waypoints[0].transform.position = mover.transform.position;
        mover.Reached += new CurvePathMover.ReachedEventHandler(ReachedNode);
        mover.curvePaths.Add(curve);
    }

    public void ReachedNode()
    {
        // Indices 2, 7 and 10 splash with 30 particles; 4 and 9 switch the swim and leap
        // animations; 11 returns to idle.
        switch (mover.index)
        {
            case 2:
                SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "5/plusk");
                blowParticle.Emit(30);
                break;

            case 4:
                mover.animation.CrossFade("Swimingx2", 0.2f);
                SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "10/zaba-polyka");
                break;

            case 7:
                SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "5/plusk");
                blowParticle.Emit(30);
                break;

            case 9:
                mover.animation.CrossFade("WyskokZWody", 0.2f);
                mover.transform.parent.transform.localScale = new Vector3(40.0f, 40.0f, 40.0f);
                break;

            case 10:
                SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "5/plusk");
                blowParticle.Emit(30);
                break;

            case 11:
                mover.animation.CrossFade("Idle1", 0.2f);
                break;

            default:
                break;
        }

        // Runs once the mover reports no current path.
        if (mover.curvePath == null)
        {
            BackToNormal();
        }
    }

    public void BackToNormal()
    {
        AdventureManager.Instance.SetVariable(2008, 12);
        mover.Reached -= new CurvePathMover.ReachedEventHandler(ReachedNode);
    }
}
