/*
 * Drives a rope the player can drag up or down, which then springs back. A second rope and hanging
 * elements are animated in step with the first. The rope can be cut off once, a choice kept in
 * adventure variable 30169, and there is a fan whose spin eases up or down. OnBeforeEnter restores
 * either the normal or the cut state. Input events move the rope through the phases None, Spirng
 * (dragging), Bounce (settling) and Cutoff. Update eases animation speeds and weights each frame
 * for bounce, drag and fan. The public methods taking (string, int) only play sounds, trigger a
 * bounce, prewarm steam or switch the fan.
 */
using UnityEngine;

public class RopeSpring : AdventureItem
{
  public BroadcastCollider[] colliders;
  public AnimationClip springAnimation;
  public AnimationClip idleAnimation;
  public AnimationClip springCietaAnimation;
  public AnimationClip cutIdleAnimation;
  public AnimationClip cutIdleCietaAnimation;
  public AnimationClip cutoffAnimation;
  public Transform centerBone;
  public Animation secondRope;
  public GameObject[] hangElements;
  public AnimationClip[] hangBounceAnimation;
  private AnimationState springState;
  private AnimationState springCietaState;
  private AnimationState cutIdleState;
  private AnimationState cutIdleCietaState;
  private AnimationState idleState;
  private AnimationState idleCietaState;
  public float idleOffsetPosition;
  /// <summary>
  /// The current phase decides which Update blocks run and whether CutOff does anything.
  /// </summary>
  private RopeSpring.SpringPhase springPhase;
  private int cutOff;
  private AnimationState wentylatorState;
  private bool ropeStartDragging;
  private bool weDragging;
  private Vector3 lastPosition;
  /// <summary>
  /// offset and targetOffset use a 0..2 scale, where offset / 4 is the spring clip's
  /// normalizedTime. So 1 maps to 0.25, treated as the rest pose, and 2 maps to 0.5.
  /// </summary>
  private float offset;
  private float targetOffset = 1f;
  private float fadeSpeed;
  private bool isCursorLocked;
  public GameObject wentylator;
  public Collider przelacznik;
  private bool wentylatorOn;
  private float angle;
  public SoundPlayer kurekSfx;
  public ParticleSystem para;
  public SoundPlayer wentylatorSfx;

  /// <summary>
  /// wentylatorState must be assigned before PrzelacznikSwitch runs, because that call sets its
  /// speed. Passing 2 starts the fan at full speed at once when variable 30166 is 4. A nonzero
  /// 30169 means the rope was already cut, so input stays unhooked and the hanging elements stay
  /// hidden.
  /// </summary>
  public override int OnBeforeEnter(bool play)
  {
    this.SetUpAnimationStates();
    this.wentylator.animation[this.wentylator.animation.clip.name].wrapMode = WrapMode.Loop;
    this.przelacznik.enabled = false;
    this.wentylatorState = this.wentylator.animation[this.wentylator.animation.clip.name];
    this.PrzelacznikSwitch(string.Empty, 2);
    this.cutOff = AdventureManager.Instance.GetVariable(30169);
    if (this.cutOff == 0)
    {
      this.hangElements[0].SetActive(true);
      this.hangElements[1].SetActive(true);
      this.hangElements[2].SetActive(true);
      this.ConnectInput();
      this.SetNormalAnimation();
      this.springPhase = RopeSpring.SpringPhase.None;
    }
    else
    {
      this.DisconnectInput();
      this.SetCufOffAnimation();
      this.hangElements[0].SetActive(false);
      this.hangElements[1].SetActive(false);
      this.hangElements[2].SetActive(false);
      this.springPhase = RopeSpring.SpringPhase.Cutoff;
    }
    return -1;
  }

