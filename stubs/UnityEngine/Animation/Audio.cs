// Part of the Unity engine stand-in: AudioSource, AudioClip and AudioListener (timing only, no sound output).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		/// <summary>Host-side, not Unity API: makes a silent clip of the given name and length in seconds.</summary>
		public static AudioClip CreatePlaceholder(string name, float length) { return new AudioClip { name = name, length = length }; }
	}

	public sealed class AudioSource : Behaviour
	{
		[SerializeField] AudioClip source;
		[SerializeField] float sourceVolume = 1f, sourcePitch = 1f;
		[SerializeField] bool looping, muted, autoPlay = true;
		float position;
		bool playing, paused, autoPlayChecked;
		// Seconds left of each PlayOneShot still sounding.
		List<float> oneShots = new List<float>();

		public AudioClip clip { get { return source; } set { source = value; } }
		public float volume { get { return sourceVolume; } set { sourceVolume = Math.Max(0f, Math.Min(1f, value)); } }
		public float pitch { get { return sourcePitch; } set { sourcePitch = value; } }
		public bool loop { get { return looping; } set { looping = value; } }
		public bool mute { get { return muted; } set { muted = value; } }
		public bool playOnAwake { get { return autoPlay; } set { autoPlay = value; } }
		public float time { get { return position; } set { position = Math.Max(0f, value); } }
		public bool isPlaying { get { AutoPlay(); return (playing && !paused) || oneShots.Count > 0; } }

		// As in Unity 4, Play after Pause resumes where it paused.
		public void Play()
		{
			autoPlayChecked = true;
			if (!paused) position = 0f;
			paused = false;
			playing = source != null;
		}

		public void Stop() { autoPlayChecked = true; playing = paused = false; position = 0f; oneShots.Clear(); }
		public void Pause() { autoPlayChecked = true; if (playing) paused = true; }

		/// <summary>
		/// volumeScale is ignored here; in Unity it scales the volume of this one shot.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { PlayOneShot(clip); }

		public void PlayOneShot(AudioClip clip)
		{
			autoPlayChecked = true;
			if (clip != null) oneShots.Add(sourcePitch == 0f ? float.PositiveInfinity : clip.length / Math.Abs(sourcePitch));
		}

		void AutoPlay()
		{
			if (autoPlayChecked || owner == null || !owner.activeInHierarchy || !enabled) return;
			autoPlayChecked = true;
			if (autoPlay && source != null) Play();
		}

		internal override void EngineUpdate(float deltaTime)
		{
			AutoPlay();
			if (AudioListener.pause) return;
			for (int i = oneShots.Count - 1; i >= 0; i--)
				if ((oneShots[i] -= deltaTime) <= 0f) oneShots.RemoveAt(i);
			if (!playing || paused) return;
			if (source == null) { playing = false; return; }
			position += deltaTime * Math.Abs(sourcePitch);
			if (position < source.length) return;
			if (looping && source.length > 0f) position %= source.length;
			else { playing = false; position = 0f; }
		}
	}

	public sealed class AudioListener : Behaviour
	{
		static float listenerVolume = 1f;

		public static float volume { get { return listenerVolume; } set { listenerVolume = value; } }
		public static bool pause { get; set; }

		internal static void Reset() { listenerVolume = 1f; pause = false; }
	}
}
