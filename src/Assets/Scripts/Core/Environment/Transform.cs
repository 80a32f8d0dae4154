using System;
using UnityEngine;

namespace Violett.Core.Environment
{
	[Flags]
	public enum TransformFlags : byte
	{
		Default = 0x0,
		Position = 0x1,
		Rotation = 0x2,
		Scale = 0x4,
		LocalSpace = 8,
		/// <summary>
		/// These names reuse the same bits as the four flags above, so they add no new flags.
		/// </summary>
		HasPosition = Position, HasRotation = Rotation, HasScale = Scale, IsLocalSpace = LocalSpace
	}

	public enum WalkRotationMode : byte
	{
		None,
		Quaternion,
		ToObject,
		ToGameObject
	}
}