  private void ConnectInput()
  {
    for (int index = 0; index < this.colliders.Length; ++index)
    {
      // Each collider gets both handlers. DisconnectInput can remove them with new delegate
      // instances because C# delegates compare equal by target and method.
      this.colliders[index].Input += new BroadcastCollider.InputEventHandler(this.OnInput);
      this.colliders[index].DragInput += new BroadcastCollider.DragInputEventHandler(this.OnDragInput);
    }
  }

  private void DisconnectInput()
  {
    for (int index = 0; index < this.colliders.Length; ++index)
    {
      this.colliders[index].Input -= new BroadcastCollider.InputEventHandler(this.OnInput);
      this.colliders[index].DragInput -= new BroadcastCollider.DragInputEventHandler(this.OnDragInput);
    }
  }

  private void SetUpAnimationStates()
  {
    this.idleState = this.animation[this.idleAnimation.name];
    this.springState = this.animation[this.springAnimation.name];
    // The second rope's idle state is looked up with the main idleAnimation's clip name. The
    // second rope's Animation therefore needs a clip with that same name.
    this.idleCietaState = this.secondRope[this.idleAnimation.name];
    this.springCietaState = this.secondRope[this.springCietaAnimation.name];
    this.cutIdleState = this.animation[this.cutIdleAnimation.name];
    this.cutIdleCietaState = this.secondRope[this.cutIdleCietaAnimation.name];
    this.offset = 0.0f;
  }

  private void SetCufOffAnimation()
  {
    this.animation.Stop();
    this.secondRope.Stop();
    // After Stop, the cut idle clips are blended straight to full weight, so the rope appears
    // already cut with no transition.
    this.animation.Blend(this.cutIdleState.name, 1f);
    this.secondRope.Blend(this.cutIdleCietaState.name, 1f);
    this.przelacznik.enabled = true;
    for (int index = 0; index < this.hangElements.Length; ++index)
      this.hangElements[index].SetActive(false);
  }

  private void SetNormalAnimation()
  {
    // Idle plays at full weight, while spring is blended to weight 0 with speed 0. The spring clip
    // is primed but invisible until SetSpringState raises its weight. hangBounceAnimation needs at
    // least two clips.
    this.animation.Blend(this.idleState.name);
    this.animation.Blend(this.springState.name, 0.0f);
    this.secondRope.Blend(this.idleCietaState.name);
    this.secondRope.Blend(this.springCietaState.name, 0.0f);
    this.springState.speed = 0.0f;
    this.springCietaState.speed = 0.0f;
    for (int index1 = 0; index1 < this.hangElements.Length; ++index1)
    {
      this.hangElements[index1].animation.Blend("hang_idle");
      for (int index2 = 0; index2 < 2; ++index2)
        this.hangElements[index1].animation.Blend(this.hangBounceAnimation[index2].name, 0.0f);
      // A random start time on hang_idle keeps the hanging elements from swinging in unison.
      this.hangElements[index1].animation["hang_idle"].time = Random.Range(0.0f, this.hangElements[index1].animation["hang_idle"].length);
    }
  }

