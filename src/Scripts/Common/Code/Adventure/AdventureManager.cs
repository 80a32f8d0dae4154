/*
 * Declares the adventure manager as a single MonoBehaviour created on first access to Instance
 * during play. Its GameObject survives scene loads, and its Initialize call loads the adventure
 * asset. The class holds the save version, the power limits, the item and variable dictionaries
 * and the location fields that the other AdventureManager parts read and write. It also holds
 * developer and logging switches read from the command line.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class AdventureManager : MonoBehaviour
{
    public const string MAIN_ADVENTURE_ASSET = "Adventure/Adventure";

    /// <summary>
    /// ReadHeader rejects any save game whose stored version is not this value.
    /// </summary>
    public const int	Version			= 3;
	/// <summary>
	/// Saved and loaded as exactly three bytes.
	/// </summary>
	public		Byte[]	orbs			= new Byte[3];
	public const int	MAX_FLORA 		= 66;
	public const int	MAX_WATER		= 64;
	public const int	MAX_AIR			= 65;
	public static readonly int[] MAX_POWER		= { MAX_FLORA, MAX_WATER, MAX_AIR };
	/// <summary>
	/// 66 + 64 + 65 = 195.
	/// </summary>
	public const int	TOTAL_POWERS	= MAX_FLORA + MAX_WATER + MAX_AIR;
	
	#region Static variables
	private static AdventureManager instance = null;

	[System.NonSerialized]
	public AdventureItemDataAsset adventureAsset;

	
	public float lastVariableAccessTime = 0f;
	#endregion

	public Dictionary<int, AdventureItemData> items;
	public Dictionary<int, AdventureVariable> variables;
	public Dictionary<string, AdventureItemData> itemsByName;
	public Dictionary<string, AdventureVariable> varsByName;

	public Location prevLocation;
	public Location backLocation;
	public Location currentLocation;

	private int _currentSaveGameSlot;
	private GameBinaryReader loadingReader;

	#region Static properties
	/// <summary>
	/// Created on first access; outside play mode this throws instead.
	/// </summary>
	public static AdventureManager Instance 
	{
		get 
		{
			if (instance == null)
			{
				if (!Application.isPlaying)
				{
					throw new Exception("Adventure manager can be instantiate within editor only when playing");
				}

				instance = CreateAdventureManager();
			}

			return instance;
		}
	}

	/// <summary>
	/// Without a cached instance, it searches the scene and returns quietly if none is found.
	/// </summary>
	public static void DestroyManager()
	{
		if (instance == null)
		{
			if (!Application.isPlaying)
			{
				throw new Exception("Adventure manager can be instantiate within editor only when playing");
			}
			
			instance = FindObjectOfType(typeof(AdventureManager)) as AdventureManager;
			if (instance == null)
			{
				return;
			}
		}

		if (DebuggerLog.AdventureManager)
		{
			 Debug.Log("Destroying AdventureManager");
		}

		DestroyImmediate(instance.gameObject);
		instance = null;
	}

	/// <summary>
	/// Debug - dev
	/// </summary>
	private static bool _allowDeveloper = true;
	private static bool _isDeveloper = false;
	private static bool _logMePlenty = false;

	public static bool _ISDEVELOPER
	{
		set { _isDeveloper = value; }
		get { return _isDeveloper; }
	}

	/// <summary>
	/// True only when both the static allow flag and the command-line flag are set.
	/// </summary>
	public static bool IsDeveloper
	{
		get
		{
			return _allowDeveloper && _isDeveloper;
		}
	}

	/// <summary>
	/// If reading the command line throws, both switches fall back to false.
	/// </summary>
	public static void CheckDeveloper()
	{
		try
		{
			_isDeveloper = Environment.CommandLine.Contains("--altanex");
			_logMePlenty = Environment.CommandLine.Contains("--logmeplenty");
		}
		catch
		{
			_isDeveloper = false;
			_logMePlenty = false;
		}

		if(_logMePlenty)
		{
			Debug.Log("Logging enabled");
		}

		if (_logMePlenty)
		{
			DebuggerLog.LogMePlenty();
		}
	}
    #endregion

    /// <summary>
    /// DontDestroyOnLoad keeps the manager across scene changes. A PostProcessGUI object is created
    /// from resources only if none exists yet.
    /// </summary>
    private static AdventureManager CreateAdventureManager()
	{
		GameObject go = new GameObject("AdventureManager", typeof(AdventureManager));
		go.isStatic = true;
		DontDestroyOnLoad(go);
		
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.zero;


		AdventureManager manager = go.GetComponent<AdventureManager>();
		manager.Initialize();
		
		if(GameObject.Find("PostProcessGUI") == null)
		{
			GameObject gui = Instantiate(Resources.Load("PostProcessGUI")) as GameObject;
			gui.name = "PostProcessGUI";
		}

		return manager;
	}

	/// <summary>
	/// Non-null from LoadGame until FinalizeLoading.
	/// </summary>
	public GameBinaryReader LoadingReader 
	{ 
		get { return loadingReader; } 
	}
}
