/*
 * A turnable item whose _state cycles 0, 1, 2, 3, 0 and selects the outgoing pipe line in
 * TermityRury, so angles needs four entries. A touch first passes item and cutscene checks. In
 * game mode it starts StartRotating, which blocks cutscenes, plays the reach animation and after
 * 0.4 seconds lets Update turn the z angle to the next entry. FinishRotating then advances _state,
 * stores it in variable 3002+myId and calls main.ValveChanged.
 */
using UnityEngine;
using System.Collections;

public class TermityZawor : AdventureItem
{
    // The hero's custom animation of reaching for the valve.
    public enum AnimationState { ANIM_TO_VALVE = NPCClip.Violett_Use }

    public int ValveState { get { return _state; } }

    public int _state;
    public float[] angles;
    public float speed;

    public TermityMinigraZawory main;

    private bool rotating;
    private float lerpTime;
    private float distance;
    public int myId;

    public override int OnBeforeEnter(bool play)
    {
        base.OnBeforeEnter(play);
        // The start state comes from the item's State, and the z angle snaps to angles[_state].
        _state = State.value;
        Vector3 r = transform.rotation.eulerAngles;
        r.z = angles[_state];
        transform.rotation = Quaternion.Euler(r);
        return -1;
    }

    public override void OnTouchDown(BroadcastCollider broadcastCollider)
    {
        if (AdventureManager.Instance.GetVariable(30025) != (int)ItemType.ITEM_KOLO_ZEBATE && AdventureManager.Instance.GetVariable(30025) != (int)ItemType.ITEM_TRYBIK)
        {
            CutsceneManager.Instance.PlayCutscene(1);
            return;
        }
        if (!rotating && AdventureScene.Instance.CanPlayCutscene)
        {

            if (AdventureManager.Instance.GetVariable(3014) == 1)
            {
                StartCoroutine("StartRotating");

            }
            else
            {
                if (AdventureManager.Instance.GetVariable(3017) != 13)
                {
                    CutsceneManager.Instance.PlayCutscene(29);
                    return;
                }
                CutsceneManager.Instance.PlayCutscene(20);
            }
        }
    }

    IEnumerator StartRotating()
    {
        AdventureScene.Instance.AllowCutscene = false;
        main.LookAtViolett();
        main.controller.PlayAnimation((int)AnimationState.ANIM_TO_VALVE);
        yield return new WaitForSeconds(0.4f);
        if (_state == 3)
        {
            // distance is the inverse of the step's arc in degrees, so speed reads as degrees per
            // second: a 90 degree step at speed 180 takes 0.5 seconds. State 3 measures to
            // angles[0]+360 so the turn keeps its direction.
            distance = 1.0f / Mathf.Abs(angles[_state] - (angles[0] + 360.0f));
        }
        else
        {
            distance = 1.0f / Mathf.Abs(angles[_state] - angles[_state + 1]);
        }
        lerpTime = 0;
        SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "15/przekrec-kurki");
        rotating = true;
    }

    void FinishRotating()
    {
        if (_state == 3)
            _state = 0;
        else
            _state += 1;
        rotating = false;
        AdventureScene.Instance.AllowCutscene = true;
        AdventureManager.Instance.SetVariable(3002 + myId, _state);
        main.ValveChanged();
    }

    public override void Update()
    {
        base.Update();
        if (rotating)
        {
            lerpTime += Time.deltaTime * distance * speed;
            Vector3 v = transform.rotation.eulerAngles;
            if (_state == 3)
            {
                // From state 3 the start angle is shifted down by 360, which gives the same arc
                // used for distance. SmoothStep clamps once lerpTime passes 1.
                v.z = Mathf.SmoothStep(angles[_state] - 360.0f, angles[0], lerpTime);
            }
            else
            {
                v.z = Mathf.SmoothStep(angles[_state], angles[_state + 1], lerpTime);
            }
            transform.rotation = Quaternion.Euler(v);
            if (lerpTime >= 1.0f)
            {
                FinishRotating();
            }
        }
    }

}