  public override void Update()
  {
    base.Update();
    // While bouncing, the spring clip speeds up toward 2 and its weight fades toward 0 at
    // fadeSpeed, which hands the pose back to idle. The second rope and the hanging bounce clips
    // copy these values.
    if (this.springPhase == RopeSpring.SpringPhase.Bounce)
    {
      this.springState.speed = Mathf.Lerp(this.springState.speed, 2f, Time.deltaTime * 2f);
      this.springCietaState.speed = this.springState.speed;
      this.springState.weight = Mathf.Lerp(this.springState.weight, 0.0f, Time.deltaTime * this.fadeSpeed);
      this.springCietaState.weight = this.springState.weight;
      for (int index = 0; index < this.hangElements.Length; ++index)
      {
        for (int index1 = 0; index1 < 2; ++index1)
          this.hangElements[index].animation[this.hangBounceAnimation[index1].name].speed = this.springState.speed;
      }
    }
    if (this.weDragging)
    {
      // normalizedTime is eased 5×deltaTime of the way toward targetOffset / 4 each frame, and
      // offset is recomputed from it. Sample applies the pose in the same frame, since the spring
      // clip's speed is 0 while dragging.
      float t = Mathf.Lerp(this.springState.normalizedTime, this.targetOffset / 4f, Time.deltaTime * 5f);
      this.offset = t * 4f;
      this.springState.normalizedTime = t;
      this.animation.Sample();
      this.springCietaState.normalizedTime = t;
      this.secondRope.Sample();
    }
    // The fan speed eases toward 1 or 0 depending on wentylatorOn, and the audio pitch follows the
    // speed. A stopped fan is therefore also silent.
    if ((TrackedReference) this.wentylatorState != (TrackedReference) null)
    {
      if (this.wentylatorOn)
        this.wentylatorState.speed = Mathf.SmoothStep(this.wentylatorState.speed, 1f, Time.deltaTime * 3f);
      else
        this.wentylatorState.speed = Mathf.SmoothStep(this.wentylatorState.speed, 0.0f, Time.deltaTime * 3f);
      this.wentylatorSfx.audioSource.pitch = this.wentylatorState.speed;
    }
  }

  /// <summary>
  /// The early return makes cutting a one-time action. Storing 1 in 30169 lets OnBeforeEnter
  /// restore the cut state later.
  /// </summary>
  public void CutOff()
  {
    if (this.springPhase == RopeSpring.SpringPhase.Cutoff)
      return;
    AdventureManager.Instance.SetVariable(30169, 1);
    this.springPhase = RopeSpring.SpringPhase.Cutoff;
    this.DisconnectInput();
    this.secondRope.Blend(this.cutoffAnimation.name);
    this.secondRope.Blend(this.idleCietaState.name, 0.0f);
    this.secondRope.Blend(this.cutIdleCietaState.name, 0.0f);
    this.animation.Blend(this.idleState.name, 0.0f);
    // The spring clips fade out over 2 seconds instead of snapping. Meanwhile the second rope
    // plays the cutoff clip and both ropes move toward their cut idle clips.
    this.animation.Blend(this.springState.name, 0.0f, 2f);
    this.secondRope.Blend(this.springCietaState.name, 0.0f, 2f);
    this.animation.Blend(this.cutIdleState.name);
    this.secondRope.Blend(this.cutIdleCietaState.name);
    this.hangElements[0].animation.Blend("hang_idle", 0.0f);
    this.hangElements[1].animation.Blend("hang_idle", 0.0f);
    this.hangElements[2].animation.Blend("hang_idle", 0.0f);
    this.hangElements[0].animation.Blend("hang_fall_0");
    this.hangElements[1].animation.Blend("hang_fall_1");
    this.hangElements[2].animation.Blend("hang_fall_2");
    this.przelacznik.enabled = true;
    // The hanging elements are turned off one second later, by which time the fall clips have
    // played. Invoke finds the method by its name string, so renaming DisableHangElements would
    // break this.
    this.Invoke("DisableHangElements", 1f);
  }

  private void DisableHangElements()
  {
    this.hangElements[0].SetActive(false);
    this.hangElements[1].SetActive(false);
    this.hangElements[2].SetActive(false);
  }

  private void OnInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
  {
    if (AdventureScene.Instance.CanPlayCutscene && inputPhase == InputPhase.InputStarted)
    {
      // The starting offset is read from the bone's current pose, so a grab during a bounce
      // continues from where the rope is.
      this.offset = this.CalculateOffset();
      this.StartDragging();
    }
    // A release counts only if a drag was active. Releasing also unlocks the cursor and starts a
    // bounce that queues cutscene 23.
    if (inputPhase != InputPhase.InputEnded || !this.weDragging)
      return;
    this.weDragging = false;
    if (this.isCursorLocked)
    {
      this.isCursorLocked = false;
      CursorScript.Instance.UnlockCursor();
    }
    this.SetBounceState(true);
  }

