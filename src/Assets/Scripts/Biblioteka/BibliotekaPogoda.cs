/*
 * Runs a set of animated weather scenes for the book pages, one at a time by index. PlayWeather
 * starts a Weather. ChangeWeather sends the running one to its End clip and stores the new index
 * in next_index. When that End clip's time runs out, the Weather calls back WeatherFinished here.
 * WeatherFinished then either starts the stored index or clears ksiegaData.isAnimationPlaying and
 * notifies KsiegaData. Each Weather steps through Start, Idle, End, Finished and None on a
 * timeLeft countdown, and drops objects at intervals while Idle. Weather is a plain serializable
 * class, so Initialize and Update reach it only by being forwarded from this component.
 */
using UnityEngine;
using System.Collections.Generic;

public class BibliotekaPogoda : MonoBehaviour
{

    public Weather[] weather;
    public KsiegaData ksiegaData;
    public BibliotekaKsiegi ksiegi;

    /// <summary>
    /// Values jump from Storm = 1 to Sun = 3, so Fog is 4, Snow 5 and Wind 6, and no member has the
    /// value 2.
    /// </summary>
    private enum WeatherType { Rain, Storm, Sun = 3, Fog, Snow, Wind };

    /// <summary>
    /// Stays -1 until the first PlayWeather. ChangeWeather and Finish index the weather array with
    /// it, so one of the PlayWeather calls must run before either of them.
    /// </summary>
    public int curr_index = -1;
    /// <summary>
    /// When this equals curr_index, no weather is waiting to follow the current one.
    /// </summary>
    private int next_index = -1;

    public void Initialize()
    {
        for(int i = 0; i < weather.Length; i++)
        {
            weather[i].Initialize();
        }
    }

    /// <summary>
    /// Public entry that also passes waitTime to the book minigame. The private overload below
    /// restarts a queued weather without touching ksiegi.waitTime.
    /// </summary>
    public void PlayWeather(int id, float waitTime)
    {
        ksiegi.waitTime = waitTime;
        curr_index = id;
        next_index = id;
        weather[id].PlayWeather();
        ksiegaData.isAnimationPlaying = true;
    }

    private void PlayWeather(int id)
    {
        curr_index = id;
        next_index = id;
        weather[id].PlayWeather();
        ksiegaData.isAnimationPlaying = true;
    }

    public void ChangeWeather(int id, float waitTime)
    {
        if (id != curr_index)
        {
            // A change gets half a second more than a fresh start, so waitTime 4 becomes 4.5.
            // Asking for the index that is already playing does nothing.
            ksiegi.waitTime = waitTime + 0.5f;
            weather[curr_index].ForceFinish();
            next_index = id;
        }
    }

    /// <summary>
    /// Reached from Weather.WeatherFinished once the End clip has run its time. A pending different
    /// index starts at once and keeps isAnimationPlaying true. Otherwise the page animation is
    /// reported as done.
    /// </summary>
    public void WeatherFinished()
    {
        if (next_index != curr_index)
        {
            PlayWeather(next_index);
        }
        else
        {
            ksiegaData.isAnimationPlaying = false;
            ksiegaData.AnimationFinished();
        }
    }

    /// <summary>
    /// Setting next_index back to curr_index cancels any queued change. When the End clip
    /// completes, WeatherFinished therefore takes the finished branch instead of starting another
    /// weather.
    /// </summary>
    public void Finish()
    {
        weather[curr_index].ForceFinish();
        next_index = curr_index;
    }

    public void Update()
    {
        for (int i = 0; i < weather.Length; i++)
        {
            weather[i].Update();
        }
    }

    /// <summary>
    /// One weather scene: a parent object with Start, Idle and End clips, plus optional drop
    /// objects that are shown one by one while Idle.
    /// </summary>
    [System.Serializable]
    public class Weather
    {
        public GameObject[] dropObj;
        public GameObject parent;
        public BibliotekaPogoda main;

        /// <summary>
        /// Mean seconds between drops; zero or less disables dropping.
        /// </summary>
        public float freq;
        public bool randomDrop;
        /// <summary>
        /// Set true in Initialize only when dropObj has entries; otherwise it keeps the default
        /// false.
        /// </summary>
        private bool canDrop;

        public AnimationClip[] animationClip;
        /// <summary>
        /// The first three values are cast to int to index animationClip, so clip 0 is Start, 1 is
        /// Idle and 2 is End. None and Finished are never used as indices here.
        /// </summary>
        public enum State { Start, Idle, End, None, Finished };
        private State _state;
        public State state
        {
            get { return _state; }
        }

        /// <summary>
        /// Indices into dropObj of drops currently shown and animating; an index is never added
        /// twice while it is listed.
        /// </summary>
        private List<int> activeDropObjs;
        /// <summary>
        /// Countdown to the next drop; a negative value triggers one on the next Idle frame.
        /// </summary>
        private float randomTime;
        private int lastId;

        /// <summary>
        /// Countdown for the current state's clip, checked in every state except None.
        /// </summary>
        private float timeLeft = -1;
        /// <summary>
        /// Start and End clips play at double speed, so their timeLeft is halved: a 3-second clip
        /// gives 1.5 seconds.
        /// </summary>
        private float animSpeed = 2;
        public void Initialize()
        {
            activeDropObjs = new List<int>();
            lastId = -1;
            randomTime = 0;
            timeLeft = -1;
            parent.SetActive(false);
            _state = State.None;
            if(dropObj.Length > 0)
            {
                canDrop = true;
            }
        }


