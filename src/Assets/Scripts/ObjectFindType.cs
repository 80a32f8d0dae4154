/*
 * Byte-sized flag set of searchable object kinds; Any sets all eight bits.
 */
using System;

[Flags]
public enum ObjectFindType : byte
{
	None = 0,
	Item = 1,
	SceneGameObject = 2,
	Model = 4,
	Any = byte.MaxValue
}