  private float CalculateOffset()
  {
    // This maps the center bone's local z to the 0..2 offset scale. At or above
    // idleOffsetPosition, z = -0.3 gives 1 + 0 × 2 = 1. Below it, z = -0.45 gives (0.6 - 0.45) ×
    // 3.33333 ≈ 0.5.
    return this.centerBone.localPosition.z >= this.idleOffsetPosition ? (float) (1.0 + Mathf.Abs(0.3f + this.centerBone.localPosition.z) * 2.0) : (0.6f - Mathf.Abs(this.centerBone.localPosition.z)) * 3.33333f;
  }

  private void StartDragging()
  {
    // ropeStartDragging makes the next drag event record its origin and lock the cursor, instead
    // of moving the rope.
    this.ropeStartDragging = true;
    this.weDragging = true;
    CutsceneManager.Instance.PlayCutscene(22);
    this.SetSpringState();
  }

  private void SetSpringState()
  {
    this.springPhase = RopeSpring.SpringPhase.Spirng;
    this.springState.speed = 0.0f;
    this.springCietaState.speed = 0.0f;
    // The spring clip jumps to full weight and idle to 0 with no fade. Speed 0 freezes the clip,
    // and Update then moves it only through normalizedTime.
    this.animation.Blend(this.springState.name, 1f, 0.0f);
    this.animation.Blend(this.idleState.name, 0.0f, 0.0f);
    this.springState.normalizedTime = this.offset / 4f;
    this.animation.Sample();
    this.secondRope.Blend(this.springCietaState.name, 1f, 0.0f);
    this.secondRope.Blend(this.idleCietaState.name, 0.0f, 0.0f);
    this.springCietaState.normalizedTime = this.offset / 4f;
    this.secondRope.Sample();
  }

  private void SetBounceState(bool lookOff = false)
  {
    if (lookOff)
      CutsceneManager.Instance.QueueCutscene(23);
    this.springPhase = RopeSpring.SpringPhase.Bounce;
    float springWeight;
    float springSpeed;
    // The distance from rest, |1 - offset|, sets how strong the bounce is. At offset 2 the
    // distance is 1, giving weight 1, speed 6, fadeSpeed 1 and normalizedTime 0.5. At offset 1.1
    // the distance is 0.1, under 0.25, giving weight 0, speed 1, idle weight 1 and fadeSpeed 2.8.
    if (Mathf.Abs(1f - this.offset) < 0.25)
    {
      springWeight = 0.0f;
      springSpeed = 1f;
    }
    else
    {
      springWeight = Mathf.Abs(1f - this.offset);
      springSpeed = springWeight * 6f;
    }
    this.fadeSpeed = (float) (3.0 - Mathf.Abs(1f - this.offset) * 2.0);
    this.springState.speed = springSpeed;
    this.animation.Blend(this.springState.name);
    this.animation.Blend(this.idleAnimation.name);
    this.springState.weight = springWeight;
    if (springWeight == 0.0)
      this.idleState.weight = 1f;
    else
      this.idleState.weight = 0.0f;
    // An offset above 1 is mapped into the clip's second half. For example, 1.5 gives 0.5 + 0.5 /
    // 4 = 0.625, and 1.1 gives 0.725. An offset of 1 or less uses offset / 4 directly.
    if (this.offset > 1.0)
      this.springState.normalizedTime = 0.5f + Mathf.Abs(2f - this.offset) / 4f;
    else
      this.springState.normalizedTime = this.offset / 4f;
    this.springCietaState.speed = springSpeed;
    this.secondRope.Blend(this.springCietaState.name);
    this.secondRope.Blend(this.idleAnimation.name);
    this.springCietaState.weight = springWeight;
    this.idleCietaState.weight = this.idleState.weight;
    this.springCietaState.normalizedTime = this.springState.normalizedTime;
    for (int index1 = 0; index1 < this.hangElements.Length; ++index1)
    {
      for (int index2 = 0; index2 < 2; ++index2)
      {
        this.hangElements[index1].animation[this.hangBounceAnimation[index2].name].speed = this.springState.speed;
        this.hangElements[index1].animation[this.hangBounceAnimation[index2].name].weight = this.springState.weight;
        // The hanging bounce clips start at the spring's speed and weight, then fade to 0 over 10
        // - 6 × distance seconds. That is 4 seconds after a full pull and almost 10 near rest.
        this.hangElements[index1].animation.Blend(this.hangBounceAnimation[index2].name, 0.0f, (float) (10.0 - Mathf.Abs(1f - this.offset) * 6.0));
        this.hangElements[index1].animation[this.hangBounceAnimation[index2].name].time = Random.Range(0.0f, this.hangElements[index1].animation[this.hangBounceAnimation[index2].name].length);
      }
    }
  }

