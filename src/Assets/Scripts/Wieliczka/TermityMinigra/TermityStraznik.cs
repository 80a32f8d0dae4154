/*
 * NPC that turns between stored orientations. On entry variable 3014 chooses normal or reverse
 * rotation. Rotate(dir) picks one of five target transforms and a speed. Update then lerps toward
 * the target and drives the walk speed from the measured angular speed. When it finishes it sets
 * variable 30369 to 0 and, for dir 4, crossfades to Idle1.
 */
using UnityEngine;

public class TermityStraznik : AdventureNPC
{

    public Transform normalRot;
    public Transform reverseRot;
    public Transform talk_prawo;
    public Transform talk_lewo;
    public Transform talk_normal;

    public float walkSpeedMult = 0.012f;
    private UnityEngine.AnimationState walkState;
    
    private Quaternion lastRotation;

    private float lerpTime;
    private float lerpSpeed = 1.0f;
    private bool rotating;
    private Quaternion startRotation;
    private Quaternion targetRotation;
    private bool toIdle;

    public override int OnBeforeEnter(bool play)
    {
        if (AdventureManager.Instance.GetVariable(3014) == 1)
        {
            SetReverseRotation();
        }
        else
        {
            SetNormalRotation();
        }
        walkState = animation["Walk"];

        return -1;
    }

    public void SetNormalRotation()
    {
        transform.rotation = normalRot.rotation;
    }

    public void SetReverseRotation()
    {
        transform.rotation = reverseRot.rotation;
    }

    public override void Update()
    {
        base.Update();
        if (rotating)
        {
            lerpTime += Time.deltaTime * lerpSpeed;
            transform.rotation = Quaternion.Lerp(startRotation, targetRotation, lerpTime);
            // Degrees turned this frame divided by frame time gives degrees per second. With
            // walkSpeedMult at 0.012, a turn of 90 degrees per second plays Walk at 1.08.
            float f = Quaternion.Angle(lastRotation, transform.rotation) / Time.deltaTime;
            lastRotation = transform.rotation;
            walkState.speed = f * walkSpeedMult;
            if (lerpTime >= 1.0f)
            {
                AdventureManager.Instance.SetVariable(30369, 0);
                if (toIdle)
                {
                    animation.CrossFade("Idle1", 0.3f, PlayMode.StopAll);
                }
                rotating = false;
            }
        }
    }

    public void Rotate(string s, int dir)
    {
        startRotation = transform.rotation;
        toIdle = false;

        if (dir == 0)
        {
            targetRotation = reverseRot.rotation;
            lerpSpeed = 1.0f;
        }
        if (dir == 1)
        {
            targetRotation = normalRot.rotation;
            lerpSpeed = 1.0f;
        }
        if (dir == 2)
        {
            targetRotation = talk_prawo.rotation;
            lerpSpeed = 2.0f;
        }
        if (dir == 3)
        {
            targetRotation = talk_lewo.rotation;
            lerpSpeed = 2.0f;
        }
        if (dir == 4)
        {
            targetRotation = talk_normal.rotation;
            lerpSpeed = 2.0f;
            toIdle = true;
        }


        lastRotation = startRotation;
        lerpTime = 0;
        rotating = true;
        animation.CrossFade(walkState.name);
    }
}
