/*
 * Tracks which of five weather-linked musics the diva has, which one is playing and which was
 * given last, and keeps them in AdventureManager variables. Each music is indexed into m_Musics by
 * its WyspaPogoda value. OnInitialize restores everything from the variables, and
 * OnMusicGivenToDiva unlocks a new music and saves it. The next-music methods cycle through
 * unlocked entries only. Two idle clips chain into each other at random through finish events
 * built in Awake.
 */
using UnityEngine;

public class DivaNPC : AdventureNPC
{
    private const int _MAX_MUSICS = 5;

    private int m_MusicsNo = 1;
    /// <summary>
    /// One flag per WyspaPogoda value, true when unlocked; RestoreMusics overwrites these defaults.
    /// </summary>
    bool[] m_Musics = { false, false, false, true, false };

    private int m_CurrentMusic = (int)WyspaPogoda.DARK;
    private int m_LastGivenMusic = -1;

    public SoundPlayer Purr1;
    public SoundPlayer Purr2;
    public SoundPlayer Purr3;

    protected override void Awake()
    {
        base.Awake();

        AnimationHandler animationHandler = GetComponent<AnimationHandler>();

        animationHandler.BuildOnFinishedEvent("Idle1", "OnIdle1Finished", 1.0f);
        animationHandler.BuildOnFinishedEvent("Idle2", "OnIdle2Finished", 1.0f);
    }
    
    public override void OnInitialize()
    {
        base.OnInitialize();
        RestoreMusics();
    }
    
    public int GetLastGivenMusic()
    {
        return m_LastGivenMusic;
    }

    public int GetMusicsNo()
    {
        return m_MusicsNo;
    }

    /// <summary>
    /// The cast value must lie in 0 to 4 or the array access throws. Giving a music already held
    /// changes nothing, so the count and the last-given value move only on a first gift.
    /// </summary>
    public void OnMusicGivenToDiva(WyspaPogoda pogoda)
    {
        int whichMusic = (int)pogoda;

        if (!m_Musics[whichMusic])
        {
            m_Musics[whichMusic] = true;

            if (whichMusic == (int)WyspaPogoda.SUMMER)
            {

                AdventureManager.Instance.SetVariable((int)AdventureGameVariables.DIVA_MUSIC_SUMMER, 1);
            }
            else if (whichMusic == (int)WyspaPogoda.RAIN)
            {
                AdventureManager.Instance.SetVariable((int)AdventureGameVariables.DIVA_MUSIC_RAIN, 1);
            }
            else if (whichMusic == (int)WyspaPogoda.WIND)
            {
                AdventureManager.Instance.SetVariable((int)AdventureGameVariables.DIVA_MUSIC_WIND, 1);
            }
            else if (whichMusic == (int)WyspaPogoda.DARK)
            {
                AdventureManager.Instance.SetVariable((int)AdventureGameVariables.DIVA_MUSIC_DARK, 1);
            }
            else if (whichMusic == (int)WyspaPogoda.SNOW)
            {
                AdventureManager.Instance.SetVariable((int)AdventureGameVariables.DIVA_MUSIC_SNOW, 1);
            }

            m_LastGivenMusic = whichMusic;
            AdventureManager.Instance.SetVariable((int)AdventureGameVariables.DIVA_LAST_GIVEN_MUSIC, m_LastGivenMusic);

            // The count is saved after each new music.
            m_MusicsNo++;
            AdventureManager.Instance.SetVariable((int)AdventureGameVariables.DIVA_MUSICS_NO, m_MusicsNo);
        }
    }