        public void Update()
        {
            // Drops happen only in Idle.
            if (state == State.Idle && canDrop && freq > 0)
            {
                if (randomTime < 0)
                {
                    // Ordered mode takes the first index not already active, so with three drops
                    // and 0 active it picks 1.
                    if (!randomDrop)
                    {
                        for (int i = 0; i < dropObj.Length; i++)
                        {
                            if (!activeDropObjs.Contains(i))
                            {
                                DropObj(i);
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (activeDropObjs.Count < dropObj.Length)
                        {
                            int rand = -1;
                            // With exactly one free slot left, that slot is found directly rather
                            // than by random tries.
                            if (activeDropObjs.Count == dropObj.Length - 1)
                            {
                                for (int i = 0; i < dropObj.Length; i++)
                                {
                                    if (!activeDropObjs.Contains(i))
                                    {
                                        rand = i;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                do
                                {
                                    // The integer Random.Range excludes its upper bound, so rand
                                    // falls in 0 to dropObj.Length - 1.
                                    rand = Random.Range(0, dropObj.Length);
                                }
                                while (activeDropObjs.Contains(rand) && rand != lastId);
                            }
                            if (rand != -1)
                            {
                                DropObj(rand);
                            }
                        }
                    }
                    // The next interval is spread 20% around freq: freq 2 gives between 1.6 and
                    // 2.4 seconds.
                    randomTime = Random.Range(-freq * 0.2f, freq * 0.2f) + freq;
                }
                else
                {
                    randomTime -= Time.deltaTime;
                }
                // Drops whose own animation has stopped are hidden and freed for reuse.
                for (int i = 0; i < activeDropObjs.Count; i++)
                {
                    if (!dropObj[activeDropObjs[i]].animation.isPlaying)
                    {
                        dropObj[activeDropObjs[i]].SetActive(false);
                        activeDropObjs.Remove(activeDropObjs[i]);
                    }
                }
            }
            // On expiry, End reports to the owner, Finished hides the parent and Start switches to
            // the Idle clip. Idle has no timed exit and leaves only through ForceFinish.
            if (state != State.None)
            {
                timeLeft -= Time.deltaTime;
                if (timeLeft < 0)
                {
                    if (state == State.End)
                    {
                        WeatherFinished();
                    }
                    else if (state == State.Finished)
                    {
                        Hide();
                    }
                    else if (state == State.Start)
                    {
                        PlayIdleClip();
                    }
                }
            }
        }

        /// <summary>
        /// Records the index as the last drop and places the object at a random x between -0.08 and
        /// 0.08, keeping its y and z. It then plays one of its clips, chosen at random when it has
        /// more than one.
        /// </summary>
        private void DropObj(int i)
        {
            lastId = i;
            activeDropObjs.Add(i);
            dropObj[i].transform.localPosition = new Vector3(Random.Range(-0.08f, 0.08f), dropObj[i].transform.localPosition.y, dropObj[i].transform.localPosition.z);
            dropObj[i].SetActive(true);

            int randAnim = 0;
            if (dropObj[i].animation.GetClipCount() > 1)
            {
                randAnim = Random.Range(0, dropObj[i].animation.GetClipCount());
            }
            int index = 0;
            // Walks the Animation component's states, counting until the chosen position is
            // reached, and plays that state by name.
            foreach (AnimationState state in dropObj[i].animation)
            {
                if (index == randAnim)
                {
                    dropObj[i].animation.Play(state.name);
                    break;
                }
                index++;
            }
        }

        /// <summary>
        /// Hides every drop, then shows the parent and plays the Start clip at animSpeed. Sample
        /// applies the clip's first frame immediately.
        /// </summary>
        public void PlayWeather()
        {
            _state = State.Start;

            for (int i = 0; i < dropObj.Length; i++)
            {
                dropObj[i].SetActive(false);
            }
            activeDropObjs.Clear();

            parent.SetActive(true);
            parent.animation.Play(animationClip[(int)state].name);
            parent.animation[animationClip[(int)state].name].speed = animSpeed;
            parent.animation.Sample();
            // animationClip[0] is the Start clip, because state is Start here.
            timeLeft = parent.animation[animationClip[0].name].length * (1f / animSpeed);
            if (canDrop && freq > 0)
            {
                // The first drop comes after a fifth of freq, sooner than the regular interval.
                randomTime = freq * 0.2f;
            }
        }

        /// <summary>
        /// Crossfades to the Idle clip at that clip's own speed.
        /// </summary>
        private void PlayIdleClip()
        {
            _state = State.Idle;

            parent.animation.CrossFade(animationClip[(int)state].name);
        }

        public void ForceFinish()
        {
            // A second call during End returns early, so the End clip is not restarted and
            // timeLeft is not extended.
            if (state == State.End)
            {
                return;
            }
            _state = State.End;

            parent.animation[animationClip[(int)state].name].speed = animSpeed;
            parent.animation.CrossFade(animationClip[(int)state].name);
            timeLeft = parent.animation[animationClip[(int)state].name].length * (1f / animSpeed);
        }

        /// <summary>
        /// The owner is notified first, then this weather waits one second in Finished before
        /// hiding. This lets the next weather, started by the owner, appear while this one is still
        /// shown.
        /// </summary>
        private void WeatherFinished()
        {
            main.WeatherFinished();
            _state = State.Finished;
            timeLeft = 1;
        }

        public void Hide()
        {
            _state = State.None;
            parent.SetActive(false);
        }
    }
}
