/*
 * Blends a float from StartValue to EndValue over fTime, on top of the one-shot SimpleTimer. Each
 * Update, while Enabled, calls Tick2, sets Value to Lerp at the normalized elapsed time and
 * returns true. Otherwise it returns false and Value keeps its last result.
 */
using UnityEngine;

public class FloatInterpolator : SimpleInterpolator
{
	float m_fValue;
	float m_fStartValue;
	float m_fEndValue;

	public FloatInterpolator(float fStartValue, float fEndValue, float fTime) : base(fTime)
	{
		m_fStartValue = fStartValue;
		m_fEndValue = fEndValue;

		m_fValue = m_fStartValue;
	}

	public override bool Update ()
	{
		base.Update();

		if(Enabled == true)
		{
			Tick2();
			// Example: start 0, end 10 and normalized elapsed 0.3 give 3. Mathf.Lerp clamps t to
			// 0..1.
			m_fValue = Mathf.Lerp(m_fStartValue, m_fEndValue, GetNormalizedElapsed());
			return true;
		}

		return false;
	}

	//public accessors

	public float StartValue
	{
		get{return m_fStartValue;}
		set{m_fStartValue = value;}
	}

	public float EndValue
	{
		get{return m_fEndValue;}
		set{m_fEndValue = value;}
	}

	public float Value
	{
		get{return m_fValue;}
	}
}
