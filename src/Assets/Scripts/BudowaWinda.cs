/*
 * Runs the elevator, which travels up and down without end and can carry Violett. Two clips,
 * windaUp and windaDown, take turns. An animation event at each end calls WindaReachedDestination,
 * which flips windaState and starts WindaMove for the opposite clip. WindaMove waits, then polls
 * CanMove before moving again. Clip speed follows the scene's IsWindaOn and is eased in Update, so
 * switching the power off slows the car to a stop mid-clip. Saved variable 30347 mirrors motion: 1
 * moving, 2 at the up clip's end, 0 at the down clip's end. Write and Read save and restore the
 * current clip and its time.
 */
using System.Collections;
using UnityEngine;

public class BudowaWinda : AdventureItem
{
    public enum WindaState
    {
        Up, 

        Down, 

        None
    }

    public GameObject winda;

    public BudowaScene main;

    private AnimationState windaUp;

    private AnimationState windaDown;

    public SoundPlayer _audio;

    private int layerMask;

    /// <summary>
    /// None means not yet placed; OnEnter places the car at the start of the up clip only in that
    /// case.
    /// </summary>
    private BudowaWinda.WindaState windaState = BudowaWinda.WindaState.None;

    public AdventureNPC violettNPC;

    private bool canMove = true;

    /// <summary>
    /// Violett's offset from the car at the moment she is attached; Update keeps this offset every
    /// frame so she rides along.
    /// </summary>
    private Vector3 deltaPosition;

    private bool violettAttached;

    private bool violettOnElevator;

    private bool takingBeczka;

    protected override void Awake()
    {
        base.Awake();
        this.windaUp = this.winda.animation["windaUp"];
        this.windaDown = this.winda.animation["windaDown"];
        this.winda.GetComponent<OnAnimationEvent>().onAnimationEvent += this.WindaReachedDestination;
        // The mask holds the single bit of NavMesh layer "Layer10"; CanMove tests Violett's layer
        // variable against it.
        this.layerMask = 1 << NavMesh.GetNavMeshLayerFromName("Layer10");
    }

    public override int OnEnter(bool play)
    {
        this._audio.SetPlayerParams();
        if (this.windaState == BudowaWinda.WindaState.None)
        {
            this.windaState = BudowaWinda.WindaState.Up;
            this.SamplePosition(0f);
        }
        if (this.main.IsWindaOn)
        {
            AdventureManager.Instance.SetVariable(30347, 1);
            this.windaUp.speed = 1f;
            this.windaDown.speed = 1f;
        }
        else
        {
            AdventureManager.Instance.SetVariable(30347, 0);
            this.windaUp.speed = 0f;
            this.windaDown.speed = 0f;
        }
        return -1;
    }

    public override void Update()
    {
        base.Update();
        if (this.violettAttached)
        {
            // An attached Violett is moved by position each frame, because her controller is
            // disabled while she rides.
            this.violettNPC.transform.position = this.winda.transform.position + this.deltaPosition;
        }
        else if (this.violettNPC.NPCController.state != NPCController.State.Idle)
        {
            // If she walks off before being attached, she no longer counts as on the elevator.
            this.violettOnElevator = false;
        }
        if (this.main.IsWindaOn)
        {
            // Eases toward full or zero speed. At 60 fps, t is about 0.083 per frame, so the speed
            // changes gradually over several frames. Both clips share the value.
            this.windaUp.speed = Mathf.SmoothStep(this.windaUp.speed, 1f, Time.deltaTime * 5f);
            this.windaDown.speed = this.windaUp.speed;
        }
        else
        {
            this.windaUp.speed = Mathf.SmoothStep(this.windaUp.speed, 0f, Time.deltaTime * 5f);
            this.windaDown.speed = this.windaUp.speed;
        }
        if (this._audio.IsPlaying)
        {
            // The motor sound's pitch follows the clip speed, so it winds down with the car.
            this._audio.audioSource.pitch = this.windaDown.speed;
        }
    }

    /// <summary>
    /// Replays the clip for the current state at the given time and samples it at once. Any state
    /// other than Up uses the down clip.
    /// </summary>
    private void SamplePosition(float time)
    {
        if (this.windaState == BudowaWinda.WindaState.Up)
        {
            this.winda.animation.Play(this.windaUp.name);
            this.windaUp.time = time;
        }
        else
        {
            this.winda.animation.Play(this.windaDown.name);
            this.windaDown.time = time;
        }
        if (this.main.IsWindaOn)
        {
            this.windaUp.speed = 1f;
            this.windaDown.speed = 1f;
        }
        else
        {
            this.windaUp.speed = 0f;
            this.windaDown.speed = 0f;
        }
        this.winda.animation.Sample();
    }

