/*
 * Ten-symbol puzzle. A click on a symbol collider plays cutscene 49 and records the clicked index.
 * The scene later calls OnClick to toggle that symbol's red overlay, and calls CheckQuery to
 * replay a click that came in while cutscenes were blocked. Each selection restarts a 3-second
 * timer. While it runs, Update either clears all symbols on timeout or runs CheckSymbols against
 * goodPatern. Five settled correct symbols with no settled wrong one start OnFinished, which sets
 * variable 30223 to 2. Entering when it is already 2 lights the pattern's yellow symbols.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BibliotekaSymbole : MonoBehaviour
{
    public List<BroadcastCollider> broadcastCollider;
    public GameObject[] redSymbols;
    public GameObject[] yellowSymbols;

    
    private Symbol[] symbol;
    /// <summary>
    /// Index i is true when symbol i belongs to the solution. Indices 0, 1, 2, 4 and 6 are true,
    /// five in all, which matches the count CheckSymbols requires.
    /// </summary>
    private bool[] goodPatern = new bool[] { true, true, true, false, true, false, true, false, false, false};

    private int clickedId;
    /// <summary>
    /// -1 means no pending click; otherwise it is the index of a click made while cutscenes could
    /// not play.
    /// </summary>
    private int queryId; 
    private float time;
    private bool timer = false;
    private bool isPlaying = false;

    /// <summary>
    /// Expects at least ten entries in broadcastCollider, redSymbols and yellowSymbols, because the
    /// array is fixed at ten.
    /// </summary>
    public void Initialize()
    {
        isPlaying = true;
        symbol = new Symbol[10];
        for(int i = 0; i < symbol.Length; i++)
        {
            symbol[i] = new Symbol(redSymbols[i], yellowSymbols[i], this);
            broadcastCollider[i].Input += new BroadcastCollider.InputEventHandler(OnSymbolClick);
            broadcastCollider[i].cursor = AdventureItemHintIcon.Hand;
        }
        if(AdventureManager.Instance.GetVariable(30223) == 2)
        {
            
            for(int i = 0; i < symbol.Length; i++)
            {
                if(goodPatern[i])
                {
                    symbol[i].SetOn();
                }
            }
        }

    }

    /// <summary>
    /// Cursor blocking is turned off while cutscene 49 plays and turned back on in
    /// HandleCutFinished. When no cutscene can play, the index is kept in queryId for CheckQuery
    /// instead.
    /// </summary>
    private void PlayOnClickCutscene(int id)
    {
        if (AdventureScene.Instance.CanPlayCutscene)
        {
            CutsceneManager.Instance.cutscenesBlockCursor = false;
            clickedId = id;
            queryId = -1;
            RootCutscene rCut = CutsceneManager.Instance.PlayCutscene(49);
            rCut.Finished += new CutsceneFinishedEventHandler(HandleCutFinished);
        }
        else
        {
            queryId = id;
        }
    }

    private void HandleCutFinished(Cutscene cut)
    {
        cut.Finished -= new CutsceneFinishedEventHandler(HandleCutFinished);
        CutsceneManager.Instance.cutscenesBlockCursor = true;
    }

    public void OnClick()
    {
        symbol[clickedId].OnClick();
    }

    /// <summary>
    /// A pending click on a different symbol becomes the clicked one and queues cutscene 49. A
    /// pending click on the same symbol is left as is. After the puzzle is solved, isPlaying is
    /// false and nothing is replayed.
    /// </summary>
    public void CheckQuery()
    {
        if (queryId != -1 && isPlaying)
        {
            if (clickedId != queryId) 
            {
                clickedId = queryId;
                queryId = -1;
                CutsceneManager.Instance.QueueCutscene(49);
            }
        }
    }

    /// <summary>
    /// Variable 30223 picks the response: at 0 it plays cutscene 3; at 2 (solved) it plays cutscene
    /// 48, preceded by cutscene 50 when 30228 is 1; any other value goes to the click cutscene. The
    /// collider's position in the list is the symbol index.
    /// </summary>
    public void OnSymbolClick(InputPhase inputPhase, BroadcastCollider broadcastCollider)
    {
        if(inputPhase == InputPhase.OnTouchDown)
        {
            if(AdventureManager.Instance.GetVariable(30223) == 0 && AdventureScene.Instance.CanPlayCutscene)
            {
                CutsceneManager.Instance.PlayCutscene(3);
            }
            if (AdventureManager.Instance.GetVariable(30223) != 0)
            {
                if (AdventureManager.Instance.GetVariable(30223) != 2)
                {
                    PlayOnClickCutscene(this.broadcastCollider.IndexOf(broadcastCollider));
                }
                else
                {
                    if (AdventureScene.Instance.CanPlayCutscene)
                    {
                        if (AdventureManager.Instance.GetVariable(30228) == 1)
                        {
                            CutsceneManager.Instance.PlayCutsceneChecked(50, true);
                        }
                        CutsceneManager.Instance.PlayCutscene(48);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Correct plays the selected red overlays backward slowly. After 0.625 seconds they swap to
    /// yellow. Clearing timer and isPlaying first stops Update from touching the symbols again.
    /// </summary>
    private IEnumerator OnFinished()
    {
        for(int i = 0; i < symbol.Length; i++)
        {
            symbol[i].Correct();
        }
        CutsceneManager.Instance.PlayCutsceneChecked(4, true);
        AdventureManager.Instance.SetVariable(30223, 2);
        timer = false;
        isPlaying = false;
        yield return new WaitForSeconds(0.625f);
        for (int i = 0; i < symbol.Length; i++)
        {
            symbol[i].OnFinished();
        }
    }   

    /// <summary>
    /// One symbol: a red overlay for a selection in progress and a yellow one for the solved state.
    /// </summary>
    private class Symbol
    {
        private bool selected;
        private GameObject red;
        private GameObject yellow;
        private BibliotekaSymbole parent;

        public Symbol(GameObject red, GameObject yellow, BibliotekaSymbole parent)
        {
            this.red = red;
            this.yellow = yellow;
            this.parent = parent;
            Reset();
        }

        public void Reset()
        {
            red.SetActive(false);
            yellow.SetActive(false);
            selected = false;
        }

        public bool IsSelected
        {
            get { return selected; }
        }

        public bool IsPlaying
        {
            get {return red.animation.isPlaying;}
        }

        public void SetOn()
        {
            yellow.SetActive(true);
        }
        
        public void OnClick()
        {
            if(!selected)
            {
                red.SetActive(true);
                // Speed 1 plays forward. Play starts only when not already running, so a symbol
                // clicked while it is still reversing turns around from its current frame.
                red.animation[red.animation.clip.name].speed = 1;
                if(!red.animation.isPlaying)
                {
                    red.animation.Play();
                    red.animation.Sample();
                }
                selected = true;
                // Every new selection restarts the owner's 3-second timeout; deselecting does not.
                parent.ResetTimer();
                SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "6/symbol-wlacz");
            }
            else
            {
                Hide(true);
            }
        }

        /// <summary>
        /// Speed -1 plays backward. When idle, the time is set to the clip's end so the reverse
        /// runs back to the start.
        /// </summary>
        public void Hide(bool playSound = true)
        {
            if(selected)
            {
                red.animation[red.animation.clip.name].speed = -1;
                if (!red.animation.isPlaying)
                {
                    red.animation.Play();
                    red.animation[red.animation.clip.name].time = red.animation[red.animation.clip.name].length;
                    red.animation.Sample();
                }
                selected = false;
                if (playSound)
                {
                    SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "6/symbol-wylacz");
                }
            }
        }

        public void Correct()
        {
            if (selected)
            {
                // -0.4 runs the reverse 2.5 times slower than Hide does.
                red.animation[red.animation.clip.name].speed = -0.4f;
                red.animation.Play();
                red.animation[red.animation.clip.name].time = red.animation[red.animation.clip.name].length;
                red.animation.Sample();
            }
        }

        public void OnFinished()
        {
            if(selected)
            {
                red.SetActive(false);
                yellow.SetActive(true);
                yellow.animation[yellow.animation.clip.name].speed = 0.4f;
                yellow.animation.Play();
                yellow.animation.Sample();
            }
        }
    }


    public bool IsPlaying { get { return isPlaying; } }


    /// <summary>
    /// Each symbol hides without its own sound, and one shared sound plays instead.
    /// </summary>
    private void ResetSymbols()
    {
        for(int i = 0; i < symbol.Length; i++)
        {
            symbol[i].Hide(false);
        }
        SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "6/symbol-wylacz");
        timer = false;
    }

    /// <summary>
    /// Only selected symbols whose red animation has stopped are counted; ones still animating are
    /// skipped. One settled wrong symbol ends the check at once. Example: settled 0, 1, 2, 4 and 6
    /// give 5 and finish, while adding a settled 3 returns before any count matters.
    /// </summary>
    private void CheckSymbols()
    {
        int acceptedSymbols = 0;
        for (int i = 0; i < symbol.Length; i++)
        {
            if (symbol[i].IsSelected)
            {
                if (!symbol[i].IsPlaying)
                {
                    if (goodPatern[i])
                    {
                        acceptedSymbols++;
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }
        if(acceptedSymbols == 5)
        {
            StartCoroutine("OnFinished");
        }
    }

    public void ResetTimer()
    {
        time = 0;
        timer = true;
    }

    /// <summary>
    /// timer is true from the first selection. Three seconds without a new selection clears
    /// everything, and until then the pattern is checked every frame.
    /// </summary>
    public void Update()
    {
        if (IsPlaying)
        {
            if (timer)
            {
                time += Time.deltaTime;
                if (time >= 3)
                {
                    ResetSymbols();
                    return;
                }
                CheckSymbols();
            }
        }
    }
}
