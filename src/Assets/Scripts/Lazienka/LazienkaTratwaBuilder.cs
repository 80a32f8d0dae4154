/*
 * Runs a minigame in which matches from the scene's list are pulled one at a time into a row of
 * slot transforms. Pulling starts a decaying-force coroutine that calls PullOnLand every frame.
 * PullOnLand picks a match, parents it to the first slot and moves it toward that slot's local
 * origin. A match within safeDist is queued in safeElement and its slot is consumed, and Update
 * then finishes snapping queued matches one by one. When the last slot is filled, the raft
 * collider is enabled and two scene characters leave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LazienkaTratwaBuilder : AdventureItem
{
    public Transform violett;
    public Transform placement;

    public LazienkaScene scena;
    public ButtonBase button;
    
    public List<Transform> slots;
    public AdventureNPC npc;
    public GameObject tratwa;

    private Vector2 firstTouch;
    private Vector2 lastTouch;

    public float minRange = 0.5f;

    public GameObject zapalka;

    public float safeDist = 0.5f;
    /// <summary>
    /// Matches that are already close enough to their slot, finished in order by Update; only the
    /// head of the list moves each frame.
    /// </summary>
    List<Transform> safeElement;

    /// <summary>
    /// Starting distance, taken on the first MoveTo after Pulling and shared by the pulled match
    /// and the match settling in Update.
    /// </summary>
    float dist;

    bool first = false;
    public float multiply = 1.0f;

    public override void OnInitialize()
    {
        base.OnInitialize();
        button.OnClick += new OnButtonClick(Click);

        safeElement = new List<Transform>();
    }

    /// <summary>
    /// Both steps scale by power/dist, so a pull covers ground in proportion to how far the match
    /// started. Example: power 3, dist 0.6, multiply 1 and deltaTime 0.02 give a 0.005-unit move
    /// and a 5-degree turn.
    /// </summary>
    void MoveTo(Transform z, float power)
    {
        if (first)
        {
            dist = Vector3.Distance(z.transform.localPosition, Vector3.zero);
            first = false;
        }

        z.transform.localRotation = Quaternion.RotateTowards(
            z.transform.localRotation,
            Quaternion.identity,
            Time.deltaTime * 50 * (power / dist) * multiply
        );

        z.transform.localPosition = Vector3.MoveTowards(
            z.transform.localPosition,
            Vector3.zero,
            Time.deltaTime * 0.05f * (power / dist) * multiply
        );
    }

    public void Click(InputPhase inputPhase, ButtonBase button)
    {
        if (inputPhase == InputPhase.InputBegin)
        {
            // A match counts as available if the scene still lists one or one is already held.
            // With no match or no free slot, the refusal cutscene plays instead; otherwise the
            // hero's distance to placement picks cutscene 15 or 16.
            if (((scena.zapalki.Count > 0) || (zapalka != null)) && slots.Count > 0)
            {
                if (!CutsceneManager.Instance.IsPlaying)
                {
                    if (Vector3.Distance(violett.position, placement.position) < minRange)
                    {
                        CutsceneManager.Instance.PlayCutsceneChecked(15, true);
                    }
                    else
                    {
                        CutsceneManager.Instance.PlayCutsceneChecked(16, true);
                    }
                }
            }
            else
            {
                AdventureScene.Instance.PlayViolettNoNoCutscene();
            }
            button.OnFocusOff();
        }
        if (inputPhase == InputPhase.InputEnded)
            button.OnFocusOff();

    }

    public void Pulling(string s, int i)
    {
        // Makes the next MoveTo measure dist again from the match's current position.
        first = true;
        StartCoroutine("AddMoveForce");
    }

    public void PullOnLand(float power)
    {
        if (((scena.zapalki.Count > 0) || (zapalka != null)) && slots.Count > 0)
        {
            // With nothing held, this call only selects the first listed match and stops the pull,
            // so the match starts moving on the next Pulling.
            if (zapalka == null)
            {
                StopCoroutine("AddMoveForce");
                zapalka = scena.zapalki[0];
                zapalka.transform.parent = slots[0];
            }
            else
            {
                MoveTo(zapalka.transform, power);
            }

            // Landing needs both closeness and a parent equal to the current first slot. Landing
            // removes the match from the list, consumes that slot and turns off its collider.
            if (Vector3.Distance(zapalka.transform.localPosition, Vector3.zero) < safeDist
                && zapalka.transform.parent == slots[0])
            {
                safeElement.Add(zapalka.transform);
                scena.zapalki.Remove(zapalka);
                slots.RemoveAt(0);
                zapalka.collider.enabled = false;

                zapalka = null;
            }
            else if (scena.zapalki.Count > 0)
            {
                // A held match that is no longer in the scene list is dropped with its collider
                // off, and the next listed match takes the slot.
                if (!scena.zapalki.Contains(zapalka))
                {
                    StopCoroutine("AddMoveForce");

                    zapalka.collider.enabled = false;
                    zapalka = scena.zapalki[0];
                    zapalka.transform.parent = slots[0];
                }
            }
            else
            {
                zapalka = null;
            }
        }
    }

    public override void Update()
    {
        base.Update();

        if (safeElement.Count > 0)
        {
            // Snaps the match once it is within 0.01 units instead of waiting for MoveTowards to
            // reach zero, then counts the placed match in State.
            if (Vector3.Distance(safeElement[0].localPosition, Vector3.zero) < 0.01f)
            {
                safeElement[0].localPosition = Vector3.zero;
                safeElement[0].localRotation = Quaternion.identity;

                safeElement.RemoveAt(0);
                State.value++;

                // Runs when the last slot has been consumed.
                if (slots.Count == 0)
                {
                    tratwa.collider.enabled = true;
                    scena.mysz.MoveFromScene(string.Empty, 0);
                    scena.kot.MoveFromScene(string.Empty, 0);
                }
            }
            else
                MoveTo(safeElement[0].transform, 1f);
        }
    }

    IEnumerator AddMoveForce()
    {
        float power = 3.0f;

        while (power > 0.1f)
        {
            // Lerp by deltaTime cuts power by about that fraction each frame, roughly 3·e^-t, so
            // the loop ends near t = 3.4 s.
            power = Mathf.Lerp(power, 0, Time.deltaTime);

            PullOnLand(power);

            yield return 0;
        }
        yield return 0;
    }

    public void RemoveSlot(string s, int i)
    {
        // Drops i slots from the front; zero or a negative i removes none.
        for (; i > 0; i-- )
        {
            slots.RemoveAt(0);
        }
    }

}
