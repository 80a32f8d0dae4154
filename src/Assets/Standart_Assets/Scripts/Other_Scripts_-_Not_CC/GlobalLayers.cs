/*
 * Named Unity layer indices shared across scripts as read-only constants.
 */
using UnityEngine;

public static class GlobalLayers
{
	public static readonly int
		Default = 0,
		TransparentFX = 1,
		IgnoreRaycast = 2,
		Water = 4,
		Graphics2D = 8,
		Graphics3D = 9,
		GUI = 10,
		PausedGUI = 11,
		Path = 12,
		Property = 13;
}
