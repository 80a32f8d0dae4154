using UnityEngine;

/* Inheritance: AnimationHandler -> AnimationDirection */
/*
 * Interface used for animation handling with direction (forward - backward) for scripts which are not a part of the adventure framework.
*/ 
public class AnimationDirection : AnimationHandler
{
	/// <summary>
	/// Holds DIRECTION_FORWARD or DIRECTION_BACKWARD. InvertDirection leaves any other value set
	/// here unchanged.
	/// </summary>
	protected float m_fCurrentDirection = DIRECTION_FORWARD;

	public float GetCurrentDirection()
	{
		return m_fCurrentDirection;
	}

	public void SetCurrentDirection(float fDirection)
	{
		m_fCurrentDirection = fDirection;
	}

	public bool IsForward()
	{
		return m_fCurrentDirection == DIRECTION_FORWARD;
	}

	public bool IsBackward()
	{
		return m_fCurrentDirection == DIRECTION_BACKWARD;
	}

	public void InvertDirection()
	{
		if(IsForward() == true)
		{
			m_fCurrentDirection = AnimationDirection.DIRECTION_BACKWARD;
		}
		else
		{
			if(IsBackward() == true)
			{
				m_fCurrentDirection = AnimationDirection.DIRECTION_FORWARD;
			}
		}
	}

	/* Overrides */
	public override void PlayClip(string ClipName)
	{
		// Plays in the stored direction instead of the base class default of forward.
		base.PlayClip(ClipName, GetCurrentDirection());
	}
}
