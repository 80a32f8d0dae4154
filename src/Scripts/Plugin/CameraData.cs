/*
 * Serializable data pairing a camera with layer masks, each with a distance that defaults to
 * infinity.
 */
using UnityEngine;

[System.Serializable]
public class LayerData
{
	public LayerMask layerMask;
	public float distance = float.PositiveInfinity;
}

[System.Serializable]
public class CameraData
{
	public Camera camera;
	public LayerData[] layerData;
}
