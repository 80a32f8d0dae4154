/*
 * Holds settings for exporting textures: a public flag, a scene name and the textures.
 */
using MiniJSON;
using UnityEngine;
using UnityEditor;
using Ionic.Zip;

public class PSMTextureExport : ScriptableObject
{
    public bool publicTexture = false;
    public string sceneName;
    public Texture2D[] textures;
}
