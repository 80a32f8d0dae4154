/*
 * Library scene controller. On enter it initializes the symbol puzzle, the book minigame and the
 * mole manager. Every touch-down on a surface and every item click first goes through ZoomOut.
 * ZoomOut plays cutscene 50 when variable 30228 is 1. Touches on the two ladder colliders are
 * turned into cutscenes chosen by variable 30212 before falling back to base handling.
 */
using UnityEngine;

public class BibliotekaScene : AdventureScene
{
    public BibliotekaSymbole minigraSymbole;
    public BibliotekaKsiegi minigraKsiegi;
    public MoleManager moleManager;
    public BroadcastCollider ladderUp;
    public BroadcastCollider ladderDown;

    public override void Start()
    {
        base.Start();
        // Item clicks get the same ZoomOut check as surface touches.
        ItemClicked += new ItemClikedEventHandler(ItemInput);
    }

    /// <summary>
    /// The three minigame parts are reset on every entry, so each rebuilds its state from the saved
    /// variables.
    /// </summary>
    public override int OnBeforeEnter(bool play)
    {
        minigraSymbole.Initialize();
        minigraKsiegi.Initialize();
        moleManager.Initialize();
        return -1;
    }

    public override void Update() 
    {
        base.Update();	
	}

    /// <summary>
    /// p 0 toggles the symbol stored by the last click. p 1 replays a click that arrived while
    /// cutscenes could not play. Any other value does nothing.
    /// </summary>
    public void OnSymbolAnimationFinished(string s, int p)
    {
        if(p == 0)
        {
            minigraSymbole.OnClick();
        }
        if(p == 1)
        {
            minigraSymbole.CheckQuery();
        }
    }

    public void ItemInput(BaseAdventureItem item)
    {
        ZoomOut();
    }

    /// <summary>
    /// Only touch-down is handled; other phases are ignored.
    /// </summary>
    protected override void OnSurfaceInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        if(inputPhase == InputPhase.OnTouchDown)
        {
            ZoomOut();
            // ladderUp is always checked, while ladderDown is checked only when a cutscene can
            // play. Worked cases: variable 30212 at 9 on ladderDown skips the first block and
            // plays cutscene 97; at 2 on ladderDown it falls through to base handling.
            if (broadcastCollider == ladderUp || (broadcastCollider == ladderDown && CanPlayCutscene))
            {
                int lampion = AdventureManager.Instance.GetVariable(30212);
                if(lampion == 2 || lampion == 9)
                {
                    if (broadcastCollider == ladderUp)
                    {
                        CutsceneManager.Instance.PlayCutsceneChecked(98, true);
                        return;
                    }
                }
                if(lampion == 3 && broadcastCollider == ladderDown)
                {
                    CutsceneManager.Instance.PlayCutsceneChecked(98, true);
                    return;
                }
                if (lampion == 9 && broadcastCollider == ladderDown)
                {
                    CutsceneManager.Instance.PlayCutsceneChecked(97, true);
                    return;
                }
                base.OnSurfaceUnderInput(inputPhase, broadcastCollider);
            }
            else
            {
                base.OnSurfaceInput(inputPhase, broadcastCollider);
            }
        }
    }

    /// <summary>
    /// Same ladder rules as OnSurfaceInput, applied to surface-under input.
    /// </summary>
    protected override void OnSurfaceUnderInput(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        if(inputPhase == InputPhase.OnTouchDown)
        {
            ZoomOut();
            if (broadcastCollider == ladderUp || (broadcastCollider == ladderDown && CanPlayCutscene))
            {
                int lampion = AdventureManager.Instance.GetVariable(30212);
                if(lampion == 2 || lampion == 9)
                {
                    if (broadcastCollider == ladderUp)
                    {
                        CutsceneManager.Instance.PlayCutsceneChecked(98, true);
                        return;
                    }
                }
                if(lampion == 3 && broadcastCollider == ladderDown)
                {
                    CutsceneManager.Instance.PlayCutsceneChecked(98, true);
                    return;
                }
                if (lampion == 9 && broadcastCollider == ladderDown)
                {
                    CutsceneManager.Instance.PlayCutsceneChecked(97, true);
                    return;
                }
                base.OnSurfaceUnderInput(inputPhase, broadcastCollider);
            }
            else
            {
                base.OnSurfaceUnderInput(inputPhase, broadcastCollider);
            }
        }
    }

    /// <summary>
    /// Plays cutscene 50 only when variable 30228 is 1; otherwise nothing happens.
    /// </summary>
    private void ZoomOut()
    {
        if (AdventureManager.Instance.GetVariable(30228) == 1)
        {
            CutsceneManager.Instance.PlayCutsceneChecked(50, true);
        }
    }
}
