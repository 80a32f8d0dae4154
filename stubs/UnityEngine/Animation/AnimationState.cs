// Part of the Unity engine stand-in: AnimationState, one clip's playback state inside a legacy Animation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationState : TrackedReference
	{
		readonly Animation owner;
		float stateTime, stateSpeed = 1f;
		WrapMode stateWrap;
		bool wrapSet, isEnabled, fromStart;

		internal AnimationState(Animation owner, AnimationClip clip, string name)
		{
			this.owner = owner;
			this.clip = clip;
			this.name = name;
		}

		public AnimationClip clip { get; private set; }
		public string name { get; set; }
		/// <summary>
		/// Weight and blendMode are only stored here and nothing is mixed from them, unlike Unity,
		/// which blends the states' animated values by them.
		/// </summary>
		public float weight { get; set; }
		public int layer { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public float speed { get { return stateSpeed; } set { stateSpeed = value; } }
		public float time { get { return stateTime; } set { stateTime = value; fromStart = false; } }
		public float normalizedTime { get { return length > 0f ? stateTime / length : 0f; } set { time = value * length; } }

		// Unset (Default) falls back to the clip's wrap mode, then to the Animation's.
		public WrapMode wrapMode
		{
			get { return wrapSet ? stateWrap : clip != null ? clip.wrapMode : WrapMode.Default; }
			set { stateWrap = value; wrapSet = true; }
		}

		public bool enabled
		{
			get { return isEnabled; }
			set { if (value && !isEnabled) fromStart = stateTime == 0f; isEnabled = value; }
		}

		WrapMode EffectiveWrap
		{
			get
			{
				WrapMode m = wrapMode;
				if (m == WrapMode.Default && owner != null) m = owner.wrapMode;
				return m == WrapMode.Default ? WrapMode.Once : m;
			}
		}

		internal void Start() { weight = 1f; enabled = true; }
		internal void Resume() { enabled = true; }
		internal void Stop() { isEnabled = false; stateTime = 0f; }

		internal AnimationState CopyFor(Animation animation)
		{
			AnimationState s = new AnimationState(animation, clip, name);
			s.stateTime = stateTime; s.stateSpeed = stateSpeed; s.stateWrap = stateWrap; s.wrapSet = wrapSet;
			s.isEnabled = isEnabled; s.fromStart = fromStart;
			s.weight = weight; s.layer = layer; s.blendMode = blendMode;
			return s;
		}

		// Advances the time (kept unwrapped for Loop, PingPong and ClampForever, as in Unity), sends the
		// events whose time was passed, and stops a Once state at its end (rewound to 0).
		internal void Advance(float deltaTime)
		{
			float before = stateTime;
			bool inclusive = fromStart;
			stateTime += deltaTime * stateSpeed;
			fromStart = false;
			SendEvents(before, stateTime, inclusive);
			if (!isEnabled || EffectiveWrap != WrapMode.Once) return;
			if (stateSpeed >= 0f ? stateTime >= length : stateTime <= 0f) Stop();
		}

		void SendEvents(float from, float to, bool inclusive)
		{
			if (clip == null || owner == null || clip.eventList.Count == 0) return;
			float lo = Math.Min(from, to), hi = Math.Max(from, to), len = length;
			WrapMode mode = EffectiveWrap;
			float period = len <= 0f ? 0f : mode == WrapMode.Loop ? len : mode == WrapMode.PingPong ? 2f * len : 0f;
			List<KeyValuePair<float, AnimationEvent>> due = new List<KeyValuePair<float, AnimationEvent>>();
			foreach (AnimationEvent e in clip.eventList)
			{
				List<float> offsets = new List<float> { e.time };
				if (mode == WrapMode.PingPong && e.time > 0f && e.time < len) offsets.Add(2f * len - e.time);
				foreach (float o in offsets)
				{
					float x = period > 0f ? o + (float)Math.Ceiling((lo - o) / period) * period : o;
					for (int n = 0; x <= hi && n < 1000; n++, x += period)
					{
						if (x > lo || (inclusive && x == lo)) due.Add(new KeyValuePair<float, AnimationEvent>(x, e));
						if (period <= 0f) break;
					}
				}
			}
			due.Sort((a, b) => to >= from ? a.Key.CompareTo(b.Key) : b.Key.CompareTo(a.Key));
			foreach (KeyValuePair<float, AnimationEvent> d in due)
				if (owner.gameObject != null) d.Value.Send(owner.gameObject);
		}
	}
}
