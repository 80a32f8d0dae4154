/*
 * Runs one fly of a telekinesis minigame: it arrives, hovers through random loop clips, can be
 * sent away, and when telekinesed falls along a wobbling path to a fixed end point.
 * FlyPositionAnimations plays the clips and reports their ends here. Each loop end either chains
 * another random loop or, if FlyAway was requested, plays the fly-away clip. Telekinesis stops
 * both animation handlers, starts a fall driven frame by frame in Update, and notifies the scene.
 * When the fall ends, a cutscene chosen by Index plays and the scene's completion check runs.
 */
using UnityEngine;

public class FlyItem : AdventureItem
{
    public FlyPositionAnimations PositionAnimations;
    public FlyPositionAnimations Level2Animations;

    bool m_bFlyAway = false;
    bool m_bTelekinesed = false;

    public GameObject FlyForZabon;
    public WyspaScene Scene;

    /// <summary>
    /// Index selects the cutscene and the FlyForZabon fall speed and wobble. Only 0, 1 and 2 have
    /// their own values, and -1 is the default before assignment.
    /// </summary>
    int index = -1;
    public int Index
    {
        get { return index; }
        set { index = value; }
    }

    public void Arrive()
    {
        PositionAnimations.PlayArriveClip();
    }

    /// <summary>
    /// Only raises a flag; the fly leaves when its current loop clip finishes.
    /// </summary>
    public void FlyAway()
    {
        m_bFlyAway = true;
    }

    public void OnArriveClipFinished()
    {

    }

    public void OnFlyAwayClipStarted()
    {
    }

    /// <summary>
    /// Consumes the fly-away flag so the clip plays once; otherwise random loops continue.
    /// </summary>
    public void OnLoop1ClipFinished()
    {
        if (m_bFlyAway)
        {
            m_bFlyAway = false;
            PositionAnimations.PlayFlyAwayClip();
        }
        else
        {
            PositionAnimations.PlayRandomLoopClip();
        }
    }

    public void OnLoop2ClipFinished()
    {
        if (m_bFlyAway)
        {
            m_bFlyAway = false;
            PositionAnimations.PlayFlyAwayClip();
        }
        else
        {
            PositionAnimations.PlayRandomLoopClip();
        }
    }

    public void OnFallingClipFinished()
    {
    }

    public bool Telekinesed
    {
        get { return m_bTelekinesed; }
        set { m_bTelekinesed = value; }
    }

    /// <summary>
    /// The parameters are not read. The fly is disabled and both handlers are stopped before the
    /// fall starts and the scene is told which Index was hit.
    /// </summary>
    public void OnFlyTelekinesed(string stringParam, int intParam)
    {
        m_bTelekinesed = true;
        SetObjectEnabled(false);
        PositionAnimations.StopAnimation();
        Level2Animations.StopAnimation();
        StartFallingDown();

        Scene.OnFlyTelekinesed(Index);
    }
    
    public Transform fallingEndPos;

    Vector3 fallingStartPos;

    bool fallingDown = false;
    bool fallingToZabon = false;

    float fallingTime = 0.0f;
    float fallingProgress = 0.0f;
    float fallingSpeed;

    /// <summary>
    /// The fall starts where the fly is now, nudged 0.2 back on z. fallingProgress runs from 1 down
    /// to 0 at 0.6 per second, about 1.67 s.
    /// </summary>
    void StartFallingDown()
    {
        fallingStartPos = PositionAnimations.gameObject.transform.position;
        fallingStartPos.z += -0.2f;

        fallingTime = 0.0f;
        fallingProgress = 1.0f;
        fallingSpeed = 0.6f;
        Quaternion currQuat = fallingEndPos.transform.localRotation;
        Vector3 euler = currQuat.eulerAngles;
        euler.Set(fallingEndPos.transform.localRotation.eulerAngles.x + 180.0f, fallingEndPos.transform.localRotation.eulerAngles.y, fallingEndPos.transform.localRotation.eulerAngles.z);
        
        fallingDown = true;
    }

    /// <summary>
    /// Reuses the same timer fields as the telekinesis fall. Speed is 0.65 for Index 1, 0.95 for
    /// Index 2 and 0.8 otherwise, so the run lasts 1/speed seconds, for example 1.25 s at 0.8.
    /// </summary>
    public void StartFallingToZabon()
    {
        fallingTime = 0.0f;
        fallingProgress = 1.0f;
        fallingSpeed = 0.8f;

        if (Index == 1)
        {
            fallingSpeed = 0.65f;
        }
        else if (Index == 2)
        {
            fallingSpeed = 0.95f;
        }

        fallingToZabon = true;
        
        OnFallingToZabonStarted();
    }

