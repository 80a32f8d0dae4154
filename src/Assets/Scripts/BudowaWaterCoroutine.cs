/*
 * Plays the water falling on, or draining from, the three pipe segments of the construction scene,
 * one segment after another. Show and Hide each copy the scene's waterPoz and activeWater into a
 * private snapshot, then run WaterShow or WaterHide. Each segment waits 0.25 s for every position
 * step between segments, then waits for that segment's current clip to end. Before it acts, it
 * checks the live scene values again, so changes made in the meantime are skipped. Once no show or
 * hide is still running, the object destroys itself, so each instance handles one change.
 */
using System;
using System.Collections;
using UnityEngine;

public class BudowaWaterCoroutine : MonoBehaviour
{
    public BudowaScene budowa;

    public GameObject[] waterRynna;

    public GameObject[] water;

    /// <summary>
    /// The pipe position where the change started; the segment at this position waits no time at
    /// all.
    /// </summary>
    private int changePoz;

    private bool isShowing;

    private bool isHiding;

    /// <summary>
    /// Snapshot of the scene's waterPoz and activeWater for the three segments, taken when Show or
    /// Hide is called.
    /// </summary>
    private int[] waterPoz = new int[3];

    private int[] activeWater = new int[3];

    public void Show(int position)
    {
        for (int i = 0; i < this.waterPoz.Length; i++)
        {
            this.waterPoz[i] = this.budowa.waterPoz[i];
            this.activeWater[i] = this.budowa.activeWater[i];
        }
        this.changePoz = position;
        base.StartCoroutine("WaterShow");
    }

    /// <summary>
    /// Both flags are checked, so an instance running both coroutines lives until the slower one
    /// ends.
    /// </summary>
    private void CheckFinish()
    {
        if (!this.isHiding && !this.isShowing)
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }

    private IEnumerator WaterShow()
    {
        this.isShowing = true;
        for (int i = 0; i < 3; i++)
        {
            // A position of -1 means the segment gets no water; it is passed straight to
            // ActivateWater with no delay or animation.
            if (this.waterPoz[i] != -1)
            {
                int length = 2;
                if (i == 0)
                {
                    // Segment 0 delay example: changePoz 3 and waterPoz[0] 7 give length 4, which
                    // is a 1.0 s wait. A change at or past the segment gives 0, which is bumped to
                    // 1 below.
                    if (this.changePoz < this.waterPoz[0])
                    {
                        length = this.waterPoz[0] - this.changePoz;
                    }
                    else
                    {
                        length = 0;
                    }
                }
                if (i == 1)
                {
                    int startPoz = this.waterPoz[0];
                    // Segment 1 delay example: waterPoz[0] 7 and waterPoz[1] 9 give 7 - (12 - 9) =
                    // 4, a 1.0 s wait.
                    int endPoz = 12 - this.waterPoz[1];
                    length = startPoz - endPoz;
                }
                if (i == 2)
                {
                    int startPoz = this.waterPoz[1];
                    // Segment 2 delay example: waterPoz[1] 9 and waterPoz[2] 15 give 9 - (22 - 15)
                    // = 2, a 0.5 s wait.
                    int endPoz = 11 - (this.waterPoz[2] - 11);
                    length = startPoz - endPoz;
                }
                if (length == 0)
                {
                    length = 1;
                }
                // This check runs after the bump to 1, so the segment at the change point still
                // starts immediately.
                if (this.waterPoz[i] == this.changePoz)
                {
                    length = 0;
                }
                yield return new WaitForSeconds(0.25f * (float)length);
                while (this.water[this.waterPoz[i]].animation.isPlaying)
                {
                    yield return null;
                }
                // These checks compare against the live scene values, because the player may have
                // moved a weight during the wait.
                if (this.budowa.waterPoz[i] != this.waterPoz[i])
                {
                    UnityEngine.Debug.Log("WaterPoz sie zmienil w miedzyczasie wiec pomijamy! " + i + " == " + this.waterPoz[i]);
                }
                else if (this.waterPoz[i] == this.budowa.activeWater[i])
                {
                    UnityEngine.Debug.Log("Aktywna wiec pomijamy! " + i + " == " + this.waterPoz[i]);
                }
                else
                {
                    // The scene is told the segment is active before the clip plays, so the
                    // active-water check above skips this segment in any later run.
                    this.budowa.ActivateWater(i, this.waterPoz[i]);
                    this.water[this.waterPoz[i]].SetActive(true);
                    this.water[this.waterPoz[i]].animation.Play("water_fall");
                    this.water[this.waterPoz[i]].animation.Sample();
                    yield return new WaitForSeconds(0.25f);
                    // Position 15 on the last segment feeds the gutter. When saved variable 2816
                    // is 21, gutter 0 runs at triple speed and the scene's SetKolowrotek coroutine
                    // is started; otherwise gutter 1 plays at normal speed.
                    if (i == 2 && this.waterPoz[2] == 15)
                    {
                        if (AdventureManager.Instance.GetVariable(2816) == 21)
                        {
                            this.waterRynna[0].SetActive(true);
                            this.waterRynna[0].animation.Play("water_fall");
                            this.waterRynna[0].animation["water_fall"].speed = 3f;
                            this.waterRynna[0].animation.Sample();
                            this.budowa.StartCoroutine("SetKolowrotek", true);
                        }
                        else
                        {
                            this.waterRynna[1].SetActive(true);
                            this.waterRynna[1].animation.Play("water_fall");
                            this.waterRynna[1].animation["water_fall"].speed = 1f;
                            this.waterRynna[1].animation.Sample();
                        }
                    }
                }
            }
            else
            {
                this.budowa.ActivateWater(i, this.waterPoz[i]);
            }
        }
        this.isShowing = false;
        this.CheckFinish();
        yield break;
    }

