// Part of the Unity engine stand-in: RuntimeAnimatorController, here a plain list of states loaded as data.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		/// <summary>Host-side, not Unity API: the controller's states; the first is the default state.</summary>
		public List<AnimatorControllerState> states = new List<AnimatorControllerState>();

		internal AnimatorControllerState Find(string name) { return states.Find(s => s.name == name); }
	}

	/// <summary>Host-side, not Unity API: one state of a plain animator controller.</summary>
	[Serializable]
	public class AnimatorControllerState
	{
		/// <summary>The state's name (GetCurrentAnimatorStateInfo(0).nameHash).</summary>
		public string name = "";
		/// <summary>The state's tag (IsTag).</summary>
		public string tag = "";
		/// <summary>The state is entered when all of these hold (none: it is entered only as a next or default state).</summary>
		public List<AnimatorControllerCondition> conditions = new List<AnimatorControllerCondition>();
		/// <summary>Names or tags of the states it may be entered from by its conditions (empty: from any state).</summary>
		public List<string> from = new List<string>();
		/// <summary>Length in seconds (normalizedTime = time / length).</summary>
		public float length = 1f;
		/// <summary>A looping state plays until another state's conditions take over; a non-looping one then goes to next.</summary>
		public bool loop;
		/// <summary>Where a non-looping state goes when its time ends (empty: the first, default state).</summary>
		public string next = "";
		/// <summary>Root motion: velocity in units per second, local to the object (rotated by its rotation).</summary>
		public Vector3 rootVelocity;
		/// <summary>Root motion: turn in degrees per second about the object's local axes (Euler angles).</summary>
		public Vector3 rootAngularVelocity;

		internal bool Accepts(AnimatorControllerState current)
		{
			return from == null || from.Count == 0 || current == null || from.Contains(current.name) || from.Contains(current.tag);
		}
	}

	/// <summary>Host-side, not Unity API: a test of one animator parameter.</summary>
	[Serializable]
	public class AnimatorControllerCondition
	{
		/// <summary>The parameter's name.</summary>
		public string parameter = "";
		/// <summary>One of If, IfNot (bool), Greater, Less, Equals, NotEqual (compared with threshold).</summary>
		public string mode = "Equals";
		/// <summary>The value compared with (bools and ints are held as numbers).</summary>
		public float threshold;

		internal bool Holds(float value)
		{
			switch (mode)
			{
				case "If": return value != 0f;
				case "IfNot": return value == 0f;
				case "Greater": return value > threshold;
				case "Less": return value < threshold;
				case "NotEqual": return value != threshold;
				default: return value == threshold;
			}
		}
	}
}
