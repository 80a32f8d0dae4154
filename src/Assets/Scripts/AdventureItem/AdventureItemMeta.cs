/*
 * Declares the attribute that tags item classes with an AdventureItemType code, and the per-item
 * save record. Only id and skinName are persisted. Read compares the stored id with the item's own
 * before accepting the skin, so records must be read in the order they were written.
 */
using System;

[AttributeUsage(AttributeTargets.Class)]
public class AdventureItemAttribute : Attribute
{
	public short itemType;

	public AdventureItemAttribute(short itemType)
	{
		this.itemType = itemType;
	}
}

[Serializable]
public class AdventureItemData
{
	public int id;
	public AdventureItemDataType type;
	public AdventureItemDataFlags flags;
	
	public string skinName;
	
	// All variables that are associated with the item, state variable is always first
	public AdventureVariable[] variables;

	public int[] variablesIds;

	public string name;
	public string fullName;

	public AdventureVariable State
	{
		get{ return variables[0]; }
		set{ variables[0] = value; }
	}

	public void Write(GameBinaryWriter writer)
	{
		writer.Write(id);
		writer.Write(skinName);
	}

	public void Read(GameBinaryReader reader)
	{
		int loaded_id;
		if ((loaded_id = reader.ReadInt32()) != id)
		{
			throw new UnityEngine.UnityException(String.Format("AdventureItemData.Read id doesnt match {0} != {1}", id, loaded_id));
		}

		skinName = reader.ReadString();
	}

	/// <summary>
	/// Matches by suffix: returns the first variable whose name ends with varName, or null. A short
	/// suffix can therefore match an earlier variable with a longer name.
	/// </summary>
	public AdventureVariable GetVariable(string varName)
	{
		for (int i = 0; i < variables.Length; i++)
		{
			if (variables[i].name.EndsWith(varName))
			{
				return variables[i];
			}
		}
		return null;
	}

	public AdventureVariable this[string varName]
	{
		get { return GetVariable(varName); }
	}
}
