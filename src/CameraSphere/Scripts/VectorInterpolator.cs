/*
 * Blends a Vector3 from StartValue to EndValue over a period, working like FloatInterpolator:
 * Update advances the timer with Tick2 while Enabled, stores the Lerp result in Value and returns
 * true, and otherwise returns false.
 */
using UnityEngine;

public class VectorInterpolator : SimpleInterpolator
{
	Vector3 m_vValue;
	Vector3 m_vStartValue;
	Vector3 m_vEndValue;

	public VectorInterpolator(Vector3 startValue, Vector3 endValue, float fPeriod) : base(fPeriod)
	{
		m_vStartValue = startValue;
		m_vEndValue = endValue;
		m_vValue = startValue;
	}

	/// <summary>
	/// Uses a zero period. The start, end and value stay zero vectors until the properties set
	/// them.
	/// </summary>
	public VectorInterpolator() : base(0.0f)
	{
	}

	public override bool Update ()
	{
		base.Update();

		if(Enabled == true)
		{
			Tick2();
			// Vector3.Lerp clamps t, so Value stays on the segment between the start and the end.
			m_vValue = Vector3.Lerp(m_vStartValue, m_vEndValue, GetNormalizedElapsed());
			return true;
		}

		return false;
	}

	//public accessors

	public Vector3 StartValue
	{
		get{return m_vStartValue;}
		set{m_vStartValue = value;}
	}

	public Vector3 EndValue
	{
		get{return m_vEndValue;}
		set{m_vEndValue = value;}
	}

	public Vector3 Value
	{
		get{return m_vValue;}
	}
}
