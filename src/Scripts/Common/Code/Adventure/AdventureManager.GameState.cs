/*
 * Keeps the adventure's runtime state and saves and restores it: item and integer-variable lookups
 * by id or name, typed properties over the reserved variables whose ids the adventure asset
 * supplies, the player's inventory, and binary save games. Initialize loads a clone of the
 * adventure asset and builds the lookup dictionaries that all getters and setters read. Saving
 * runs Write into a memory stream, then hands the bytes to the platform. Loading is split into
 * steps that must run in order: LoadGame reads the header and keeps the reader in loadingReader,
 * ContinueLoad restores the asset and inventory, and FinalizeLoading closes the reader.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;

#region GameManager extentsion
public partial class AdventureManager
{
    #region Requests
    /// <summary>
    /// Returns null for an unknown id and logs a warning only when manager logging is on.
    /// </summary>
    public AdventureItemData GetItemData(int itemId)
	{
		AdventureItemData data = null;
		
		if (!items.TryGetValue(itemId, out data))
		{
			if (DebuggerLog.AdventureManager)
			{
				Debug.LogWarning(string.Format("GetItemData id {0} not found", itemId));
			}
			
			return null;
		}
		
		return data;
	}
	
	public AdventureItemData GetItemData(string itemName)
	{
		AdventureItemData data = null;
		
		if (!itemsByName.TryGetValue(itemName, out data))
		{
			if (DebuggerLog.AdventureManager)
			{
				Debug.LogWarning(string.Format("GetItemData name \"{0}\" not found", itemName));
			}
			
			return null;
		}
		
		return data;
	}


	/// <summary>
	/// Sets the access stamp to the current time instead of zeroing it; successful variable reads
	/// and writes refresh the same stamp.
	/// </summary>
	public void ClearLastVariableAccessTime()
	{
		lastVariableAccessTime = Time.time;
	}


	
	public bool ContainsVariable(int variableId)
	{
		return variables.ContainsKey(variableId);
	}

	/// <summary>
	/// An unknown id returns 0, the same as a stored 0, so ContainsVariable is the way to tell them
	/// apart; a miss does not refresh the access stamp.
	/// </summary>
	public int GetVariable(int variableId)
	{
		AdventureVariable variable = null;
		
		if (!variables.TryGetValue(variableId, out variable))
		{
			if (DebuggerLog.AdventureManager)
			{
				Debug.LogWarning(string.Format("GetVariable id {0} not found", variableId));
			}
			
			return 0;
		}
		
		lastVariableAccessTime = Time.time;
		return variable.value;
	}

	public int GetVariable(string variableName)
	{
		AdventureVariable variable = null;
		
		if (!varsByName.TryGetValue(variableName, out variable))
		{
			if (DebuggerLog.AdventureManager)
			{
				Debug.LogWarning(string.Format("GetVariable name {0} not found", variableName));
			}
			
			return 0;
		}
		
		lastVariableAccessTime = Time.time;
		return variable.value;
	}

	public AdventureVariable GetAdventureVariable(string variableName)
	{
		AdventureVariable variable = null;
		
		if (!varsByName.TryGetValue(variableName, out variable))
		{
			if (DebuggerLog.AdventureManager)
			{
				Debug.LogWarning(string.Format("GetAdventureVariable name \"{0}\" not found", variableName));
			}
			
			return null;
		}

		lastVariableAccessTime = Time.time;
		return variable;
	}
	
	public AdventureVariable GetAdventureVariable(int variableId)
	{
		AdventureVariable variable = null;
		
		if (!variables.TryGetValue(variableId, out variable))
		{
			if (DebuggerLog.AdventureManager)
			{
				Debug.LogWarning(string.Format("GetVariable id {0} not found", variableId));
			}
			
			return null;
		}
		
		lastVariableAccessTime = Time.time;
		return variable;
	}
	#endregion
	
	#region Modifications
	/// <summary>
	/// An unknown id is ignored apart from the optional warning, so a write can be lost without any
	/// error.
	/// </summary>
	public void SetVariable(int variableId, int value)
	{
		AdventureVariable variable = null;
		
		if (!variables.TryGetValue(variableId, out variable))
		{
			if (DebuggerLog.AdventureManager)
			{
				Debug.LogWarning(string.Format("SetVariable id {0} not found", variableId));
			}
			
			return;
		}
		
		lastVariableAccessTime = Time.time;
		variable.value = value;
	}

	public void SetVariable(string variableName, int value)
	{
		AdventureVariable variable = null;
		
		if (!varsByName.TryGetValue(variableName, out variable))
		{
			if (DebuggerLog.AdventureManager)
			{
				Debug.LogWarning(string.Format("SetVariable name {0} not found", variableName));
			}
			
			return;
		}
		
		lastVariableAccessTime = Time.time;
		variable.value = value;
	}
	
	/// <summary>
	/// Random.Range with ints excludes max: min 1 and max 4 stores 1, 2 or 3.
	/// </summary>
	public void RandomNumer(int variableId, int min, int max)
	{
		SetVariable(variableId, UnityEngine.Random.Range(min, max));
	}

	/// <summary>
	/// Stores the draw in the reserved random variable, which GetRandom reads back.
	/// </summary>
	public void RandomNumer(int min, int max)
	{
		SetVariable(adventureAsset.var_RandomId, UnityEngine.Random.Range(min, max));
	}
    #endregion
}

#endregion

#region System variables
public partial class AdventureManager
{
	/// <summary>
	/// The getter reads the adventure variable, but the setter also updates the currentLocation
	/// field, which Write saves.
	/// </summary>
	public Location 		CurrentLocation
	{
		get { return (Location) GetVariable(adventureAsset.var_CurrentLocationId); }
		set
		{
			currentLocation = value;
			SetVariable(adventureAsset.var_CurrentLocationId, (int) value);
		}
	}
	
	/// <summary>
	/// Writes only the variable; the prevLocation field is set by SetLocation and ReadHeader.
	/// </summary>
	public Location 		PreviousLocation
	{
		get { return (Location) GetVariable(adventureAsset.var_PreviousLocationId); }
		set { SetVariable(adventureAsset.var_PreviousLocationId, (int) value); }
	}

	public int 				CurrentHero
	{
		get { return GetVariable(adventureAsset.var_CurrentHeroId); }
		set { SetVariable(adventureAsset.var_CurrentHeroId, value); }
	}
	
	public int 				ActiveWalkMesh
	{
		get { return GetVariable(adventureAsset.var_ActiveWalkMeshId); }
		set { SetVariable(adventureAsset.var_ActiveWalkMeshId, value); }
	}

	public int GetRandom()
	{
		return GetVariable(adventureAsset.var_RandomId);
	}

	public SceneEnterState	EnterState
	{
		get { return (SceneEnterState) GetVariable(adventureAsset.var_EnterStateId); }
		set { SetVariable(adventureAsset.var_EnterStateId, (int) value); }
	}

	public int				FloraPower
	{
		get { return GetVariable(adventureAsset.var_FloraPowerId); }
		set { SetVariable(adventureAsset.var_FloraPowerId, value); }
	}

	public int				WaterPower
	{
		get { return GetVariable(adventureAsset.var_WaterPowerId); }
		set { SetVariable(adventureAsset.var_WaterPowerId, value); }
	}

	public int				AirPower
	{
		get { return GetVariable(adventureAsset.var_AirPowerId); }
		set { SetVariable(adventureAsset.var_AirPowerId, value); }
	}

	public int				SoundVolume
	{
		get { return GetVariable(adventureAsset.var_SoundVolumeId); }
		set { SetVariable(adventureAsset.var_SoundVolumeId, value); }
	}

	public int				MusicVolume
	{
		get { return GetVariable(adventureAsset.var_MusicVolumeId); }
		set { SetVariable(adventureAsset.var_MusicVolumeId, value); }
	}

	/// <summary>
	/// Any positive stored value counts as true; setting writes exactly 1 or 0.
	/// </summary>
	public bool				AlwaysRun
	{
		get { return GetVariable(adventureAsset.var_AlwaysRunId) > 0; }
		set { SetVariable(adventureAsset.var_AlwaysRunId, value ? 1 : 0); }
	}

	public int 				Area
	{
		get { return GetVariable(adventureAsset.var_AreaId); }
		set { SetVariable(adventureAsset.var_AreaId, value); }
	}

	public int 				InventoryItem
	{
		get { return GetVariable(adventureAsset.var_InventoryItemId); }
		set 
		{
			if (DebuggerLog.AdventureManager)
			{
				UnityEngine.Debug.Log(string.Format("Setting inventory use: {0}", value));
			}

			SetVariable(adventureAsset.var_InventoryItemId, value); 
		}
	}
	
	/// <summary>
	/// Sets all three location fields, but only PreviousLocation is copied into the variables; the
	/// current-location variable keeps its old value. EnterState is reset to Normal.
	/// </summary>
	public void SetLocation(Location prevLocation, Location currentLocation, Location backLocation)
	{
		this.prevLocation = prevLocation;
		this.currentLocation = currentLocation;
		this.backLocation = backLocation;

		this.PreviousLocation = prevLocation;
		this.EnterState = SceneEnterState.Normal;
	}
	#endregion
}

#region System calls
public partial class AdventureManager
{
	public enum SaveMode
	{
		Normal = 0,
		EnterScene = 1
	}
	public enum SceneEnterState
	{
		Normal = 0,
		Loading = 1,
		StartSceneLoading = 2
	}
	/// <summary>
	/// Bit flags so several powers combine in one int, e.g. Flora | Air is 5; medalion is saved in
	/// this form.
	/// </summary>
	[Flags]
	public enum PowerMask
	{
		None = 0,
		Flora = 1,
		Water = 1 << 1,
		Air = 1 << 2
	}
	/// <summary>
	/// Listed in the same order as MAX_POWER, Flora, Water then Air.
	/// </summary>
	public enum PowerType
	{
		Flora,
		Water,
		Air
	}

	/// <summary>
	/// Throws if the resource is missing. Instantiate makes a copy, so changes made during play go
	/// to that copy and not to the object returned by Resources.Load.
	/// </summary>
	private AdventureItemDataAsset LoadAdventureAsset()
	{
		var assets = Resources.Load(MAIN_ADVENTURE_ASSET, typeof(AdventureItemDataAsset)) as AdventureItemDataAsset;
		if (assets == null)
		{
			throw new Exception(string.Format("Missing adventure asset at \"{0}\"", MAIN_ADVENTURE_ASSET));
		}

		assets = Instantiate(assets) as AdventureItemDataAsset;

		return assets;
	}

	/// <summary>
	/// Variables must be registered before items, because InitializeItem resolves each item's
	/// variable ids through the variables dictionary; an unknown id there throws. Dictionary.Add
	/// also throws on a duplicate id or name.
	/// </summary>
	private void InitializeAdventureAsset()
    {
		// Create variables
        variables = new Dictionary<int, AdventureVariable>();
        varsByName = new Dictionary<string, AdventureVariable>();
        for (var i = 0; i < adventureAsset.variables.Length; i++)
        {
            variables.Add(adventureAsset.variables[i].id, adventureAsset.variables[i]);
            varsByName.Add(adventureAsset.variables[i].name, adventureAsset.variables[i]);
        }

		// Create items
        items = new Dictionary<int, AdventureItemData>();
        itemsByName = new Dictionary<string, AdventureItemData>();
        for (var i = 0; i < adventureAsset.items.Length; i++)
        {
            InitializeItem(adventureAsset.items[i]);

            items.Add(adventureAsset.items[i].id, adventureAsset.items[i]);
            itemsByName.Add(adventureAsset.items[i].fullName, adventureAsset.items[i]);
        }

        EnterState = SceneEnterState.Normal;
    }

	/// <summary>
	/// Returns early once an asset is loaded, so a repeated call does not reset state.
	/// </summary>
	private void Initialize()
	{
		if (DebuggerLog.AdventureManager)
		{
			Debug.Log("Initialize adventure manager");		
		}
		
		if (adventureAsset != null)
		{
			return;
		}

        // Adventure asset
		adventureAsset = LoadAdventureAsset();
		InitializeAdventureAsset();
		
		inventoryItems = new Dictionary<int, InventoryItemData>();
		
        currentLocation = Location.Menu;
		prevLocation = Location.Menu;
		medalion = PowerMask.None;
	}
	private void InitializeItem(AdventureItemData item)
	{
		item.variables = new AdventureVariable[item.variablesIds.Length];
		for (int i = 0; i < item.variablesIds.Length; i++)
		{
			item.variables[i] = variables[item.variablesIds[i]];
		}
	}
	
	public void ContinueGame(Location location)
	{
		CurrentLocation = location;
	}
	
	/// <summary>
	/// A negative slot means the last used slot; if that is negative too, slot 0 is used. For
	/// example slot -1 with last slot 2 saves to 2. Any exception is logged and gives false.
	/// </summary>
	public bool SaveGame(int slot)
	{
		bool result = false;
		
		try
		{
			int effectiveSlot = slot < 0 ? ViolettPlayerPrefs.LastSaveGameSlot : slot;
			
			if (effectiveSlot < 0)
			{
				if (DebuggerLog.AdventureManager)
				{
					Debug.LogWarning("Effective slot out of bounds");
				}

				effectiveSlot = 0;
			}
			
			SaveGameNow(effectiveSlot);
			result = true;
		}
		catch (Exception exc)
		{
			Debug.LogException(exc);
		}
		
		return result;
	}
	
	/// <summary>
	/// The save is serialized fully in memory before any file is touched. On platforms that write a
	/// temp file first, the old save is deleted and replaced only after the temp file is written.
	/// </summary>
	protected void SaveGameNow(int slot)
	{
		string fileNow, fileTemp;
		fileNow = Platform.Current.GetSaveGameFilePath(slot, false);
		
		if (Platform.Current.ShouldWriteTempFirst)
		{
			fileTemp = Platform.Current.GetSaveGameFilePath(slot, true);
		}
		else
		{
			fileTemp = fileNow;
		}
		
		// Write data into file
		if (DebuggerLog.AdventureManager)
		{
			Debug.Log(string.Format("Saving game to slot {0}, path \"{1}\"", slot, fileNow)); 		
		}

		using (MemoryStream memory = new MemoryStream())
		{
			using (GameBinaryWriter writer = new GameBinaryWriter(memory))
			{
				Write(writer, SaveMode.Normal);
			}
			Platform.Current.WriteFile(fileTemp, memory.ToArray());
		}
		
		// Write and delete if exist
		if (Platform.Current.ShouldWriteTempFirst)
		{
			if(Platform.Current.IsFileExists(fileNow))
			{
				Platform.Current.DeleteFile(fileNow);
			}
			Platform.Current.MoveFile(fileTemp, fileNow);
		}
	}
	
	/// <summary>
	/// Returns null instead of throwing when serialization fails.
	/// </summary>
	public byte[] MemorySaveGame(SaveMode saveMode = SaveMode.Normal)
	{
		bool result = false;
		byte[] data = null;
		
		try
		{
			data = MemorySaveGameNow(saveMode);
			result = true;
		}
		catch (Exception exc)
		{
			Debug.LogException(exc);		
		}
		
		if (result)
		{
			return data;
		}
		else
		{
			return null;
		}
	}
	
	protected byte[] MemorySaveGameNow(SaveMode saveMode = SaveMode.Normal)
	{
		var memory = new MemoryStream();
		byte[] result = null;
		using (GameBinaryWriter writer = new GameBinaryWriter(memory))
		{
			Write(writer, saveMode);
			result = memory.ToArray();
		}
		
		return result;
	}

	/// <summary>
	/// The write order is the save format, and ReadHeader and ContinueLoad read it back in the same
	/// order: version, time, current and previous location, save mode, asset, start inventory,
	/// inventory count and entries, orbs and medalion. Only Normal mode adds the scene flag and
	/// scene block at the end.
	/// </summary>
	public void Write(GameBinaryWriter writer, SaveMode saveMode = SaveMode.Normal)
	{
		writer.Version = Version;

		writer.Write(Version);
		writer.Write(DateTime.UtcNow.ToBinary());
		writer.Write((int) currentLocation);
		writer.Write((int) prevLocation);
		writer.Write((int) saveMode);
		
		adventureAsset.Write(writer);
		writer.Write(startInventory);
		
		if (inventoryItems == null)
		{
			writer.Write(0);
		}
		else
		{
			writer.Write(inventoryItems.Count);
			foreach (var inv in inventoryItems)
			{
				inv.Value.Write(writer);	
			}
		}
		
		writer.Write(orbs);
		writer.Write((int) medalion);
		
		if (saveMode == SaveMode.Normal)
		{
			var scene = AdventureScene.Instance;
			if (scene != null)
			{
				writer.Write(true);
				scene.Write(writer);
			}
			else
			{
				writer.Write(false);
			}
		}
    }

	/// <summary>
	/// Reads the whole file, checks the header, and keeps the reader open in loadingReader for
	/// ContinueLoad and FinalizeLoading. The remembered slot is lastSlot when that is not negative,
	/// else slot.
	/// </summary>
	public void LoadGame(int slot, int lastSlot = -1)
	{
		string file = Platform.Current.GetSaveGameFilePath(slot, false);
		
		byte[] data = null;
		Platform.Current.ReadFile(file, out data);
		
		loadingReader = new GameBinaryReader(new MemoryStream(data));

		ReadHeader(loadingReader);
		
		ViolettPlayerPrefs.LastSaveGameSlot = lastSlot < 0 ? slot : lastSlot;
	}

	
	public void ReadHeader(GameBinaryReader reader)
	{
		int version = reader.ReadInt32();
		// The version comes first in the stream, so the reader's version is set from the value
		// just read.
		reader.Version = version;	// Force version load. Version is read before we know the current version

		// Any save whose version differs from the Version constant is rejected with an exception.
		if (version != Version)
		{
			throw new UnityException("Incorrect save game version");
		}
		
		reader.ReadInt64(); // Ignore save time
		
		currentLocation = (Location) reader.ReadInt32();
		prevLocation = (Location)reader.ReadInt32();
		reader.saveMode = (SaveMode)reader.ReadInt32();
		PreviousLocation = prevLocation;
		// Normal saves enter as Loading; EnterScene saves enter as StartSceneLoading.
		EnterState = ((SaveMode)reader.saveMode == SaveMode.Normal) ? AdventureManager.SceneEnterState.Loading : AdventureManager.SceneEnterState.StartSceneLoading;
	}

	public void ContinueLoad()
	{
		ContinueLoad(loadingReader);
	}
	
	/// <summary>
	/// A fresh asset clone is overwritten with the saved data and the dictionaries are rebuilt.
	/// Reading stops after the medalion, so a Normal save's scene block stays in the reader and can
	/// be reached through LoadingReader.
	/// </summary>
	protected void ContinueLoad(GameBinaryReader reader)
	{				
		adventureAsset = LoadAdventureAsset();
		adventureAsset.Read(reader);
		
		InitializeAdventureAsset();
		
		
		// Set again because InitializeAdventureAsset has just reset EnterState to Normal.
		EnterState = ((SaveMode)reader.saveMode == SaveMode.Normal) ? SceneEnterState.Loading : SceneEnterState.StartSceneLoading;
		startInventory = reader.ReadByte();
		int invCount = reader.ReadInt32();
		inventoryItems = new Dictionary<int, InventoryItemData>();
		for (int i = 0; i < invCount; ++i)
		{
			var iid = new InventoryItemData(reader);
			// Add throws if the save holds two entries for one item id.
			inventoryItems.Add(iid.itemId, iid);
		}
		orbs = reader.ReadBytes(3);
		medalion = (PowerMask)reader.ReadInt32();
	}
	
	/// <summary>
	/// Needs the reader left by LoadGame.
	/// </summary>
	public void FinalizeLoading()
	{
		loadingReader.Close();
		loadingReader = null;
	}
	
	public void LeaveLocation()
	{
		
	}


	/// <summary>
	/// One inventory entry. The reader constructor and Write use the same field order: id, count,
	/// frame index, frame name.
	/// </summary>
	internal class InventoryItemData
	{
		internal int itemId;
		internal int count;
		internal string currentFrameName;
		internal int currentFrameIdx;
		
		internal InventoryItemData(int itemId, int count, string currentFrameName, int currentFrameIdx)
		{
			this.itemId = itemId;
			this.count = count;
			this.currentFrameName = currentFrameName;
			this.currentFrameIdx = currentFrameIdx;
		}
		
		internal InventoryItemData(GameBinaryReader reader)
		{
			this.itemId = reader.ReadInt32();
			this.count = reader.ReadInt32();
			this.currentFrameIdx = reader.ReadInt32();
			this.currentFrameName = reader.ReadString();
		}
		
		internal void Write(GameBinaryWriter writer)
		{
			writer.Write(this.itemId);
			writer.Write(this.count);
			writer.Write(this.currentFrameIdx);
			writer.Write(this.currentFrameName);
		}
	}

	internal Dictionary<int, InventoryItemData> inventoryItems;
	public byte startInventory;
	public PowerMask medalion;
	public string MovieName;
    #endregion

    /// <summary>
    /// Returns -1 when the item is missing or gets removed. It is removed if the count drops below
    /// zero, or reaches exactly zero from a positive value: count 2 minus 2 removes it, count 3
    /// minus 1 returns 2, and count 0 minus 0 keeps it at 0.
    /// </summary>
    public int RemoveInventory(int itemId, int count)
	{
		InventoryItemData data;
      	if (!inventoryItems.TryGetValue(itemId, out data))
		{
			return -1;
		}
		bool flag = data.count > 0;
		data.count -= count;
		if (data.count < 0 || (flag && data.count == 0))
		{
			inventoryItems.Remove(itemId);
			return -1;
		}
		return data.count;
	}

	/// <summary>
	/// A new entry takes its frame index from the first inventory slot's first counter, so it needs
	/// a live AdventureScene with its game UI. For an existing entry only the count grows and the
	/// frame name is kept.
	/// </summary>
	public int AddInventory(int itemId, string frameName, int count)
	{
		InventoryItemData data;
		if (!inventoryItems.TryGetValue(itemId, out data))
		{
			data = new InventoryItemData(itemId, count, frameName, AdventureScene.Instance.gameUI.inventory.slots[0].counters[0].FindFrame(frameName));
			inventoryItems.Add(itemId, data);
		}
		else
		{
			data.count += count;
		}
		return data.count;
	}

	/// <summary>
	/// An unknown item gives frame 0.
	/// </summary>
	public int GetUIItemFrameIdx(int itemId)
	{
		InventoryItemData data;
		if (!inventoryItems.TryGetValue(itemId, out data))
		{
			if (DebuggerLog.AdventureManager)
			{
				Debug.LogWarning(string.Format("No frame for {0}", itemId));
			}
			return 0;
		}

		if (DebuggerLog.AdventureManager)
		{
			Debug.Log(string.Format("UIFrame for {0} is {1}", itemId, data.currentFrameIdx));
		}
		return data.currentFrameIdx;
	}

	public int GetUIItemCount(int itemId)
	{
		InventoryItemData data;
		if (!inventoryItems.TryGetValue(itemId, out data))
		{
			return -1;
		}
		return data.count;
	}

	/// <summary>
	/// Entries with a count of 0 still count as held, since only a missing entry gives -1.
	/// </summary>
	public bool HasUIItem(int itemId)
	{
		return this.GetUIItemCount(itemId) >= 0;
	}

	/// <summary>
	/// Needs inventoryItems created by Initialize or ContinueLoad; each entry is pushed to the GUI
	/// before it proceeds.
	/// </summary>
	public void StartUI(SuperGui guiViolett)
	{
		foreach (var inv in inventoryItems)
		{
			guiViolett.inventory.SetItem(inv.Value.itemId, inv.Value.count);
		}
		
		guiViolett.InstantProceed();
	}
}
