/*
 * Keeps one loader alive: the first instance to wake becomes Instance, and any later instance
 * destroys itself. SwapTextures gathers each distinct material that has a main texture from all
 * renderers. LoadTexture reads an image file from streaming assets into a new texture and stores
 * it on the given TextureInfo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class AsyncTextureLoader : MonoBehaviour, ITextureLoader {

	public class TextureInfo
	{
		public string name;
		public Texture2D tex;
		public Material mat;
	}

	public static readonly string PNG_PATH = Application.streamingAssetsPath + "/pngs/";
	
	public static AsyncTextureLoader Instance = null;
	
	/// <summary>
	/// Static, so it outlives any single instance; once it is set, each later instance removes
	/// itself in Awake.
	/// </summary>
	private static bool exists = false;

	bool secondPass = false;

	List<Material> materials = new List<Material>();

	void Awake()
	{
		if(exists)
		{
			Destroy(this);
			return;
		}
		
		exists = true;
		Instance = this;
	}
	
	void Start()
	{

	}

	void OnLevelWasLoaded(int number)
	{
	}

	public void OnLevelWasUnloaded()
	{

	}
	
	IEnumerator SwapTextures()
	{
		// Resources.FindObjectsOfTypeAll also returns inactive renderers and renderers held by
		// assets.
		Renderer[] renderers = (Renderer[])UnityEngine.Resources.FindObjectsOfTypeAll(typeof(Renderer));

		materials = new List<Material>();
		// The Contains check keeps a material shared by several renderers from being listed twice.
		foreach(Renderer ren in renderers)
		foreach(Material mat in ren.sharedMaterials)
		if(mat != null && !materials.Contains(mat) && mat.HasProperty("_MainTex") && mat.mainTexture)
			materials.Add(mat);
		yield return 0;

		if(!secondPass)
		{
			secondPass = true;
		}
	}

	public IEnumerator LoadTextureIntoMaterial(TextureInfo mi)
	{
		yield return 0;
	}

	public void ShrinkTexture(Texture2D texture)
	{

	}

	IEnumerator LoadTexture(TextureInfo ti)
	{
		yield return 0;

		string textureName = ti.name;
		if(DebuggerLog.TextureLoader)
			Debug.Log("Texture: " + textureName + " loading begins");

		string url = Path.Combine(Application.streamingAssetsPath, textureName + ".png1");
		
		// Starts at 4x4; LoadImageIntoTexture resizes it to the image's own dimensions.
		Texture2D texture = new Texture2D(4, 4, TextureFormat.RGBA32, false);
		WWW www = new WWW("file:///" + url);
		while (!www.isDone) yield return 0;
		www.LoadImageIntoTexture(texture);
		texture.name = textureName;
		if(DebuggerLog.TextureLoader)
		    Debug.Log("Texture: " + textureName + " loaded successfully");
		
		ti.tex = texture;
	}
}
