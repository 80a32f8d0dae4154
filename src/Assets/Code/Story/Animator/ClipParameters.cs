using System;

/// <summary>
/// Clip parameters.
/// </summary>
[Flags]
public enum ClipParameters
{
	/// <summary>
	/// Each member is a single bit, so several parameters combine in one value. LastOne, 1024, is
	/// the highest bit.
	/// </summary>
	None = 0,
	Start = 1,
	NormalizedStart = 2,
	Length = 4,
	NormalizedLength = 8,
	Speed = 16,
	WrapMode = 32,
	BlendMode = 64,
	PlayMode = 128,
	TransitionTime = 256,
	BlendWeight = 512,
	LastOne = 1024
}

/// <summary>
/// Clip sequence finished handler.
/// </summary>
public delegate void ClipSequenceFinishedHandler();