    /// <summary>
    /// Scans forward from the entry after the current one, wrapping at _MAX_MUSICS, and returns the
    /// first unlocked index without changing state. Example: with current 4 and only index 3
    /// unlocked, 5 wraps to 0, then 0, 1 and 2 are skipped and 3 is returned. If only the current
    /// music is unlocked, the full loop comes back to it.
    /// </summary>
    public int DetermineNextMusic()
    {
        int nextMusic = m_CurrentMusic + 1;
        
        for (int i = 0; i < _MAX_MUSICS; i++)
        {
            if (nextMusic >= _MAX_MUSICS)
            {
                nextMusic = 0;
            }

            if (m_Musics[nextMusic] == true)
            {
                break;
            }

            nextMusic++;
        }

        return nextMusic;
    }

    /// <summary>
    /// Runs the same scan as DetermineNextMusic, but the result becomes the current music.
    /// </summary>
    public void ChangeToNextMusic()
    {
        int nextMusic = m_CurrentMusic + 1;

        for (int i = 0; i < _MAX_MUSICS; i++)
        {
            if (nextMusic >= _MAX_MUSICS)
            {
                nextMusic = 0;
            }

            if (m_Musics[nextMusic] == true)
            {
                break;
            }

            nextMusic++;
        }

        m_CurrentMusic = nextMusic;
    }

    public void ChangeToLastGivenMusic()
    {
        // Rejects -1, the value before any gift, as well as any out-of-range index and any music
        // not yet unlocked.
        if (m_LastGivenMusic >= 0 && m_LastGivenMusic < _MAX_MUSICS && m_Musics[m_LastGivenMusic] == true)
        {
            m_CurrentMusic = m_LastGivenMusic;
            AdventureManager.Instance.SetVariable((int)AdventureGameVariables.DIVA_CURRENT_MUSIC, m_CurrentMusic);
        }
    }

    public int GetCurrentMusic()
    {
        return m_CurrentMusic;
    }
    
    private void PlayRandomIdle(int which2)
    {
        // Picks 0 or 1 with equal chance, the upper bound being excluded. The argument is not
        // read.
        int whichIdle = UnityEngine.Random.Range(0, 2);

        AnimationHandler animationHandler = GetComponent<AnimationHandler>();

        if (whichIdle == 0)
        {
            animationHandler.CrossFadeToClip("Idle1", 1.0f);
        }
        else
        {
            animationHandler.CrossFadeToClip("Idle2", 1.0f);
        }
    }
    
    public void OnIdle1Finished()
    {        
        PlayRandomIdle(1);
    }
    
    public void OnIdle2Finished()
    {
        PlayRandomIdle(0);
    }

    void RestoreMusics()
    {
        // Called from OnInitialize after base setup, so the saved count, current music and
        // last-given music replace the field defaults.
        m_MusicsNo = AdventureManager.Instance.GetVariable((int)AdventureGameVariables.DIVA_MUSICS_NO);
        m_CurrentMusic = AdventureManager.Instance.GetVariable((int)AdventureGameVariables.DIVA_CURRENT_MUSIC);
        m_LastGivenMusic = AdventureManager.Instance.GetVariable((int)AdventureGameVariables.DIVA_LAST_GIVEN_MUSIC);

        // A flag is true only when its stored value is exactly 1.
        int n = AdventureManager.Instance.GetVariable((int)AdventureGameVariables.DIVA_MUSIC_SUMMER);
        m_Musics[(int)WyspaPogoda.SUMMER] = n == 1;

        n = AdventureManager.Instance.GetVariable((int)AdventureGameVariables.DIVA_MUSIC_RAIN);
        m_Musics[(int)WyspaPogoda.RAIN] = n == 1;

        n = AdventureManager.Instance.GetVariable((int)AdventureGameVariables.DIVA_MUSIC_WIND);
        m_Musics[(int)WyspaPogoda.WIND] = n == 1;

        n = AdventureManager.Instance.GetVariable((int)AdventureGameVariables.DIVA_MUSIC_DARK);
        m_Musics[(int)WyspaPogoda.DARK] = n == 1;

        n = AdventureManager.Instance.GetVariable((int)AdventureGameVariables.DIVA_MUSIC_SNOW);
        m_Musics[(int)WyspaPogoda.SNOW] = n == 1;
    }
}