    private IEnumerator WindaMove(string animName)
    {
        // The car rests 2.5 s at each end. After that it rechecks every 0.5 s until the path is
        // clear.
        yield return new WaitForSeconds(2.5f);
        do
        {
            yield return new WaitForSeconds(0.5f);
        }
        while (!this.CanMove());
        this._audio.Play();
        // If Violett stepped on during the wait, she is attached just before the car starts
        // moving.
        if (this.violettOnElevator && !this.violettAttached)
        {
            this.ViolettElevatorAttach(string.Empty, 0);
        }
        AdventureManager.Instance.SetVariable(30347, 1);
        this.winda.animation.Play(animName);
        yield break;
    }

    private void WindaReachedDestination(int state)
    {
        // Event 0 comes from the end of the up clip, so the car next plays windaDown. Any other
        // value comes from the down clip, which detaches Violett and leads to windaUp.
        if (state == 0)
        {
            AdventureManager.Instance.SetVariable(30347, 2);
            this.windaState = BudowaWinda.WindaState.Down;
            base.StartCoroutine("WindaMove", this.windaDown.name);
            this._audio.Stop(true);
        }
        else
        {
            if (this.violettAttached)
            {
                this.ViolettElevatorDetach();
            }
            AdventureManager.Instance.SetVariable(30347, 0);
            this.windaState = BudowaWinda.WindaState.Up;
            base.StartCoroutine("WindaMove", this.windaUp.name);
            this._audio.Stop(true);
        }
    }

    private bool CanMove()
    {
        // The car may move when Violett is off the "Layer10" navmesh area. It may also move when
        // she stands on the car, is not taking the barrel, and has not been blocked by
        // BlockElevator.
        return (this.violettNPC.LayerVariableValue & this.layerMask) == 0 || (this.violettOnElevator && !this.takingBeczka && this.canMove);
    }

    public void BlockElevator(string s, int p)
    {
        this.canMove = false;
    }

    /// <summary>
    /// Nothing happens while the power is off. Attaching turns off saving and resets any earlier
    /// BlockElevator.
    /// </summary>
    public void ViolettElevatorAttach(string s, int p)
    {
        if (this.main.IsWindaOn)
        {
            this.violettNPC.NPCController.DisableController();
            this.deltaPosition = this.violettNPC.transform.position - this.winda.transform.position;
            AdventureManager.Instance.SetVariable(30348, 16);
            this.violettOnElevator = true;
            this.violettAttached = true;
            this.canMove = true;
            AdventureScene.Instance.AllowSaveGame = false;
        }
    }

    private void ViolettElevatorDetach()
    {
        AdventureManager.Instance.SetVariable(30348, 17);
        this.violettNPC.NPCController.EnableController();
        this.violettAttached = false;
    }

    /// <summary>
    /// p 0 hands control back to Violett while she takes the barrel, and sets the flag that stops
    /// CanMove's on-elevator branch. Any other p takes control away again and clears the flag.
    /// </summary>
    public void ViolettBeczkaTake(string s, int p)
    {
        if (p == 0)
        {
            this.violettNPC.NPCController.EnableController();
            this.takingBeczka = true;
        }
        else
        {
            this.violettNPC.NPCController.DisableController();
            this.takingBeczka = false;
        }
    }

    /// <summary>
    /// The layout must match Read: first the base data, then the state as an int, then one float
    /// time for the clip that state plays.
    /// </summary>
    public override void Write(GameBinaryWriter writer)
    {
        base.Write(writer);
        writer.Write((int)this.windaState);
        if (this.windaState == BudowaWinda.WindaState.Up)
        {
            writer.Write(this.windaUp.time);
        }
        else
        {
            writer.Write(this.windaDown.time);
        }
    }

    /// <summary>
    /// SamplePosition applies the clip's speed from the current IsWindaOn, so a loaded car stays
    /// still if the power is off.
    /// </summary>
    public override void Read(GameBinaryReader reader)
    {
        base.Read(reader);
        this.windaState = (BudowaWinda.WindaState)reader.ReadInt32();
        float time = reader.ReadSingle();
        this.SamplePosition(time);
    }
}
