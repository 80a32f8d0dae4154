/*
 * Runs the camera and input side of a minigame in which TermityZawor turns change the routing and
 * TermitySpluwaczka outlets react through ValveChanged. inGameMode comes from variable 3014 on
 * entry or from InGameMode, and it enables a scene collider whose tap ends the game. Taps on
 * ruryCollider either play gating cutscenes or, in game mode, point the camera at the tap through
 * followTarget[6]. zoomIn marks a running look, so the next tap cancels it instead.
 */
using UnityEngine;
using System.Collections;

public class TermityMinigraZawory : AdventureItem
{

    public bool IsPlaying { get { return inGameMode; } }
    public TermityZawor[] valve;
    public TermitySpluwaczka[] psikawka;
    public BroadcastCollider ruryCollider;
    public BroadcastCollider sceneCollider;
    /// <summary>
    /// followTarget[5] is the default view that every look returns to. followTarget[6] is moved to
    /// each tap point in RuryInput.
    /// </summary>
    public Transform[] followTarget;
    public AdventureCamera advCamera;
    public GameObject violett;
    public NPCController controller;

    private bool inGameMode;
    public NPCHeadController violettLookAt;

    private bool zoomIn;
    public float lookSpeed = 0.6f;


    public override int OnBeforeEnter(bool play)
    {

        if (AdventureManager.Instance.GetVariable(3014) == 1)
        {
            inGameMode = true;
            advCamera.SetFollowTarget(followTarget[5], true);
            sceneCollider.collider.enabled = true;
        }
        return -1;
    }

    public override void OnInitialize()
    {
        base.OnInitialize();
        ruryCollider.Input += RuryInput;
        sceneCollider.Input += SceneInput;
        ruryCollider.collider.enabled = true;
        sceneCollider.collider.enabled = false;
    }

    public void ValveChanged()
    {
        for (int i = 0; i < psikawka.Length; i++)
        {
            psikawka[i].Refresh();
        }
    }

    public void LookAtWater(int id)
    {
        // Started by name, so StopCoroutine("LookAt") elsewhere can cancel it.
        StartCoroutine("LookAt", id);
    }

    public void LookAtSzuflada(string s, int p)
    {
        if (p == 0)
        {
            // p 0 only stops LookAt. p 1 waits three seconds, then clears the head target and
            // returns the camera to followTarget[5].
            StopCoroutine("LookAt");
        }
        if (p == 1)
        {
            StartCoroutine("Look_Szuflada");
        }
    }

    IEnumerator Look_Szuflada()
    {
        zoomIn = true;
        yield return new WaitForSeconds(3.0f);
        violettLookAt.SetTarget(null, false);
        advCamera.LookAt(followTarget[5], 0.0f, lookSpeed, false);
        zoomIn = false;
    }

    /// <summary>
    /// Holds camera and head on followTarget[id] for five seconds, then returns both to the
    /// default. zoomIn stays true meanwhile, so a tap in RuryInput cancels the look rather than
    /// starting another.
    /// </summary>
    IEnumerator LookAt(int id)
    {
        zoomIn = true;
        advCamera.LookAt(followTarget[id], 0.0f, lookSpeed, false);
        violettLookAt.SetTarget(followTarget[id], false);
        yield return new WaitForSeconds(5.0f);
        violettLookAt.SetTarget(null, false);
        advCamera.LookAt(followTarget[5], 0.0f, lookSpeed, false);
        zoomIn = false;
    }

    public void PlayWaterCut(int id)
    {
        // Cutscene ids are offset by 77, so myId 2 plays cutscene 79.
        CutsceneManager.Instance.PlayCutscene(77 + id);
    }

    void RuryInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        // The checks run in order: variable 30025 must hold one of two item types, then variable
        // 3017 must be 13. Each failed check plays its own cutscene and returns.
        if (inputPhase == InputPhase.Began && AdventureScene.Instance.CanPlayCutscene)
        {
            if (AdventureManager.Instance.GetVariable(30025) != (int)ItemType.ITEM_KOLO_ZEBATE && AdventureManager.Instance.GetVariable(30025) != (int)ItemType.ITEM_TRYBIK)
            {
                CutsceneManager.Instance.PlayCutscene(1);
                return;
            }
            if (AdventureManager.Instance.GetVariable(3017) != 13)
            {
                CutsceneManager.Instance.PlayCutscene(29);
                return;
            }
            if (!inGameMode)
            {
                CutsceneManager.Instance.PlayCutscene(20);
            }
            else
            {
                if (!zoomIn && AdventureScene.Instance.CanPlayCutscene)
                {
                    Vector3 p = TraceCollider.Instance.Hit.point;
                    // The tap point gets a fixed depth, and on narrower aspects it is pushed
                    // further from followTarget[5] horizontally. At 4:3 a point 1 unit right of
                    // the target ends 1.3 units right, and at 3:2 it ends 1.05.
                    p.z = -3.6f;
                    if (advCamera.perspAspect == CameraAspect.ASPECT_4_3)
                    {
                        p.x += (p.x - followTarget[5].position.x) * 0.3f;
                    }
                    if (advCamera.perspAspect == CameraAspect.ASPECT_3_2)
                    {
                        p.x += (p.x - followTarget[5].position.x) * 0.05f;
                    }
                    followTarget[6].position = p;
                    StartCoroutine("LookAt", 6);
                }
                else if (zoomIn)
                {
                    StopZoom();
                }

            }
        }
    }

    void StopZoom()
    {
        zoomIn = false;
        StopCoroutine("LookAt");
        advCamera.LookAt(followTarget[5], 0.0f, lookSpeed, false);
        violettLookAt.SetTarget(null, false);
    }

    public void LookAtViolett()
    {
        zoomIn = false;
        StopCoroutine("LookAt");
        advCamera.LookAt(followTarget[5], 0.0f, lookSpeed, false);
    }

    public void StopLookAt(string s, int p)
    {
        zoomIn = false;
        StopCoroutine("LookAt");
        violettLookAt.SetTarget(null, false);
    }

    void SceneInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        if (inputPhase == InputPhase.Began && inGameMode && AdventureScene.Instance.CanPlayCutscene)
        {
            EndMinigame();
        }
    }

    /// <summary>
    /// Resets the view first so no look coroutine moves the camera during cutscene 31.
    /// </summary>
    public void EndMinigame()
    {
        StopZoom();
        CutsceneManager.Instance.PlayCutsceneChecked(31, true);

    }

    /// <summary>
    /// state 1 enters game mode and centres on followTarget[5]. state 0 leaves it and points at
    /// violett. Other values change nothing.
    /// </summary>
    public void InGameMode(string s, int state)
    {
        if (state == 1)
        {
            inGameMode = true;
            advCamera.LookAt(followTarget[5], 0.0f, lookSpeed, false);
            sceneCollider.collider.enabled = true;
        }
        if (state == 0)
        {
            sceneCollider.collider.enabled = false;
            inGameMode = false;
            advCamera.LookAt(violett.transform, 0.0f, lookSpeed, false);
        }

    }

}
