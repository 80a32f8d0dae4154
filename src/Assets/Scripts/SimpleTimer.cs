/*
 * Counts elapsed seconds from Time.deltaTime against a period and reports when the period is
 * passed. At that point a LOOPED timer restarts and a ONCE timer stops at the period. A new timer
 * starts disabled with zero elapsed time, so Restart or Enable must be called before Tick or Tick2
 * does anything.
 */
using System;
using UnityEngine;

public class SimpleTimer
{
	public enum TimerType
	{
		LOOPED,
		ONCE
	}

	private float m_fCurrentTime;

	private bool m_bEnabled;

	private TimerType m_TimerType;

	public float m_fTimePeriod = 1f;

	public SimpleTimer()
	{
	}

	public SimpleTimer(float fPeriod, TimerType type)
	{
		m_fTimePeriod = fPeriod;
		m_TimerType = type;
	}

	public float GetPeriod()
	{
		return m_fTimePeriod;
	}

	public void SetPeriod(float fPeriod)
	{
		m_fTimePeriod = fPeriod;
	}

	public void SetRandomPeriod(float fMin, float fMax)
	{
		m_fTimePeriod = UnityEngine.Random.Range(fMin, fMax);
	}

	public float GetElapsed()
	{
		return m_fCurrentTime;
	}

	public float GetNormalizedElapsed()
	{
		// With a zero period this divides by zero, giving infinity, or NaN when elapsed is also
		// zero.
		return m_fCurrentTime / m_fTimePeriod;
	}

	public void Disable()
	{
		m_bEnabled = false;
	}

	public void Enable()
	{
		m_bEnabled = true;
	}

	public bool Enabled
	{
		get
		{
			return m_bEnabled;
		}
		set
		{
			m_bEnabled = value;
		}
	}

	public TimerType Type
	{
		get
		{
			return m_TimerType;
		}
		set
		{
			m_TimerType = value;
		}
	}

	public void Restart()
	{
		m_fCurrentTime = 0f;
		Enabled = true;
	}

	public float GetCurrentTime()
	{
		return m_fCurrentTime;
	}

	public void SetCurrentTime(float fCurrentTime)
	{
		m_fCurrentTime = fCurrentTime;
	}

	public bool Tick()
	{
		if (Enabled)
		{
			m_fCurrentTime += Time.deltaTime;
			// The comparison is strict, so reaching exactly the period does not fire. With period
			// 1, elapsed 0.98 and a step of 0.05, elapsed becomes 1.03 and the call returns true.
			// A LOOPED timer then resets to 0 and drops the 0.03 overshoot.
			if (m_fCurrentTime > m_fTimePeriod)
			{
				if (Type == TimerType.LOOPED)
				{
					Restart();
				}
				else
				{
					m_fCurrentTime = m_fTimePeriod;
					Enabled = false;
				}
				return true;
			}
		}
		return false;
	}

	public void Tick2()
	{
		if (Enabled)
		{
			m_fCurrentTime += Time.deltaTime;
			if (m_fCurrentTime > m_fTimePeriod)
			{
				if (Type == TimerType.LOOPED)
				{
					Restart();
				}
				else
				{
					m_fCurrentTime = m_fTimePeriod;
					Enabled = false;
				}
			}
		}
	}

	public bool PercentExceeded(float percent)
	{
		// Percent is on a 0 to 100 scale. For example, 0.6 seconds of a 1 second period gives 60,
		// so PercentExceeded(50) is true.
		return percent <= m_fCurrentTime / m_fTimePeriod * 100f;
	}
}