    public void Hide(int position)
    {
        for (int i = 0; i < this.waterPoz.Length; i++)
        {
            this.waterPoz[i] = this.budowa.waterPoz[i];
            this.activeWater[i] = this.budowa.activeWater[i];
        }
        this.changePoz = position;
        base.StartCoroutine("WaterHide");
    }

    private IEnumerator WaterHide()
    {
        this.isHiding = true;
        for (int i = 0; i < 3; i++)
        {
            // Only segments whose active water differs from the scene's current position are
            // drained; unchanged segments keep flowing.
            if (this.activeWater[i] != -1 && this.budowa.waterPoz[i] != this.activeWater[i])
            {
                int length = 2;
                if (i == 0)
                {
                    if (this.changePoz < this.activeWater[0])
                    {
                        length = this.activeWater[0] - this.changePoz;
                    }
                    else
                    {
                        // Unlike WaterShow, a change at or past segment 0 waits activeWater[0]
                        // steps. For example, activeWater[0] 5 gives a 1.25 s wait.
                        length = this.activeWater[0];
                    }
                }
                if (i == 1)
                {
                    int startPoz = this.activeWater[0];
                    int endPoz = 12 - this.activeWater[1];
                    length = startPoz - endPoz;
                }
                if (i == 2)
                {
                    int startPoz = this.activeWater[1];
                    int endPoz = 11 - (this.activeWater[2] - 11);
                    length = startPoz - endPoz;
                }
                if (length == 0)
                {
                    length = 1;
                }
                if (this.changePoz == this.activeWater[i])
                {
                    length = 0;
                }
                yield return new WaitForSeconds(0.25f * (float)length);
                while (this.water[this.activeWater[i]].animation.isPlaying)
                {
                    yield return null;
                }
                // If the flow came back to this same position during the wait, the whole hide
                // stops here and no later segment is drained.
                if (this.activeWater[i] == this.budowa.waterPoz[i])
                {
                    this.isHiding = false;
                    this.CheckFinish();
                    base.StopCoroutine("WaterHide");
                    yield break;
                }
                this.water[this.activeWater[i]].animation.Play("water_hide");
                this.water[this.activeWater[i]].animation.Sample();
                // The gutter drains 0.2 s after the pipe, with the same variable 2816 choice and
                // speeds as in WaterShow; SetKolowrotek is started with false.
                if (i == 2 && this.activeWater[2] == 15)
                {
                    yield return new WaitForSeconds(0.2f);
                    if (AdventureManager.Instance.GetVariable(2816) == 21)
                    {
                        this.waterRynna[0].animation.Play("water_hide");
                        this.waterRynna[0].animation["water_hide"].speed = 3f;
                        this.waterRynna[0].animation.Sample();
                        this.budowa.StartCoroutine("SetKolowrotek", false);
                    }
                    else
                    {
                        this.waterRynna[1].animation.Play("water_hide");
                        this.waterRynna[1].animation["water_hide"].speed = 1f;
                        this.waterRynna[1].animation.Sample();
                    }
                }
            }
        }
        this.isHiding = false;
        this.CheckFinish();
        yield break;
    }
}
