/*
 * Holds subtitle text assets, sprite texts and a camera, with no behaviour of its own.
 */
using UnityEngine;

public class Subtitles : MonoBehaviour {

	public TextAsset[] subtitles;
	public SpriteText[] texts;
	public Camera cam;
}
