/*
 * Single-instance texture loader: the first instance to wake becomes Instance, and any later one
 * destroys itself. SwapTextures returns at once in the SceneLoader scene, and LoadTexture always
 * reports false.
 */
using UnityEngine;

public class TextureLoader : MonoBehaviour, ITextureLoader {	
	
	public static readonly string PNG_PATH = Application.streamingAssetsPath + "/pngs/"; 

	public static TextureLoader Instance = null;
	
	private static bool exists = false;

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

	void SwapTextures()
	{
		if(Application.loadedLevelName == "SceneLoader")
			return;
	}

	public void EndTextureLoading()
	{
	}

	public void LoadTextureIntoMaterial(Material material)
	{

	}

	public void ShrinkTexture(Texture2D texture)
	{
		
	}

	bool LoadTexture(string textureName, Texture2D texture)
	{
		return false;
	}
}
