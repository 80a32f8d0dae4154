/*
 * Manages one book's pages as a ring of KsiegaModel. index_1 is the page on the start side and
 * index_2 the page on the end side. FlipPage animates one of them across, reveals the neighbour
 * beneath, and schedules the page sound after 0.3 s and BibliotekaKsiegi.PlayAnimations after 1.3
 * s. KsiegaModel reports back through FlipFinished, which hides the page now covered, moves the
 * indices, saves curr_index to the book's variable and tells the KsiegaItem. PlayPageAnimation
 * starts or changes the BibliotekaPogoda weather for next_index.
 */
using UnityEngine;

public class KsiegaData : MonoBehaviour
{
    public BibliotekaPogoda animacja;
    public KsiegaModel[] model;
    public BibliotekaKsiegi main;

    public KsiegaItem item;

    private KsiegaState ksiegaState;
    public enum KsiegaState
    {
        None = 0,
        Waiting = 1,
        Animation = 2,
        Flipping = 3
    }

    public KsiegaState State
    {
        get { return ksiegaState; }
    }


    private int index_1;
    private int index_2;
    private int curr_index;
    private int next_index;
    /// <summary>
    /// Game variable id that receives curr_index after each flip.
    /// </summary>
    private int variable;
    private bool isPlaying = false;
    /// <summary>
    /// Set by BibliotekaPogoda while a weather runs; it decides between ChangeWeather and
    /// PlayWeather.
    /// </summary>
    public bool isAnimationPlaying = false;

    /// <summary>
    /// Direction of the flip in progress: 0 moves index_1 across and 1 moves index_2.
    /// </summary>
    private int flipState = -1;
    public void Initialize (int variable, KsiegaItem item) 
    {
        this.item = item;
        this.variable = variable;
        animacja.Initialize();
        ksiegaState = KsiegaState.None;
        InitializePages();
	}

    /// <summary>
    /// Starting with index_1 = 0 and index_2 = Length - 1, so with 3 pages pages 0 and 2 are shown.
    /// </summary>
    private void InitializePages()
    {
        curr_index = 0;
        index_1 = 0;
        index_2 = model.Length - 1;
        for(int i = 0; i < model.Length; i++)
        {
            model[i].Initialize();
        }
        model[index_1].SetVisible(true);
        model[index_2].SetVisible(true);
        model[index_1].SetStart();
        model[index_2].SetEnd();
        isPlaying = false;
    }

    public void Update()
    {
        for (int i = 0; i < model.Length; i++)
        {
            if (model[i].IsVisible)
            {
                model[i].Update();
            }
        }
    }

    /// <summary>
    /// A flip is allowed when none is running, or when it asks for the opposite direction, which
    /// reverses the running flip.
    /// </summary>
    public bool CanFlip(int state)
    {
        if(!isPlaying)
        {
            return true;
        }
        if(flipState != state)
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// State -1 is ignored. During a flip only the opposite direction acts, reversing the current
    /// page; a repeat of the same direction does nothing.
    /// </summary>
    public void FlipPage(int state)
    {
        if (state != -1)
        {
            if (isPlaying)
            {
                if (flipState != state)
                {
                    model[curr_index].Reverse();
                    flipState = state;
                }
            }
            else
            {
                if (state == 0)
                {
                    curr_index = index_1;
                    model[index_1].FlipRight();
                    // With 3 pages, flipping from index_1 = 0 turns page 0 and reveals page 1 on
                    // the start side. Index 2 wraps to 0.
                    index_1 = index_1 + 1 == model.Length ? 0 : index_1 + 1;
                    model[index_1].SetVisible(true);
                    model[index_1].SetStart();
                }
                else
                {
                    curr_index = index_2;
                    model[index_2].FlipLeft();
                    index_2 = index_2 - 1 < 0 ? model.Length - 1 : index_2 - 1;
                    model[index_2].SetVisible(true);
                    model[index_2].SetEnd();
                }
                isPlaying = true;
                flipState = state;

                ksiegaState = KsiegaState.Flipping;

                if (flipState == 0)
                {
                    next_index = index_1;
                }
                else
                {
                    // A backward flip keeps next_index at the page being turned, while a forward
                    // flip uses the newly revealed page.
                    next_index = curr_index;
                }
                if (isAnimationPlaying)
                {
                    // A running weather is ended and told not to start a queued one.
                    animacja.Finish();
                }
                Invoke("PlayAnimations", 1.3f);
                Invoke("PageSound", 0.3f);
            }
        }
    }
    private void PlayAnimations()
    {
        main.PlayAnimations();
    }

    private void PageSound()
    {
        SoundSystem.Instance.PlayAudioClip(SoundSystem.SoundPlayFlags.Sfx, "6/kartka");
    }

    /// <summary>
    /// A reversed flip arrives here with the opposite state and undoes FlipPage's step. Example:
    /// from pages 0 and 2, FlipPage(0) sets index_1 to 1. A reversal then hides page 1 and sets
    /// index_1 back to 0, leaving curr_index at 0.
    /// </summary>
    public void FlipFinished(int state)
    {
        isPlaying = false;
        if (state == 0)
        {
            curr_index = index_1;
            model[index_2].SetVisible(false);
            index_2 = index_2 + 1 == model.Length ? 0 : index_2 + 1;
            
        }
        else
        {
            model[index_1].SetVisible(false);
            index_1 = index_1 - 1 < 0 ? model.Length - 1 : index_1 - 1;
        }
        AdventureManager.Instance.SetVariable(variable, curr_index);
        item.FlipFinished(curr_index);
    }

    /// <summary>
    /// idleLegth defaults to 4 and is passed on as the weather's waitTime.
    /// </summary>
    public void PlayPageAnimation(float idleLegth = 4)
    {
        if (isAnimationPlaying)
        {
            animacja.ChangeWeather(next_index, idleLegth);
        }
        else
        {
            animacja.PlayWeather(next_index, idleLegth);
        }
    }

    public void AnimationFinished()
    {
        ksiegaState = KsiegaState.None;
    }

    public int Curr_Index { get { return curr_index; } }
    public int Next_Index { get { return next_index; } }
}
