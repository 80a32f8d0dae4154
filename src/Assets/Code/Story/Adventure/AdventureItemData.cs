using System;
using UnityEngine;

/// <summary>
/// Adventure item external data type.
/// </summary>
public enum AdventureItemDataType
{
	Item,
	NPC
}

/// <summary>
/// Adventure item data flags.
/// </summary>
[Flags]
public enum AdventureItemDataFlags
{
	/// <summary>
	/// Default means no bits set. External is a single bit, so it can be combined with later flags.
	/// </summary>
	Default = 0,
	External = 1
}
