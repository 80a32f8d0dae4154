/*
 * Adventure item for one book. On enter it passes the item's PageId variable to KsiegaData. A
 * successful swipe on one of its two colliders requests a flip by playing cutscene 20 + 2 ×
 * ksiegaId or 21 + 2 × ksiegaId. When CanFlip refuses, the request is kept in queueFlip, mirrored
 * to main.QueueFlip, and replayed by FlipFinished. OnFlip receives the direction, advances the
 * first book's falling-page state or the second book's candy drop, and then calls FlipPage.
 */
using UnityEngine;

public class KsiegaItem : AdventureItem {
    public KsiegaData ksiega;
    public BibliotekaKsiegi main;
    public int ksiegaId;

    /// <summary>
    /// -1 means no queued flip; 0 or 1 is the direction waiting for the current flip to end.
    /// </summary>
    public int queueFlip = -1;

    public override int OnBeforeEnter(bool play)
    {
        ksiega.Initialize(AdventureManager.Instance.GetItemData(this.ItemId)["PageId"].id, this);
        return -1;
    }

    #region Events
    public override void OnTouchDown(BroadcastCollider broadcastCollider)
    {

    }

    public override void OnTouchUp(BroadcastCollider broadcastCollider)
    {

    }

    public override void OnSwipeFail(string failVariable, BroadcastCollider broadcastCollider)
    {
        if (AdventureScene.Instance.CanPlayCutscene)
        {
            AdventureScene.Instance.gameUI.hintManager.SetInputHint(GuiHintManager.SWIPE);
            CutsceneManager.Instance.PlayCutscene(0);
        }
    }

    /// <summary>
    /// The hero is stopped and any cutscene cut short before the swipe is judged. For ksiegaId 1,
    /// Colliders[0] with the variable at 1 plays cutscene 22 (direction 1), and Colliders[1] with
    /// it at 0 plays cutscene 23 (direction 0).
    /// </summary>
    public override void OnSwipeSuccess(string variable, BroadcastCollider broadcastCollider)
    {
        if (AdventureScene.Instance.CanPlayCutscene)
        {
            if (AdventureScene.Instance.CurrentHero != null)
            {
                AdventureScene.Instance.CurrentHero.NPCController.Stop(false);
            }
            CutsceneManager.Instance.StopCutscene();
            if (broadcastCollider.Equals(Colliders[0]) && AdventureManager.Instance.GetVariable(variable) == 1 && AdventureScene.Instance.CanPlayCutscene)
            {
                if (ksiega.CanFlip(1))
                {
                    queueFlip = -1;
                    main.QueueFlip = queueFlip;
                    CutsceneManager.Instance.PlayCutscene(20 + ksiegaId * 2);
                }else
                {
                    queueFlip = 1;
                    main.QueueFlip = queueFlip;
                }
            }
            if (broadcastCollider.Equals(Colliders[1]) && AdventureManager.Instance.GetVariable(variable) == 0 && AdventureScene.Instance.CanPlayCutscene)
            {
                if (ksiega.CanFlip(0))
                {
                    queueFlip = -1;
                    main.QueueFlip = queueFlip;
                    CutsceneManager.Instance.PlayCutscene(21 + ksiegaId * 2);
                }
                else
                {
                    queueFlip = 0;
                    main.QueueFlip = queueFlip;
                }
            }
        }
    }

    #endregion
    /// <summary>
    /// dir 1 moves main.ksiegaState from 1 to 2. On book 0, dir 0 moves it from 0 to 1, but only
    /// while on page 0, and from 1 to 2. Each step calls KartkaSpada with the new value.
    /// </summary>
    public void OnFlip(string s, int dir)
    {
        if (dir == 1)
        {
            if (main.ksiegaState == 1)
            {
                main.ksiegaState = 2;
                main.KartkaSpada((int)main.ksiegaState);
            }
        }
        else
        {
            if (ksiegaId == 0)
            {
                if (main.ksiegaState == 0 && ksiega.Curr_Index == 0)
                {
                    main.ksiegaState = 1;
                    main.KartkaSpada((int)main.ksiegaState);
                }
                else if (main.ksiegaState == 1)
                {
                    main.ksiegaState = 2;
                    main.KartkaSpada((int)main.ksiegaState);
                }
            }
            // On book 1, every backward-direction flip calls CukierekSpada while variable 1231 is
            // 1.
            if (ksiegaId == 1 && AdventureManager.Instance.GetVariable(1231) == 1)
            {
                main.CukierekSpada();
            }
        }
        ksiega.FlipPage(dir);
    }

    /// <summary>
    /// A queued direction is replayed only when a cutscene can play; otherwise queueFlip is cleared
    /// without playing anything.
    /// </summary>
    public void FlipFinished(int pageId)
    {
        if (queueFlip != -1 && AdventureScene.Instance.CanPlayCutscene)
        {
            
            if(queueFlip == 1)
            {
                CutsceneManager.Instance.PlayCutscene(20 + ksiegaId * 2);
            }
            if(queueFlip == 0)
            {
                CutsceneManager.Instance.PlayCutscene(21 + ksiegaId * 2);
            }
            queueFlip = -1;
            main.QueueFlip = queueFlip;
        }else
        {
            queueFlip = -1;
        }
    }
}
