// Part of the Unity engine stand-in: the legacy Animation component (named clips played as AnimationStates).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	public sealed class Animation : Behaviour, IEnumerable
	{
		[SerializeField] AnimationClip defaultClip;
		[SerializeField] bool autoPlay = true;
		[SerializeField] WrapMode defaultWrapMode;
		List<AnimationState> states = new List<AnimationState>();
		List<AnimationState> queue = new List<AnimationState>();
		bool autoPlayChecked;

		public AnimationClip clip { get { return defaultClip; } set { defaultClip = value; } }
		public bool playAutomatically { get { return autoPlay; } set { autoPlay = value; } }
		public WrapMode wrapMode { get { return defaultWrapMode; } set { defaultWrapMode = value; } }

		public AnimationState this[string name] { get { AutoPlay(); return Find(name); } }

		public bool isPlaying { get { AutoPlay(); return states.Exists(s => s.enabled); } }
		public bool IsPlaying(string name) { AutoPlay(); AnimationState s = Find(name); return s != null && s.enabled; }

		public IEnumerator GetEnumerator() { AutoPlay(); Find(null); return states.ToArray().GetEnumerator(); }

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = states.Find(x => x.name == newName);
			if (s != null) states.Remove(s);
			states.Add(new AnimationState(this, clip, newName));
		}

		public AnimationClip GetClip(string name) { AnimationState s = Find(name); return s != null ? s.clip : null; }
		public int GetClipCount() { Find(null); return states.Count; }

		public bool Play()
		{
			Find(null);
			AnimationState s = defaultClip != null ? states.Find(x => x.clip == defaultClip) : null;
			return s != null && Play(s.name, PlayMode.StopSameLayer);
		}
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		public bool Play(string animation, PlayMode mode)
		{
			autoPlayChecked = true;
			AnimationState target = Find(animation);
			if (target == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState s in states)
				if (s != target && (mode == PlayMode.StopAll || s.layer == target.layer)) s.Stop();
			queue.Remove(target);
			// As in Unity, a state that is already playing is not rewound (Rewind does that).
			if (!target.enabled) target.time = 0f;
			target.Start();
			return true;
		}

		// Fading is not modelled: a cross-fade switches at once (the target gets full weight).
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

		public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
		public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }

		// Adds the state to the mix with the given weight without rewinding it; as in Unity, a state blended to
		// weight 0 stays enabled and its time runs on.
		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			autoPlayChecked = true;
			AnimationState s = Find(animation);
			if (s == null) return;
			// The weight is set at once and fadeLength is ignored, unlike Unity, which moves the
			// weight to the target over fadeLength seconds.
			s.weight = targetWeight;
			if (!s.enabled) s.Resume();
		}

		public AnimationState CrossFadeQueued(string animation) { return CrossFadeQueued(animation, 0.3f); }

		// The queued state starts when no other state of its layer plays any more.
		public AnimationState CrossFadeQueued(string animation, float fadeLength)
		{
			autoPlayChecked = true;
			AnimationState s = Find(animation);
			if (s == null) return null;
			if (!Blocked(s)) Play(animation);
			else if (!queue.Contains(s)) queue.Add(s);
			// The state itself is queued and returned, unlike Unity, which returns a new queued
			// copy of the state.
			return s;
		}

		public void Stop() { autoPlayChecked = true; queue.Clear(); foreach (AnimationState s in states) s.Stop(); }

		public void Stop(string name)
		{
			autoPlayChecked = true;
			AnimationState s = Find(name);
			if (s != null) { s.Stop(); queue.Remove(s); }
		}

		public void Rewind() { foreach (AnimationState s in states) s.time = 0f; }
		public void Rewind(string name) { AnimationState s = Find(name); if (s != null) s.time = 0f; }

		// Applies the enabled states to the object at their current time.
		public void Sample()
		{
			AutoPlay();
			foreach (AnimationState s in states) if (s.enabled && s.clip != null) s.clip.SampleAnimation(gameObject, s.time);
		}

		AnimationState Find(string name)
		{
			if (defaultClip != null && !states.Exists(s => s.clip == defaultClip)) states.Add(new AnimationState(this, defaultClip, defaultClip.name));
			return name == null ? null : states.Find(s => s.name == name);
		}

		bool Blocked(AnimationState s) { return states.Exists(x => x.enabled && x.layer == s.layer); }

		void AutoPlay()
		{
			if (autoPlayChecked || owner == null || !owner.activeInHierarchy) return;
			autoPlayChecked = true;
			if (autoPlay && defaultClip != null && enabled) Play();
		}

		internal override void EngineLateUpdate(float deltaTime)
		{
			AutoPlay();
			// Only the states' times and events run here: no clip value is applied to the object,
			// unlike Unity, which animates the object each frame.
			foreach (AnimationState s in states.ToArray()) if (s.enabled) s.Advance(deltaTime);
			while (queue.Count > 0 && !Blocked(queue[0]))
			{
				AnimationState next = queue[0];
				queue.RemoveAt(0);
				Play(next.name);
			}
		}

		// Each copy gets its own states over the same clips.
		internal override void CopyTo(Component copy, Func<object, object> remap)
		{
			Animation a = (Animation)copy;
			a.defaultClip = defaultClip;
			a.autoPlay = autoPlay;
			a.defaultWrapMode = defaultWrapMode;
			a.states = states.ConvertAll(s => s.CopyFor(a));
			a.queue = queue.ConvertAll(q => a.states[states.IndexOf(q)]);
			a.autoPlayChecked = false;
			a.enabled = enabled;
		}
	}
}