    public Transform fallingToZabonStartPos;
    public Transform fallingToZabonEndPos;

    public override void Update()
    {
        base.Update();

        if (fallingDown)
        {
            fallingTime += Time.deltaTime;

            // Progress is clamped and the flag is cleared in the same frame, so the final position
            // is still written before the finish callback runs.
            fallingProgress -= fallingSpeed * Time.deltaTime;
            if (fallingProgress <= 0.0f)
            {
                fallingProgress = 0.0f;
                fallingDown = false;
            }

            // Wobble amplitude scales with progress, so at progress 0 both offsets vanish and the
            // fly lands exactly on fallingEndPos. Example: progress 0.5 gives an x swing of 0.15 ×
            // sin(3 × fallingTime).
            float amplitudeX = 0.3f * fallingProgress;
            float amplitudeZ = 0.05f * fallingProgress;

            float offsetX = amplitudeX * Mathf.Sin(fallingTime * 3.0f);
            float offsetZ = amplitudeZ * Mathf.Cos(fallingTime * 3.0f);

            // Lerping from end to start by progress means 1 is the start point and 0 is the end.
            Vector3 newpos = Vector3.Lerp(fallingEndPos.transform.position, fallingStartPos, fallingProgress);
            newpos.x += offsetX;
            newpos.z += offsetZ;
            PositionAnimations.gameObject.transform.position = newpos;

            if (!fallingDown)
            {
                OnFallingDownFinished();
            }
        }

        if (fallingToZabon)
        {
            fallingTime += Time.deltaTime;

            fallingProgress -= fallingSpeed * Time.deltaTime;
            if (fallingProgress <= 0.0f)
            {
                fallingProgress = 0.0f;
                fallingToZabon = false;
            }

            float sizeOffset = 0.5f;
            if (Index == 1)
            {
                sizeOffset = 0.3f;
            }
            else if (Index == 2)
            {
                sizeOffset = 0.7f;
            }

            float amplitudeX = sizeOffset * fallingProgress;
            float amplitudeZ = 0.05f * fallingProgress;

            float offsetX = amplitudeX * Mathf.Sin(fallingTime * 3.0f);
            float offsetZ = amplitudeZ * Mathf.Cos(fallingTime * 3.0f);

            Vector3 newpos = Vector3.Lerp(fallingToZabonEndPos.position, fallingToZabonStartPos.position, fallingProgress);
            // On this path the larger swing goes on y rather than x.
            newpos.y += offsetX;
            newpos.z += offsetZ;
            FlyForZabon.gameObject.transform.position = newpos;

            if (!fallingToZabon)
            {
                OnFallingToZabonFinished();
            }
        }
    }

    void OnFallingToZabonFinished()
    {
        FlyForZabon.SetActive(false);
    }

    void OnFallingToZabonStarted()
    {
        FlyForZabon.SetActive(true);
    }
    
    /// <summary>
    /// An Index outside 0 to 2 plays no cutscene but still runs the completion check.
    /// </summary>
    void OnFallingDownFinished()
    {
        if (Index == 0)
        {
            CutsceneManager.Instance.PlayCutscene(48);
        }
        else if (Index == 1)
        {
            CutsceneManager.Instance.PlayCutscene(53);
        }
        else if (Index == 2)
        {
            CutsceneManager.Instance.PlayCutscene(55);
        }

        if (Scene.AreAllFliesTelekinesed())
        {
            Scene.OnTelekinesisGameFinished();
        }
    }

    /// <summary>
    /// Jumps straight to the fallen state without the fall animation: the fly is placed at
    /// fallingEndPos and re-enabled, then the same cutscene and completion logic run as after a
    /// finished fall.
    /// </summary>
    public void ToPushed()
    {
        PositionAnimations.StopAnimation();
        Level2Animations.StopAnimation();
        PositionAnimations.gameObject.transform.position = fallingEndPos.transform.position;
        Quaternion currQuat = fallingEndPos.transform.localRotation;
        Vector3 euler = currQuat.eulerAngles;
        euler.Set(fallingEndPos.transform.localRotation.eulerAngles.x + 180.0f, fallingEndPos.transform.localRotation.eulerAngles.y, fallingEndPos.transform.localRotation.eulerAngles.z);
        SetObjectEnabled(true);
        OnFallingDownFinished();
    }
}
