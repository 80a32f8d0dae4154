/*
 * Wraps an Animation with per-clip bookkeeping. Awake records each state's original speed and a
 * forward direction. Playback speed is direction × original speed × ClipsSpeedMultiplier, and
 * playing in reverse starts at the clip's end. m_CurrentClipName feeds the pause, resume, time and
 * speed helpers, and event helpers place AnimationEvents at normalized times. Awake and PlayClip
 * use HandledAnimation while the other methods use GetComponent<Animation>(), so the two should be
 * the same component.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationHandler : MonoBehaviour
{
	public const float DIRECTION_FORWARD = 1.0f;
	public const float DIRECTION_BACKWARD = -1.0f;

	public Animation HandledAnimation;

	private float m_fPausedClipOriginalSpeed;
	private bool m_IsPaused;
	/// <summary>
	/// Keyed by the state names found in Awake. Lookups by other names fall back to 0 through
	/// TryGetValue.
	/// </summary>
	private Dictionary<string, float> m_OriginalSpeeds = new Dictionary<string, float>();
	private Dictionary<string, float> m_CurrentClipsDirections = new Dictionary<string, float>();

	public float ClipsSpeedMultiplier = 1.0f;

	/// <summary>
	/// An empty name means no current clip: the getters then return 0 and the setters do nothing.
	/// </summary>
	protected string m_CurrentClipName = string.Empty;

	/// <summary>
	/// When names repeat, the first state wins and later ones are only logged. Example: an original
	/// speed of 2 with a multiplier of 0.5 is set to 1.
	/// </summary>
	public virtual void Awake()
	{
		foreach(AnimationState state in HandledAnimation)
		{
			if(m_OriginalSpeeds.ContainsKey(state.name))
			{
				Debug.LogWarning("GameObject '" + gameObject.name + "' has duplicated clip '" + state.name + "' in Animation component.");
				continue;
			}

			m_OriginalSpeeds.Add(state.name, state.speed);
			m_CurrentClipsDirections.Add(state.name, DIRECTION_FORWARD);
			ResetClipSpeed(state.name);
		}
	}

	protected float GetClipSpeed(string ClipName)
	{
		return GetComponent<Animation>()[ClipName].speed;
	}

	protected void SetClipSpeed(string ClipName, float speed)
	{
		GetComponent<Animation>()[ClipName].speed = speed;
	}

	protected float GetClipTime(string ClipName)
	{
		return GetComponent<Animation>()[ClipName].time;
	}

	protected void SetClipTime(string ClipName, float time)
	{
		GetComponent<Animation>()[ClipName].time = time;
	}

	public string GetCurrentClipName()
	{
		return m_CurrentClipName;
	}

	public void SetCurrentClipName(string ClipName)
	{
		m_CurrentClipName = ClipName;
	}

	public float GetCurrentClipSpeed()
	{
		if(m_CurrentClipName == string.Empty)
			return 0.0f;

		return GetClipSpeed(m_CurrentClipName);
	}

	public void SetCurrentClipSpeed(float speed)
	{
		if(m_CurrentClipName != string.Empty)
			SetClipSpeed(m_CurrentClipName, speed);
	}

	public float GetCurrentClipTime()
	{
		if(m_CurrentClipName == string.Empty)
			return 0.0f;

		return GetClipTime(m_CurrentClipName);
	}

	public void SetCurrentClipTime(float time)
	{
		if(m_CurrentClipName != string.Empty)
			SetClipTime(m_CurrentClipName, time);
	}

	public bool IsPaused()
	{
		return m_IsPaused;
	}

	/// <summary>
	/// Works only while the current clip is playing and not already paused. It saves the speed and
	/// sets it to 0, and Resume writes the saved speed back.
	/// </summary>
	public virtual void Pause()
	{
		if(IsPaused() || !IsPlaying())
			return;

		m_IsPaused = true;
		m_fPausedClipOriginalSpeed = GetCurrentClipSpeed();
		SetCurrentClipSpeed(0.0f);
	}

	public virtual void Resume()
	{
		if(!IsPaused())
			return;

		SetCurrentClipSpeed(m_fPausedClipOriginalSpeed);
		m_IsPaused = false;
	}

	public virtual void PlayClipForward(string ClipName)
	{
		PlayClip(ClipName, DIRECTION_FORWARD);
	}

	public virtual void PlayClipBackward(string ClipName)
	{
		PlayClip(ClipName, DIRECTION_BACKWARD);
	}

	public virtual void PlayClip(string ClipName)
	{
		PlayClip(ClipName, DIRECTION_FORWARD);
	}

	/// <summary>
	/// Stops every clip, resets this one to its start (or its end when backward), samples that pose
	/// and then plays it. PlayClip also clears the pause flag without restoring the saved speed.
	/// </summary>
	public virtual void PlayClip(string ClipName, float direction)
	{
		m_CurrentClipName = ClipName;
		m_IsPaused = false;
		GetComponent<Animation>().Stop();
		ResetClip(ClipName, direction);
		HandledAnimation.Play(ClipName);
	}

	public virtual void CrossFadeToClip(string ClipName, float fadeLength = 1.0f)
	{
		m_CurrentClipName = ClipName;
		Animation anim = GetComponent<Animation>();
		ResetClip(ClipName, DIRECTION_FORWARD);
		anim.CrossFade(ClipName, fadeLength);
	}

	/// <summary>
	/// Unlike CrossFadeToClip, this leaves the clip's speed and time as they are.
	/// </summary>
	public virtual void CrossFadeToClip2(string ClipName)
	{
		m_CurrentClipName = ClipName;
		GetComponent<Animation>().CrossFade(ClipName);
	}

	public virtual void CrossFadeToClip2(string ClipName, float fTime)
	{
		m_CurrentClipName = ClipName;
		GetComponent<Animation>().CrossFade(ClipName, fTime);
	}

	private void ResetClip(string ClipName, float direction)
	{
		Animation anim = GetComponent<Animation>();
		AnimationState state = anim[ClipName];

		// Example: direction −1, original speed 1 and multiplier 2 give speed −2, and time is set
		// to the clip length.
		state.speed = direction * GetClipOriginalSpeed(ClipName) * ClipsSpeedMultiplier;
		m_CurrentClipsDirections[ClipName] = direction;

		if(direction == DIRECTION_FORWARD)
			state.time = 0.0f;
		else
			state.time = state.clip.length;

		anim.gameObject.SampleAnimation(state.clip, state.time);
	}

	/// <summary>
	/// The time is normalized: 0.5 on a 4 s clip samples at 2 s.
	/// </summary>
	public void Sample(string ClipName, float fNormalizedTime)
	{
		if(ClipName == null)
			return;

		Animation anim = GetComponent<Animation>();
		anim.gameObject.SampleAnimation(anim[ClipName].clip, fNormalizedTime * anim[ClipName].length);
	}

	private void ResetClipSpeed(string ClipName)
	{
		GetComponent<Animation>()[ClipName].speed = GetClipOriginalSpeed(ClipName) * ClipsSpeedMultiplier;
	}

	/// <summary>
	/// Plays ClipName as it is, with no time or speed reset, and only when some current clip name
	/// is set.
	/// </summary>
	public void ContinueClip(string ClipName)
	{
		if(m_CurrentClipName != string.Empty)
			GetComponent<Animation>().Play(ClipName);
	}

	public void ContinueCurrentClip()
	{
		ContinueClip(m_CurrentClipName);
	}

	public void StopAllClips()
	{
		StopAnimation();
	}

	public void StopAnimation()
	{
		GetComponent<Animation>().Stop();
	}

	public bool IsPlaying()
	{
		Animation anim = GetComponent<Animation>();
		return m_CurrentClipName != string.Empty && anim.IsPlaying(m_CurrentClipName);
	}

	public bool IsClipPlaying(string ClipName)
	{
		return GetComponent<Animation>().IsPlaying(ClipName);
	}

	/// <summary>
	/// The new speed is rebuilt from the original speed, not the current one. Example: original 1,
	/// multiplier 2, direction +1 gives speed −2 and direction −1. TryGetValue writes 0 on a miss,
	/// so for a name not recorded in Awake both direction and speed end up 0.
	/// </summary>
	public void InvertClipDirection(string ClipName, bool timeReset)
	{
		Animation anim = GetComponent<Animation>();

		float direction = DIRECTION_FORWARD;
		m_CurrentClipsDirections.TryGetValue(ClipName, out direction);

		float speed = 0.0f;
		m_OriginalSpeeds.TryGetValue(ClipName, out speed);

		speed = speed * direction * -ClipsSpeedMultiplier;
		direction = -direction;

		m_CurrentClipsDirections[ClipName] = direction;
		anim[ClipName].speed = speed;

		if(!timeReset)
			return;

		if(IsClipDirectionForward(ClipName))
			anim[ClipName].time = 0.0f;
		else if(IsClipDirectionBackward(ClipName))
			anim[ClipName].time = anim[ClipName].clip.length;
	}

	/// <summary>
	/// An unrecorded name reads as 0, so it is neither forward nor backward.
	/// </summary>
	public bool IsClipDirectionForward(string ClipName)
	{
		float direction;
		m_CurrentClipsDirections.TryGetValue(ClipName, out direction);
		return direction == DIRECTION_FORWARD;
	}

	public bool IsClipDirectionBackward(string ClipName)
	{
		float direction;
		m_CurrentClipsDirections.TryGetValue(ClipName, out direction);
		return direction == DIRECTION_BACKWARD;
	}

	/// <summary>
	/// Keeps the current speed's magnitude, including 0 while paused. The current clip must be in
	/// the dictionary, or the indexer throws.
	/// </summary>
	public void InvertPlayingClipDirection()
	{
		Animation anim = GetComponent<Animation>();
		float speed = Mathf.Abs(anim[m_CurrentClipName].speed);
		float direction = -m_CurrentClipsDirections[m_CurrentClipName];
		m_CurrentClipsDirections[m_CurrentClipName] = direction;
		anim[m_CurrentClipName].speed = direction * speed;
	}

	public void InvertClipExcludingTimeReset(string ClipName)
	{
		InvertClipDirection(ClipName, false);
	}

	public void InvertClipIncludingTimeReset(string ClipName)
	{
		InvertClipDirection(ClipName, true);
	}

	public void BuildOnFinishedEvent(string ClipName, string FunctionName, float fNormalizedTime = 1.0f)
	{
		AddClipEvent(ClipName, FunctionName, fNormalizedTime);
	}

	public void BuildOnStartedEvent(string ClipName, string FunctionName, float fNormalizedTime = 0.0f)
	{
		AddClipEvent(ClipName, FunctionName, fNormalizedTime);
	}

	/// <summary>
	/// A missing clip is ignored. ClampForever makes the clip hold its last frame, and the time is
	/// normalized: 0.25 on a 2 s clip puts the event at 0.5 s.
	/// </summary>
	private void AddClipEvent(string ClipName, string FunctionName, float fNormalizedTime)
	{
		AnimationClip clip = GetComponent<Animation>().GetClip(ClipName);
		if(clip == null)
			return;

		AnimationEvent animEvent = new AnimationEvent();
		animEvent.functionName = FunctionName;
		animEvent.time = fNormalizedTime * clip.length;
		clip.wrapMode = WrapMode.ClampForever;
		clip.AddEvent(animEvent);
	}

	public float GetClipOriginalSpeed(string ClipName)
	{
		float speed = 0.0f;
		m_OriginalSpeeds.TryGetValue(ClipName, out speed);
		return speed;
	}
}
