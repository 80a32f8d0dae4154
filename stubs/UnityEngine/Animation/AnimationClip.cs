// Part of the Unity engine stand-in: AnimationClip (a named length with events; it animates nothing) and AnimationEvent.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> eventList = new List<AnimationEvent>();

		public float length { get; private set; }
		public WrapMode wrapMode { get; set; }

		public void AddEvent(AnimationEvent evt)
		{
			int i = eventList.FindIndex(e => e.time > evt.time);
			eventList.Insert(i < 0 ? eventList.Count : i, evt);
		}

		// Nothing is animated.
		public void SampleAnimation(GameObject go, float time) { }

		/// <summary>Host-side, not Unity API: makes a clip of the given name and length in seconds.</summary>
		public static AnimationClip CreatePlaceholder(string name, float length, WrapMode wrapMode = WrapMode.Default)
		{
			return new AnimationClip { name = name, length = length, wrapMode = wrapMode };
		}
	}

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName = "";
		public int intParameter;
		public float floatParameter;
		public string stringParameter = "";

		// Sends the event as Unity does: a receiver whose method takes an AnimationEvent gets the event,
		// one that takes an int, float or string gets that parameter of the event, any other gets no argument.
		internal void Send(GameObject target)
		{
			if (string.IsNullOrEmpty(functionName)) return;
			foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>())
				if (!b.destroyed && EngineHost.HasMessage(b, functionName))
				{
					object arg = Argument(b.GetType());
					EngineHost.CallMessage(b, functionName, arg, arg != null);
				}
		}

		object Argument(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == functionName && m.GetParameters().Length == 1)
					{
						Type p = m.GetParameters()[0].ParameterType;
						return p == typeof(AnimationEvent) ? this : p == typeof(int) ? intParameter : p == typeof(float) ? floatParameter : p == typeof(string) ? (object)stringParameter : null;
					}
			return null;
		}
	}
}
