/*
 * Moves Violett between an upper and a lower stop while a legacy Animation clip plays, shrinking
 * or growing her and blending her surface normal as the clip runs. ElevatorAnimations relays clip
 * start and finish events that switch the state. OnObjectUpdateEvent reads that state on each
 * update and drives the blend from the playing clip's time. AttachViolett captures the top-end
 * scale and normal, and reaching the bottom hands control to Controller.
 */
using UnityEngine;

public class Elevator : AttachedToObject
{
    public const float _SMALLBOAT_SCALE = 0.034f;
    
    /// <summary>
    /// Set by the four clip-event callbacks below; OnBeforeEnter, CalcTimes and both update hooks
    /// all branch on it.
    /// </summary>
    public ElevatorState state;

    public Vector3 upPosition;
    /// <summary>
    /// SmallboatJumpBridge reads this as the landing point for the jump out of the boat.
    /// </summary>
    public Vector3 downPosition = new Vector3(5.677917f, 0.09295261f, 8.082319f);
    
    public SmallboatJumpBridge JumpBridge;
    public Animation Anim;

    /// <summary>
    /// These are the top and bottom ends of the scale and normal blends, filled in by
    /// CalcZoomAndScaleForUpAndDown.
    /// </summary>
    float upScale;
    float downScale;
    Vector3 upNormal;
    Vector3 downNormal;

    float currentTime;
    float durationTime;

    public override void Awake()
    {
        Type = AttachedToType.Elevator;

        base.Awake();
    }

    /// <summary>
    /// Puts the elevator mesh in line with the saved state. A settled state samples the last frame
    /// (normalizedTime 1) of the clip that ends there, and a moving state plays its clip.
    /// </summary>
    public void OnBeforeEnter()
    {
        if (state == ElevatorState.Down)
        {
            Anim["Winda_w_dol"].normalizedTime = 1.0f;
            Anim.Sample();
        }
        else if (state == ElevatorState.Up)
        {
            Anim["Winda_w_gore"].normalizedTime = 1.0f;
            Anim.Sample();
        }
        else if (state == ElevatorState.GoingDown)
        {
            Anim.Play("Winda_w_dol");
        }
        else if (state == ElevatorState.GoingUp)
        {
            Anim.Play("Winda_w_gore");
        }
    }

    public Vector3 GetDownNormal()
    {
        return downNormal;
    }
    
    /// <summary>
    /// The clip length for the current direction is set first. The blend ends are captured only
    /// when Violett boards at the top, so her current scale and normal become the upper values.
    /// </summary>
    public override void AttachViolett(AdventureNPC viol)
    {
        base.AttachViolett(viol);
        CalcTimes();
        
        // czy viola byla w ciagu gornym czy dolnym ??
        if (state == ElevatorState.Up)
            CalcZoomAndScaleForUpAndDown();
    }
    
    public override void OnObjectUpdateEvent()
    {
        base.OnObjectUpdateEvent();

        // Clears the custom animation request once the animator is moving toward an idle-tagged
        // state.
        if (animator.GetNextAnimatorStateInfo(0).IsTag("idle"))
            animator.SetInteger(customAnimationId, 0);

        if (!updateEnabled)
            return;

        if (state == ElevatorState.GoingDown || state == ElevatorState.GoingUp)
        {
            currentTime += Time.deltaTime;

            if (currentTime > durationTime)
                currentTime = durationTime;

            float t = Mathf.InverseLerp(0.0f, durationTime, currentTime);

            string currClip = "Winda_w_dol";
            if (state == ElevatorState.GoingUp)
                currClip = "Winda_w_gore";

            // The blend factor is the playing clip's elapsed time over the length from CalcTimes,
            // so scale and normal stay in step with the clip itself.
            t = Anim[currClip].time / durationTime;

            if (state == ElevatorState.GoingDown)
            {
                // Example: upScale 1.0, downScale 0.034 and t 0.5 give size 0.517, which is
                // written to both the transform and Violett.Scale.
                float size = Mathf.Lerp(upScale, downScale, t);
                ViolettController.transform.localScale = new Vector3(size, size, size);
                Violett.Scale = size;

                // Violett is pinned to the socket on the moving platform on each update, so she
                // rides along with it.
                ViolettController.transform.position = ViolettSocket.position;

                ViolettController.OverrideNormal(Vector3.Lerp(upNormal, downNormal, t));
            }
            else if (state == ElevatorState.GoingUp)
            {
                float size = Mathf.Lerp(downScale, upScale, t);
                ViolettController.transform.localScale = new Vector3(size, size, size);
                Violett.Scale = size;

                ViolettController.transform.position = ViolettSocket.position;

                ViolettController.OverrideNormal(Vector3.Lerp(downNormal, upNormal, t));
            }
        }
        else if (state == ElevatorState.Down)
        {
            // At rest the matching end normal is kept, and OnAnimatorMoveEvent applies the same
            // override.
            ViolettController.OverrideNormal(downNormal);
        }
        else if (state == ElevatorState.Up)
        {
            ViolettController.OverrideNormal(upNormal);
        }
    }

    void CalcTimes()
    {
        currentTime = 0.0f;

        // Up and GoingDown lead to the down clip, and Down and GoingUp lead to the up clip, so
        // durationTime belongs to the movement that is running or comes next.
        if (state == ElevatorState.Up || state == ElevatorState.GoingDown)
        {
            durationTime = Anim["Winda_w_dol"].clip.length;
        }
        else if (state == ElevatorState.Down || state == ElevatorState.GoingUp)
        {
            durationTime = Anim["Winda_w_gore"].clip.length;
        }

    }

    void CalcZoomAndScaleForUpAndDown()
    {
        if (state == ElevatorState.Up)
        {
            upPosition.Set(6.150508f, 1.201408f, 7.96915f);
            downPosition.Set(5.677917f, 0.09295261f, 8.082319f);
        }

        if (state == ElevatorState.Down)
        {
            upPosition.Set(6.150508f, 1.201408f, 7.96915f);
            downPosition.Set(5.677917f, 0.09295261f, 8.082319f);
        }
 
        // downScale is the constant _SMALLBOAT_SCALE, while upScale and upNormal are whatever
        // Violett has at this moment.
        upScale = Violett.Scale;
        downScale = _SMALLBOAT_SCALE;

        upNormal = Violett.Normal;
        downNormal = new Vector3(0.4f, 1.0f, -0.6f);
    }
    
    public void OnUpStarted()
    {
        state = ElevatorState.GoingUp;
    }

    public void OnUpFinished()
    {
        state = ElevatorState.Up;
     }

    public void OnDownStarted()
    {
        state = ElevatorState.GoingDown;
    }

    public void OnDownFinished()
    {
        state = ElevatorState.Down;

        // callback do controllera wyspy
        // ktory sie zajmuje forceJumpem
        Controller.OnElevatorDownFinished();
    }

    public bool IsUp()
    {
        return state == ElevatorState.Up;
    }

    public bool IsDown()
    {
        return state == ElevatorState.Down;
    }

    public override void OnAnimatorMoveEvent()
    {
        base.OnAnimatorMoveEvent();

        if (state == ElevatorState.Down)
        {
            ViolettController.OverrideNormal(downNormal);
        }
        else if (state == ElevatorState.Up)
        {
            ViolettController.OverrideNormal(upNormal);
        }
    }
}
