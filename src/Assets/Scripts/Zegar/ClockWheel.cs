/*
 * Clock-setting puzzle item driven by dragging. Each drag aims the minute hand at the pointer and
 * adds the signed minute rotation to TotalAngle, and the hour hand follows as TotalAngle / 12.
 * Both angles are stored in adventure variables 30266 and 30267, and OnEnter restores them from
 * there. Update eases both hands toward their targets and plays the wheel sound while the minute
 * hand is still moving. Once the 1.5 s timer that each drag restarts fires, Update checks for the
 * target pose and, if it holds, notifies the parent Clock set through SetParent.
 */
using UnityEngine;

public class ClockWheel : AdventureItem
{
    /// <summary>
    /// Once true, drags stop restarting m_Timer. It is set by OnSevenOclockSet, or in OnEnter when
    /// variable 30265 is 1.
    /// </summary>
    private bool m_CuckooFree;
    /// <summary>
    /// Total minute-hand rotation in degrees, kept within 0..4320 (12 full turns); the hour angle
    /// is derived from it.
    /// </summary>
    private float TotalAngle;
    private float m_MinutesAngle;
    private float m_HoursAngle2;
    public GameObject MinutesPointer;
    public GameObject HoursPointer;
    private Quaternion MinutesTarget;
    private Quaternion HoursTarget;
    private bool m_SevenOclockSet;
    private SimpleTimer m_Timer;
    public SoundPlayer WheelSettingSound;
    public Transform Violett;
    public Transform RunToClockMinDistance;
    private Clock m_Parent;

    /// <summary>
    /// One-shot timer of 1.5 s that gates the time check in Update.
    /// </summary>
    public ClockWheel()
    {
        m_Timer = new SimpleTimer(1.5f, SimpleTimer.TimerType.ONCE);
    }

    private float HoursAngle
    {
        get { return m_HoursAngle2; }
        set { m_HoursAngle2 = value; }
    }

    /// <summary>
    /// Uses 6° per minute and 30° per hour, and sets TotalAngle = Hours × 360 so the accumulator
    /// matches the hour hand. Example: Hours 5 gives an hour angle of 150 and a TotalAngle of 1800.
    /// Only one slerp step runs here; Update finishes the motion.
    /// </summary>
    private void SetTime(float Hours, float Minutes)
    {
        m_MinutesAngle = Minutes * 6f;
        HoursAngle = Hours * 30f;
        AdventureManager.Instance.SetVariable(30266, (int) m_HoursAngle2);
        AdventureManager.Instance.SetVariable(30267, (int) m_MinutesAngle);
        MinutesTarget = Quaternion.Euler(0f, m_MinutesAngle, 0f);
        HoursTarget = Quaternion.Euler(0f, m_HoursAngle2, 0f);
        TotalAngle = Hours * 360f;
        MinutesPointer.transform.localRotation = Quaternion.Slerp(MinutesPointer.transform.localRotation, MinutesTarget, Time.deltaTime * 6f);
        HoursPointer.transform.localRotation = Quaternion.Slerp(HoursPointer.transform.localRotation, HoursTarget, Time.deltaTime * 5f);
    }

    /// <summary>
    /// A drag exactly on the wheel's centre returns early, because it has no direction to measure.
    /// </summary>
    public override void _OnDrag(Vector3 position, BroadcastCollider broadcastCollider)
    {
        base._OnDrag(position, broadcastCollider);
        Vector2 vector = new Vector2(position.x, position.y);
        Vector2 a = new Vector2(base.gameObject.transform.position.x, base.gameObject.transform.position.y);
        if (vector == a)
        {
            return;
        }
        Vector2 from = vector - a;
        Vector2 to = new Vector2(0f, 1f);
        float angle = Vector2.Angle(to, from);
        Vector3 cross = Vector3.Cross(to, from);
        // Vector2.Angle gives only 0..180. The cross product's z is −from.x, so a point left of
        // centre turns the result into 180..360 measured clockwise from up.
        if (cross.z > 0f)
        {
            angle = 360f - angle;
        }
        // Flips the angle to the hand's convention. A drag straight right gives angle 90 and a
        // minutes angle of 270; a drag straight left gives 270 and then 90.
        m_MinutesAngle = 360f - angle;
        Quaternion quaternion = MinutesTarget;
        MinutesTarget = Quaternion.Euler(0f, m_MinutesAngle, 0f);
        Vector3 previousForward = quaternion * Vector3.forward;
        Vector3 targetForward = MinutesTarget * Vector3.forward;
        // Atan2 of the rotated forward vector gives each minute angle back in −180..180.
        // DeltaAngle then takes the shortest signed step, so a move from 350 to 10 adds +20 rather
        // than −340, and crossing the top keeps counting.
        float y = Mathf.Atan2(previousForward.x, previousForward.z) * 57.29578f;
        float f = Mathf.Atan2(targetForward.x, targetForward.z) * 57.29578f;
        float delta = Mathf.DeltaAngle(y, f);
        TotalAngle += delta;
        // Wraps the total into one 12-turn cycle. Example: −20 becomes 4300.
        if (TotalAngle < 0f)
        {
            TotalAngle += 4320f;
        }
        else if (TotalAngle > 4320f)
        {
            TotalAngle -= 4320f;
        }
        // TotalAngle / 12. Example: 1800 gives 150°.
        HoursAngle = (TotalAngle / 360f) * 30f;
        HoursTarget = Quaternion.Euler(0f, m_HoursAngle2, 0f);
        // Stored as ints, so fractional degrees are lost when OnEnter restores them.
        AdventureManager.Instance.SetVariable(30266, (int) m_HoursAngle2);
        AdventureManager.Instance.SetVariable(30267, (int) m_MinutesAngle);
        if (!m_CuckooFree)
        {
            m_Timer.Restart();
        }
    }

