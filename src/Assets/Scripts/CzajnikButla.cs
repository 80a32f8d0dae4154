/*
 * Simulates the swinging bottle whose spoon Violett grabs and drops. time is the swing's place in
 * the swing clip, from 0 to 1, resting at 0.1; force is its speed. Update integrates both each
 * frame and poses the bottle and the fake Violett from time. Drag adds force only while the spoon
 * is grabbed near the rest point. Cutscene events call ChangeState to move through the h states.
 * Click, SwingAuto and the tracking coroutines then choose which cutscenes play.
 */
using System.Collections;
using UnityEngine;

public class CzajnikButla : AdventureItem
{
    public CzajnikScene czajnik;

    public ButtonBase button;

    public GameObject violett;

    public GameObject fakeViolett;

    public GameObject fakeViolettAnimator;

    public CzajnikZaparzacz zaparzacz;

    public Transform spoonPlacement;

    public float maxSpoonDist;

    public AnimationClip swingClip;

    public AnimationClip violettClipSwing;

    public AnimationClip violettClipIdle;

    private Vector3 currentTouch;

    private Vector3 lastTouch;

    public float time;

    public float force;

    public float velocity = 0.0003f;

    public float violettStr = 0.0005f;

    public float minStopForce;

    public float minStopTime = 0.001f;

    public CzajnikButla.h state;

    private bool right;

    private float heightF;

    public SoundPlayer sfxLoop;

    public GameObject mobileLychaCollider;

    private float counter;

    private void Start()
    {
        if (!ViolettPlayerPrefs.NoSwipe)
        {
            // With swipe input on, the first adventure collider is used and the mobile spoon
            // collider is switched off. With NoSwipe, both are left as set in the scene.
            base.Colliders[0].gameObject.collider.enabled = true;
            this.mobileLychaCollider.collider.enabled = false;
        }
        this.time = 0.1f;
        this.button.OnClick += new OnButtonClick(this.Click);
        this.button.OnDrag += new OnButtonDrag(this.Drag);
        // Scales touch movement to a 500-pixel screen height. On a 1000-pixel screen, heightF is
        // 0.5, so a drag counts half as much per pixel.
        this.heightF = 500f / (float)Screen.height;
    }

