/*
 * Restores and updates the odwaznik objects hung on the ten kran objects of a BudowaScene. Init
 * reads saved variables 2811+i (the kran socket of each odwaznik) and 2818+j (each kran's state),
 * snaps every kran to the end pose of "up" or "down", and parents each placed odwaznik to its kran
 * socket. Odwaznik_Start shows an odwaznik beside violettHead and, one second later, puts it on a
 * path. OdwaznikOnPlace then attaches it, lowers the kran, saves both variables and asks the scene
 * to recompute water flow. An animation event hands the odwaznik from "down" over to "idle".
 */
using System.Collections;
using UnityEngine;

public class BudowaUchwyty : AdventureItem
{
    public BudowaScene scene;

    public GameObject[] odwaznik;

    public GameObject[] kran;

    public Transform[] kranSocket;

    public int[] ruryId;

    public BudowaOdwaznik[] odwaznikScr;

    public Transform violettHead;

    /// <summary>
    /// Holds the kran socket index of each odwaznik; the saved values 99 and 66 make Init hide that
    /// odwaznik instead of placing it.
    /// </summary>
    public int[] odwaznikState = new int[3];

    /// <summary>
    /// Holds 7 for a lowered kran and 8 after take-off; InitKran treats any value other than 7 as
    /// up.
    /// </summary>
    public int[] kranState = new int[10];

    public void Init()
    {
        this.odwaznik[0].GetComponent<OnAnimationEvent>().onAnimationEvent += BudowaUchwyty_onAnimationEvent;
        for (int i = 0; i < this.odwaznikState.Length; i++)
        {
            // Reads variables 2811 to 2813, one per entry of odwaznikState.
            this.odwaznikState[i] = AdventureManager.Instance.GetVariable(2811 + i);
            if (this.odwaznikState[i] == 99 || this.odwaznikState[i] == 66)
            {
                this.odwaznik[i].SetActive(false);
            }
            else
            {
                this.InitOdwaznik(i, this.odwaznikState[i]);
            }
        }
        // Reads variables 2818 to 2827, so kran, kranSocket and kranState each need at least ten
        // entries.
        for (int j = 0; j < 10; j++)
        {
            this.kranState[j] = AdventureManager.Instance.GetVariable(2818 + j);
            this.InitKran(j, this.kranState[j]);
        }
    }

    private void InitKran(int id, int state)
    {
        if (state == 7)
        {
            // Sampling at the clip's length puts the kran in the final frame of "down" without
            // playing the animation.
            this.kran[id].SampleAnimation(this.kran[id].animation["down"].clip, this.kran[id].animation["down"].length);
        }
        else
        {
            this.kran[id].SampleAnimation(this.kran[id].animation["up"].clip, this.kran[id].animation["up"].length);
        }
    }

    private void InitOdwaznik(int id, int socketId)
    {
        // Parenting to the kran makes the odwaznik follow that kran's animation; socketId must be
        // a valid kran index.
        this.odwaznik[id].transform.parent = this.kran[socketId].transform;
        this.odwaznik[id].transform.position = this.kranSocket[socketId].transform.position;
        this.odwaznik[id].transform.rotation = this.kranSocket[socketId].transform.rotation;
        this.odwaznik[id].animation.Play("idle");
    }

    public void OdwaznikOnPlace(int id, int socketId, int idRury)
    {
        this.odwaznik[id].transform.parent = this.kran[socketId].transform;
        this.odwaznik[id].transform.position = this.kranSocket[socketId].transform.position;
        this.odwaznik[id].SetActive(true);
        this.odwaznikState[id] = socketId;
        this.kranState[socketId] = 7;
        this.kran[socketId].animation.Play("down");
        if (!this.scene.CanViolettDragg)
        {
            CutsceneManager.Instance.StopCutscene(14);
        }
        else
        {
            CutsceneManager.Instance.QueueCutscene(15);
        }
        SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "14/zawiesz odwaznik");
        AdventureManager.Instance.SetVariable(2811 + id, socketId);
        AdventureManager.Instance.SetVariable(2818 + socketId, 7);
        // Waits the length of kran[0]'s "down" clip before the odwaznik plays its own "down", so
        // every kran is taken to share that timing.
        base.StartCoroutine("OpenKran", id);
        // Flow is recomputed after kranState and the saved variables are updated, so it sees the
        // lowered kran.
        this.scene.CalculateWaterFlow(string.Empty, idRury);
    }

    public void OdwaznikTakeOff(int id, int socketId, int idRury)
    {
        // Only the kran is raised and saved as 8; odwaznikState and variable 2811+id keep their
        // values.
        this.kranState[socketId] = 8;
        this.kran[socketId].animation.Play("up");
        AdventureManager.Instance.SetVariable(2818 + socketId, 8);
        this.scene.CalculateWaterFlow(string.Empty, idRury);
    }

    private IEnumerator OpenKran(int id)
    {
        yield return new WaitForSeconds(this.kran[0].animation["down"].length);
        this.odwaznik[id].animation.Play("down");
    }

    public bool IsMoving
    {
        get
        {
            for (int i = 0; i < 3; i++)
            {
                if (this.odwaznikScr[i].IsMoving)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public void Odwaznik_0_OnPlace(string s, int socketId)
    {
        this.Odwaznik_Start(0, socketId);
    }

    public void Odwaznik_1_OnPlace(string s, int socketId)
    {
        this.Odwaznik_Start(1, socketId);
    }

    private void Odwaznik_Start(int id, int socketId)
    {
        this.odwaznik[id].SetActive(true);
        this.odwaznikScr[id].renderQeue.ChangeRenderQueue(600);
        Vector3 position = this.violettHead.position;
        position.x += 0.65f;
        position.y = position.y;
        // With the head at (2, 1, 0) and the socket at z 5, the odwaznik appears at (2.65, 1, 5).
        position.z = this.kranSocket[socketId].position.z;
        this.odwaznik[id].transform.position = position;
        this.odwaznik[id].transform.rotation = this.odwaznikScr[id].defaultPos.rotation;
        this.odwaznik[id].animation.Play("show");
        // Sample applies the first frame of "show" at once, so the previous pose is not drawn for
        // a frame.
        this.odwaznik[id].animation.Sample();
        this.odwaznikState[id] = socketId;
        // The method name is built from id, so only ids 0 and 1 have a matching target.
        base.Invoke("Odwaznik_OnPath_" + id.ToString(), 1f);
    }

    private void Odwaznik_OnPath_0()
    {
        this.odwaznik[0].GetComponent<BudowaOdwaznik>().SetOnPath(true);
    }

    private void Odwaznik_OnPath_1()
    {
        this.odwaznik[1].GetComponent<BudowaOdwaznik>().SetOnPath(true);
    }

    private void PlayIdle(int id)
    {
        // With "down" at time 1.2 and length 1.0, "idle" starts at 0.2, carrying the overrun over
        // into the new clip.
        float time = this.odwaznik[id].animation["down"].time - this.odwaznik[id].animation["down"].length;
        this.odwaznik[id].animation.Play("idle");
        this.odwaznik[id].animation["idle"].time = time;
    }

    private void BudowaUchwyty_onAnimationEvent(int number)
    {
        this.PlayIdle(0);
    }

    private void BudowaUchwyty_onAnimationEvent2(int number)
    {
        this.PlayIdle(1);
    }

    private void BudowaUchwyty_onAnimationEvent3(int number)
    {
        this.PlayIdle(2);
    }
}
