// Part of the Unity engine stand-in: Animator (parameters and a plain state machine from RuntimeAnimatorController data), AnimatorStateInfo, Avatar.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		const string LayerName = "Base Layer.";

		[SerializeField] RuntimeAnimatorController controller;
		[SerializeField] Avatar avatarAsset;
		[SerializeField] bool rootMotion = true;
		[SerializeField] float playbackSpeed = 1f;
		[SerializeField] bool feet;
		Dictionary<int, float> parameters = new Dictionary<int, float>();
		AnimatorControllerState current, next;
		float stateTime;
		Vector3 moved;
		Quaternion turned = Quaternion.identity, root = Quaternion.identity;
		bool rootSet;

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return controller; }
			set { controller = value; current = next = null; stateTime = 0f; }
		}

		public Avatar avatar { get { return avatarAsset; } set { avatarAsset = value; } }
		public float speed { get { return playbackSpeed; } set { playbackSpeed = value; } }
		public bool stabilizeFeet { get { return feet; } set { feet = value; } }
		public Vector3 deltaPosition { get { return moved; } }

		public Quaternion rootRotation
		{
			get { return rootSet ? root : transform.rotation; }
			set { root = value; rootSet = true; }
		}

		// Unity's hash of a name: its CRC-32.
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			return unchecked((int)~crc);
		}

		// Ints and bools are held as numbers, as the conditions compare them.
		public void SetFloat(string name, float value) { parameters[StringToHash(name)] = value; }
		public void SetFloat(int id, float value) { parameters[id] = value; }

		public void SetFloat(int id, float value, float dampTime, float deltaTime)
		{
			float now = GetFloat(id);
			parameters[id] = dampTime > 0f ? now + (value - now) * Math.Min(1f, deltaTime / dampTime) : value;
		}

		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public float GetFloat(int id) { float v; return parameters.TryGetValue(id, out v) ? v : 0f; }
		public void SetInteger(string name, int value) { parameters[StringToHash(name)] = value; }
		public void SetInteger(int id, int value) { parameters[id] = value; }
		public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value ? 1f : 0f; }
		public void SetBool(int id, bool value) { parameters[id] = value ? 1f : 0f; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(current, stateTime); }
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(next, 0f); }
		public bool IsInTransition(int layerIndex) { return next != null; }

		// One step of the plain state machine: a pending transition completes (it shows as "next" for one
		// frame), the current state's time runs, the first other state whose conditions hold (and that may be
		// entered from the current one) becomes next, else an ended non-looping state goes to its next state.
		// Then root motion: OnAnimatorMove if a script has it, else (rootMotion set) it moves the transform.
		internal override void EngineLateUpdate(float deltaTime)
		{
			moved = Vector3.zero;
			turned = Quaternion.identity;
			rootSet = false;
			if (controller == null || controller.states == null || controller.states.Count == 0) return;
			float step = deltaTime * playbackSpeed;
			if (current == null) { current = controller.states[0]; stateTime = 0f; }
			else if (next != null) { current = next; next = null; stateTime = step; }
			else stateTime += step;

			foreach (AnimatorControllerState s in controller.states)
				if (s != current && s.conditions != null && s.conditions.Count > 0 && s.Accepts(current) && s.conditions.TrueForAll(c => c.Holds(GetFloat(c.parameter))))
				{
					next = s;
					break;
				}
			if (next == null && !current.loop && stateTime >= current.length)
			{
				AnimatorControllerState target = controller.Find(current.next) ?? controller.states[0];
				if (target == current) stateTime -= Math.Max(current.length, 0f);
				else next = target;
			}

			moved = transform.rotation * (current.rootVelocity * step);
			turned = Quaternion.Euler(current.rootAngularVelocity * step);
			root = transform.rotation * turned;
			rootSet = true;
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
				if (EngineHost.HasMessage(b, "OnAnimatorMove"))
				{
					gameObject.SendMessage("OnAnimatorMove", SendMessageOptions.DontRequireReceiver);
					return;
				}
			if (rootMotion)
			{
				transform.position += moved;
				transform.rotation = root;
			}
		}

		internal override void CopyTo(Component copy, Func<object, object> remap)
		{
			Animator a = (Animator)copy;
			a.controller = controller;
			a.avatarAsset = avatarAsset;
			a.rootMotion = rootMotion;
			a.playbackSpeed = playbackSpeed;
			a.feet = feet;
			a.parameters = new Dictionary<int, float>(parameters);
			a.enabled = enabled;
		}

		internal static int NameHash(string stateName) { return StringToHash(LayerName + stateName); }
	}

	public struct AnimatorStateInfo
	{
		readonly string stateName, stateTag;
		readonly float time, stateLength;
		readonly bool looping;

		internal AnimatorStateInfo(AnimatorControllerState state, float time)
		{
			stateName = state != null ? state.name : null;
			stateTag = state != null ? state.tag : null;
			this.time = time;
			stateLength = state != null ? state.length : 0f;
			looping = state != null && state.loop;
		}

		public int nameHash { get { return stateName == null ? 0 : Animator.NameHash(stateName); } }
		public float normalizedTime { get { return stateLength > 0f ? time / stateLength : 0f; } }
		public float length { get { return stateLength; } }
		public bool loop { get { return looping; } }

		public bool IsTag(string tag) { return stateTag != null && tag == stateTag; }
	}

	public class Avatar : Object
	{
		internal Avatar() { }

		public bool isValid { get { return true; } }

		/// <summary>Host-side, not Unity API: makes an avatar (always valid) of the given name.</summary>
		public static Avatar CreatePlaceholder(string name) { return new Avatar { name = name }; }
	}
}