  private void OnDragInput(Vector3 position, BroadcastCollider broadcastCollider)
  {
    // On the first event, lastPosition is set before the delta is taken, so the rope does not
    // jump. The target also starts from the current offset.
    if (this.ropeStartDragging)
    {
      this.lastPosition = position;
      this.ropeStartDragging = false;
      this.targetOffset = this.offset;
      CursorScript.Instance.LockCursor(AdventureItemHintIcon.Grab);
      this.isCursorLocked = true;
    }
    if (!this.weDragging)
      return;
    // Vertical movement is doubled and the result clamped to the 0..2 offset scale. Starting from
    // 1, a move of +0.25 gives a target of 1.5.
    this.targetOffset += (position.y - this.lastPosition.y) * 2f;
    this.targetOffset = Mathf.Clamp(this.targetOffset, 0.0f, 2f);
    this.lastPosition = position;
  }

  public void KurekOpen(string s, int p)
  {
    this.kurekSfx.Play();
  }

  public void KurekClose(string s, int p)
  {
    this.kurekSfx.Stop(true);
  }

  public void KurekStuck(string s, int p)
  {
    // The fixed offset of 1.1 falls in the near-rest case of SetBounceState. The result is a weak
    // bounce with no cutscene queued.
    this.offset = 1.1f;
    this.SetBounceState();
  }

  public void ParaPrewarm(string s, int p)
  {
    // Simulating 15 seconds before Play makes the steam appear as if it had already been running.
    this.para.Simulate(15f);
    this.para.Play();
  }

  public void PrzelacznikSwitch(string s, int p)
  {
    // The fan can run only when variable 30166 is 4. Otherwise wentylatorOn is cleared and Update
    // slows the fan to a stop.
    if (AdventureManager.Instance.GetVariable(30166) == 4)
    {
      // p == 2 starts the fan at full speed and pitch at once. Any other p starts a stopped fan at
      // speed 0, so Update spins it up gradually.
      if (p == 2)
      {
        this.wentylator.animation.Play();
        this.wentylatorState.speed = 1f;
        this.wentylatorSfx.Play();
        this.wentylatorSfx.audioSource.pitch = 1f;
      }
      // 30173 is set to 1 only the first time the fan is switched on while it is still 0.
      if (AdventureManager.Instance.GetVariable(30173) == 0)
        AdventureManager.Instance.SetVariable(30173, 1);
      if (!this.wentylator.animation.isPlaying)
      {
        this.wentylator.animation.Play();
        this.wentylatorState.speed = 0.0f;
        this.wentylatorSfx.Play();
        this.wentylatorSfx.audioSource.pitch = 0.0f;
      }
      this.wentylatorOn = true;
    }
    else
      this.wentylatorOn = false;
  }

  /// <summary>
  /// Spirng marks active dragging. Cutoff is final, since CutOff refuses to run again and input
  /// stays disconnected.
  /// </summary>
  public enum SpringPhase
  {
    None,
    Spirng,
    Bounce,
    Cutoff,
  }
}
