/*
 * Asset record naming a scene, an export file name, and a set of text assets.
 */
using UnityEngine;

public class CutsceneAsset : ScriptableObject
{
	public string sceneName;
	public string exportedFileName;
	public TextAsset[] objects;
}
