/*
 * Holds settings for exporting a model: a public flag, a scene name, a main object and a set of
 * animation objects.
 */
using System;
using System.Windows.Forms;
using MiniJSON;
using UnityEngine;
using UnityEditor;

public class PSMModelExport : ScriptableObject {
	public bool publicModel = false;
	public string sceneName;
	public UnityEngine.Object main;
	public UnityEngine.Object[] anims;
}
