/*
 * Scene controller that routes input to the TermityMinigraZawory minigame while it runs. While
 * zawory.IsPlaying, a surface tap or a click on any item not listed in noItems ends the minigame
 * instead of getting normal handling. WaitForTake hides kartkaBest after the next item pick.
 * WaitForPlace attaches odwaznik to odwaznikBone and lowers drabina2 1.5 seconds later.
 */
using UnityEngine;
using System.Collections.Generic;

public class TermityScene : AdventureScene
{

    public TermityMinigraZawory zawory;
    public List<BaseAdventureItem> noItems;
    public NPCController npcController;
    public GameObject kartkaBest;
    public GameObject odwaznik;
    public Transform odwaznikSocket;
    public Transform odwaznikBone;
    public GameObject drabina2;

    public override void Start()
    {
        base.Start();
        // Subscribed once here, so ItemInput runs on each ItemClicked event.
        ItemClicked += ItemInput;
    }

    public void ItemInput(BaseAdventureItem noItem)
    {
        if (zawory.IsPlaying && !noItems.Contains(noItem))
            zawory.EndMinigame();
    }

    public override void Update()
    {
        // Developer-only keys 1 to 4 play cutscenes 25 to 28, and key 5 sets variable 30380 to 1.
        // All of this runs before the normal update.
        if (AdventureManager.IsDeveloper)
        {
            if (Input.GetKeyDown(KeyCode.Alpha1))
                CutsceneManager.Instance.PlayCutscene(25);
            if (Input.GetKeyDown(KeyCode.Alpha2))
                CutsceneManager.Instance.PlayCutscene(26);
            if (Input.GetKeyDown(KeyCode.Alpha3))
                CutsceneManager.Instance.PlayCutscene(27);
            if (Input.GetKeyDown(KeyCode.Alpha4))
                CutsceneManager.Instance.PlayCutscene(28);
            if (Input.GetKeyDown(KeyCode.Alpha5))
                AdventureManager.Instance.SetVariable(30380,1);    
        }
        base.Update();

    }

    protected override void OnSurfaceInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        if (zawory.IsPlaying)
        {
            if (inputPhase == InputPhase.Began)                
                zawory.EndMinigame();               
        }
        else
        {
            base.OnSurfaceInput(inputPhase, broadcastCollider);
        }
    }
    protected override void OnSurfaceUnderInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        if (zawory.IsPlaying)
        {
            if (inputPhase == InputPhase.Began)
                zawory.EndMinigame();
        }
        else
        {
            base.OnSurfaceUnderInput(inputPhase, broadcastCollider);
        }
    }

    public void WaitForTake(string s, int p)
    {
        npcController.ItemPicked += KartkaPicked;
    }

    void KartkaPicked()
    {
        // Unsubscribes on the first call, so only the next pick hides kartkaBest.
        npcController.ItemPicked -= KartkaPicked;
        kartkaBest.SetActive(false);
    }

    public void WaitForPlace(string s, int p)
    {
        OdwaznikPlaced();
    }

    void OdwaznikPlaced()
    {
        odwaznik.SetActive(true);
        // Poses odwaznik at the start of Idle before it is moved to the socket and parented to the
        // bone.
        odwaznik.SampleAnimation(odwaznik.animation["Idle"].clip, 0.0f);
        odwaznik.transform.position = odwaznikSocket.position;
        odwaznik.transform.parent = odwaznikBone;
        odwaznik.animation.Play("Place");
        Invoke("Drabina2Down", 1.5f);
    }

    void Drabina2Down()
    {
        odwaznik.animation.CrossFade("Idle");
        drabina2.animation.Play("DropDown");
    }

}