    public override void Update()
    {
        base.Update();
        // Loop volume follows the swing speed, so a still bottle is silent.
        this.sfxLoop.customVolume = Mathf.Abs(this.force);
        this.sfxLoop.AdjustCustomVolume(1f);
        if (!this.zaparzacz.Holding)
        {
            // A spring pulls toward 0.1. Each time the swing crosses that point, the right flag
            // flips and force is multiplied by 0.8 once, which damps the motion.
            if (this.time > 0.1f)
            {
                this.force -= this.velocity * Time.deltaTime;
                if (!this.right)
                {
                    this.force *= 0.8f;
                    this.right = true;
                }
            }
            if (this.time < 0.1f)
            {
                this.force += this.velocity * Time.deltaTime;
                if (this.right)
                {
                    this.force *= 0.8f;
                    this.right = false;
                }
            }
            // Hitting the low end reverses the motion at half strength. Hitting the high end
            // reverses it at 1/20 strength and plays the spoon clink.
            if (this.time < 0f)
            {
                this.time = 0f;
                this.force = -this.force / 2f;
            }
            if (this.time > 1f)
            {
                this.time = 1f;
                this.force = -this.force / 20f;
                AdventureScene.Instance.soundSystem.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "2/podw butel lyzka");
            }
            // Both the speed and the distance from rest must be under their limits, scaled by
            // deltaTime, before the swing snaps to rest. Otherwise time advances by force.
            if (Mathf.Abs(this.force) < this.minStopForce * Time.deltaTime && Mathf.Abs(this.time - 0.1f) < this.minStopTime * Time.deltaTime)
            {
                this.force = 0f;
                this.time = 0.1f;
            }
            else
            {
                this.time += this.force * Time.deltaTime;
            }
        }
        else
        {
            // While the brewer is held, the bottle is eased toward 0.9 and loses its momentum.
            this.time = Mathf.Lerp(this.time, 0.9f, 10f * Time.deltaTime);
            this.force = 0f;
        }
        // Speed 0 freezes the clip, so the pose comes only from time. For example, time 0.5 on a 2
        // s clip shows the 1 s frame.
        base.animation[this.swingClip.name].time = base.animation[this.swingClip.name].length * this.time;
        base.animation[this.swingClip.name].speed = 0f;
        base.animation.Play(this.swingClip.name);
        if (this.state == CzajnikButla.h.grabingSpoon || this.state == CzajnikButla.h.grabedSpoon)
        {
            this.fakeViolettAnimator.animation[this.violettClipSwing.name].time = this.fakeViolettAnimator.animation[this.violettClipSwing.name].length * this.time;
            this.fakeViolettAnimator.animation[this.violettClipSwing.name].speed = 0f;
            this.fakeViolettAnimator.animation.CrossFade(this.violettClipSwing.name, 0.5f);
        }
    }

    public void Drag(Vector3 position, ButtonBase button)
    {
        if (ViolettPlayerPrefs.NoSwipe)
        {
            return;
        }
        if (!this.zaparzacz.Holding)
        {
            this.lastTouch = this.currentTouch;
            this.currentTouch = Input.mousePosition;
            if (this.time < 0.15f & this.state == CzajnikButla.h.grabedSpoon)
            {
                // Example: a 40-pixel drag downward on a 1000-pixel screen, with violettStr
                // 0.0005, adds about 40 × 0.5 × 0.0005 = 0.01 to force. Only a grabbed spoon near
                // rest, with time under 0.15, gets this push.
                float num = (this.lastTouch.y - this.currentTouch.y) * this.heightF * this.violettStr / (1f - Time.deltaTime);
                this.force += num;
            }
        }
    }

    public void Click(InputPhase inputPhase, ButtonBase button)
    {
        if (inputPhase == InputPhase.InputBegined)
        {
            // A press on a dropped spoon starts the walk to it. Cutscene 28 plays when Violett is
            // already within maxSpoonDist; otherwise cutscene 27 plays. A press that comes while a
            // cutscene is running returns before OnFocusOff.
            if (!this.zaparzacz.Holding && this.state == CzajnikButla.h.dropedSpoon)
            {
                this.currentTouch = Input.mousePosition;
                this.lastTouch = this.currentTouch;
                if (CutsceneManager.Instance.IsPlaying)
                {
                    return;
                }
                if (Vector3.Distance(this.spoonPlacement.transform.position, this.violett.transform.position) < this.maxSpoonDist)
                {
                    CutsceneManager.Instance.PlayCutsceneChecked(28, true);
                }
                else
                {
                    CutsceneManager.Instance.PlayCutsceneChecked(27, true);
                }
            }
            else
            {
                if (this.zaparzacz.Holding)
                {
                    AdventureScene.Instance.PlayViolettNoNoCutscene();
                }
                // A new press cancels a pending drop request, so pressing again keeps the spoon
                // held.
                base.StopCoroutine("ActionTrackingDropReqest");
            }
            button.OnFocusOff();
        }
        if (inputPhase == InputPhase.InputEnded)
        {
            // Releasing while Violett walks to, grabs or holds the spoon asks her to drop it. The
            // request waits until she has fully grabbed it.
            if (!this.zaparzacz.Holding && (this.state == CzajnikButla.h.runingToSpoon || this.state == CzajnikButla.h.grabingSpoon || this.state == CzajnikButla.h.grabedSpoon))
            {
                base.StartCoroutine("ActionTrackingDropReqest");
            }
            button.OnFocusOff();
        }
    }

    /// <summary>
    /// Called with a state code from cutscene events: 0 dropping, 1 grabbing, 2 grabbed, 3 dropped,
    /// 4 running to the spoon.
    /// </summary>
    public void ChangeState(string dumy, int state)
    {
        if (state == 0)
        {
            this.state = CzajnikButla.h.dropingSpoon;
            this.czajnik.macamLyche = false;
            // A drop with force under 15 × violettStr, which is 0.0075 at the default, means the
            // swing was weak, so the input hint is requested.
            if (this.force < this.violettStr * 15f)
            {
                this.RequestHint(AdventureItemHintType.Input);
            }
        }
        if (state == 1)
        {
            this.czajnik.macamLyche = true;
            this.state = CzajnikButla.h.grabingSpoon;
            base.StartCoroutine("ActionTrackingGrabing");
        }
        if (state == 2)
        {
            this.state = CzajnikButla.h.grabedSpoon;
        }
        if (state == 3)
        {
            this.state = CzajnikButla.h.dropedSpoon;
            CutsceneManager.Instance.QueueCutscene(7);
            // Cutscene 8 is queued one second after the drop, unless by then Violett is grabbing
            // or holding the spoon again.
            base.Invoke("HelperCut", 1f);
        }
        if (state == 4)
        {
            this.state = CzajnikButla.h.runingToSpoon;
        }
    }

    /// <summary>
    /// Grabbing turns into grabbed after 0.5 s, even if no cutscene event sends state 2.
    /// </summary>
    private IEnumerator ActionTrackingGrabing()
    {
        this.counter = 0f;
        while (this.counter < 0.5f)
        {
            this.counter += Time.deltaTime;
            yield return 0;
        }
        this.state = CzajnikButla.h.grabedSpoon;
        base.StopCoroutine("ActionTrackingGrabing");
        yield return 0;
        yield break;
    }

    private IEnumerator ActionTrackingDropReqest()
    {
        while (this.state != CzajnikButla.h.grabedSpoon)
        {
            yield return 0;
        }
        // Cutscene 29 releases the spoon, and cutscene 30 follows half a second later through
        // StopUse2.
        CutsceneManager.Instance.PlayCutsceneChecked(29, true);
        base.Invoke("StopUse2", 0.5f);
        base.StopCoroutine("ActionTrackingDropReqest");
        yield return 0;
        yield break;
    }

    private void StopUse2()
    {
        CutsceneManager.Instance.PlayCutsceneChecked(30, true);
    }

    private void HelperCut()
    {
        if (this.state != CzajnikButla.h.grabedSpoon && this.state != CzajnikButla.h.grabingSpoon)
        {
            CutsceneManager.Instance.QueueCutscene(8);
        }
    }

    /// <summary>
    /// Does nothing unless the spoon is dropped. Otherwise it starts the same walk as a tap, then
    /// lets AutoPlay give the swing for the player.
    /// </summary>
    public void SwingAuto(string s, int i)
    {
        if (this.state != CzajnikButla.h.dropedSpoon)
        {
            return;
        }
        if (Vector3.Distance(this.spoonPlacement.transform.position, this.violett.transform.position) < this.maxSpoonDist)
        {
            CutsceneManager.Instance.PlayCutsceneChecked(28, true);
        }
        else
        {
            CutsceneManager.Instance.PlayCutsceneChecked(27, true);
        }
        base.StartCoroutine("AutoPlay");
    }

    private IEnumerator AutoPlay()
    {
        while (this.time >= 0.15f || this.state != CzajnikButla.h.grabedSpoon)
        {
            yield return 0;
        }
        // Once the spoon is held near rest, a force of 2 throws the swing toward the far end.
        // After 0.3 s, the drop is requested.
        this.force += 2f;
        yield return new WaitForSeconds(0.3f);
        base.StartCoroutine("ActionTrackingDropReqest");
        yield break;
    }

    public enum h
    {
        grabedSpoon, 

        dropedSpoon, 

        grabingSpoon, 

        dropingSpoon, 

        runingToSpoon
    }
}
