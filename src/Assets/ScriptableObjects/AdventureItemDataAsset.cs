/*
 * Holds the scene's item and variable tables plus the ids of well-known variables, and saves or
 * loads their state by walking every item first and then every variable. Read must find the same
 * array lengths and order that Write used, because no counts are stored in the stream.
 */
using UnityEngine;

public class AdventureItemDataAsset : ScriptableObject
{
	public AdventureItemData[] items;
	public AdventureVariable[] variables;
	public Location firstLocation;

	public int var_CurrentLocationId;
	public int var_PreviousLocationId;
	public int var_CurrentHeroId;
	public int var_ActiveWalkMeshId;

	public int var_FloraPowerId;
	public int var_WaterPowerId;
	public int var_AirPowerId;
	public int var_RandomId;

	public int var_EnterStateId;

	public int var_SoundVolumeId;
	public int var_MusicVolumeId;
	public int var_AlwaysRunId;


	public int var_AreaId;





	public int var_InventoryItemId;



	public void Write(GameBinaryWriter writer)
	{
		for (int i = 0; i < items.Length; i++)
		{
			items[i].Write(writer);
		}

		for (int i = 0; i < variables.Length; i++)
		{
			variables[i].Writer(writer);
		}
	}

	/// <summary>
	/// Mirrors Write's order, and each item's Read throws if the id it finds differs from that
	/// item's own id.
	/// </summary>
	public void Read(GameBinaryReader reader)
	{
		for (int i = 0; i < items.Length; i++)
		{
			items[i].Read(reader);
		}

		for (int i = 0; i < variables.Length; i++)
		{
			variables[i].Read(reader);
		}
	}
}

public class AdventureItemType
{
	public const short BaseAdventureItem = 0;
	public const short Item = 1;
	public const short NPC = 2;
	public const short Violett = 10;
}
