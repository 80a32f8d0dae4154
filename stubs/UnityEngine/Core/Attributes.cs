// Unity engine stand-in: the attributes that scripts put on their classes and fields.
using System;

namespace UnityEngine
{
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}

	public class TrackedReference
	{
		/// <summary>
		/// Tests only for null; Unity also gives false once the engine object is gone.
		/// </summary>
		public static implicit operator bool(TrackedReference exists) { return !ReferenceEquals(exists, null); }
	}
}
