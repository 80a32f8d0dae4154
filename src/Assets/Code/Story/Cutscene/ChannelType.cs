using System;
using UnityEngine;

/// <summary>
/// CHANNEL TYPE
/// </summary>
[Serializable]
[Flags]
public enum ChannelType
{
	Scale = 1, 
	Shade = 2,
	Normal = 4,
	Zoom = 8,
	/// <summary>
	/// None is its own bit, 16, not 0, so a value with no bits set matches no named member.
	/// </summary>
	None = 16
}