    public override void Update()
    {
        base.Update();
        MinutesPointer.transform.localRotation = Quaternion.Slerp(MinutesPointer.transform.localRotation, MinutesTarget, Time.deltaTime * 6f);
        HoursPointer.transform.localRotation = Quaternion.Slerp(HoursPointer.transform.localRotation, HoursTarget, Time.deltaTime * 5f);
        // The sound plays until the minute hand's local y rotation comes within 0.1° of the
        // target.
        bool x = Mathf.Abs(MinutesPointer.transform.localRotation.eulerAngles.y - m_MinutesAngle) <= 0.1f;
        if (x)
        {
            WheelSettingSound.Stop(true);
        }
        else
        {
            if (!WheelSettingSound.IsPlaying)
            {
                WheelSettingSound.Play();
            }
        }
        // The check runs only when the timer fires, that is, after dragging has stopped long
        // enough for the restarted timer to run out.
        if (m_Timer.Tick())
        {
            CheckSevenOclockSet();
            if (m_SevenOclockSet)
            {
                OnSevenOclockSet();
            }
        }
    }

    private void CheckSevenOclockSet()
    {
        // The minutes angle must be within 15° of the top (345..360 or 0..15). The hours angle
        // must be 135..165, which means TotalAngle between 1620 and 1980.
        m_SevenOclockSet = CheckMinutesAngleBetween(345f, 360f) | CheckMinutesAngleBetween(0f, 15f);
        m_SevenOclockSet = m_SevenOclockSet && CheckHoursAngleBetween(135f, 165f);
    }

    public void SetParent(Clock zegar)
    {
        m_Parent = zegar;
    }

    public bool IsSevenOclockSet()
    {
        return m_SevenOclockSet;
    }

    /// <summary>
    /// Disables the timer so it stops firing, and stops further restarts. m_Parent must have been
    /// set through SetParent first.
    /// </summary>
    private void OnSevenOclockSet()
    {
        m_Timer.Enabled = false;
        m_CuckooFree = true;
        m_Parent.OnSevenOclockSet();
    }

    private bool CheckMinutesAngleBetween(float begin, float end)
    {
        return ((m_MinutesAngle >= begin) && (m_MinutesAngle <= end));
    }

    private bool CheckHoursAngleBetween(float begin, float end)
    {
        return ((m_HoursAngle2 >= begin) && (m_HoursAngle2 <= end));
    }

    /// <summary>
    /// Rebuilds the hands from the stored variables through SetTime. Example: a stored hours angle
    /// of 150 becomes Hours 5 and a TotalAngle of 1800.
    /// </summary>
    public override int OnEnter(bool play)
    {
        int num = base.OnEnter(play);
        m_HoursAngle2 = AdventureManager.Instance.GetVariable(30266);
        m_MinutesAngle = AdventureManager.Instance.GetVariable(30267);
        this.SetTime(this.m_HoursAngle2 / 30f, m_MinutesAngle / 6f);
        int variable = AdventureManager.Instance.GetVariable(30265);
        if (variable == 1)
        {
            this.m_CuckooFree = true;
            this.m_Timer.Restart();
        }
        this.CheckSevenOclockSet();
        return num;
    }
}
