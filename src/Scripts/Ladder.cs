/*
 * Holds per-ladder settings set in the Inspector: entry, bottom, top and exit transforms, the pick
 * side, integer entry and exit types, a telekinesis duration and a post-ladder walk target, with
 * no logic of its own.
 */
using UnityEngine;

public class Ladder : MonoBehaviour
{
	public enum Side { Left, Right, Telekinesis }

	public bool alignWithLadder;
	public bool align;
	public bool pickAtTop;
	public Side PickSide;
	public Transform entry;
	public Transform bottom, top, exit;
	/// <summary>
	/// Defaults to 5 seconds.
	/// </summary>
	public float TelekinesisTime = 5.0f;

	public int BottomEntryType;
	public int TopEntryType;
	public int BottomExitType;
	public int TopExitType;
	public int layerToActvate;
	public Transform rotation;

	public bool NoOffMeshLink;
	public Transform PostLadderWalk;
}
