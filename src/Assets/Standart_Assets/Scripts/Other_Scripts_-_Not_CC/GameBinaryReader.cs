/*
 * Extends BinaryReader with readers for Unity vectors, quaternions and count-prefixed arrays and
 * lists, matching the layout GameBinaryWriter produces. Each array or list starts with an Int32
 * count, and a count of -1 reads back as null rather than as an empty array. Vector types are read
 * as consecutive Singles in component order, and nested arrays repeat the count prefix for each
 * inner array. Callers must read values in the order they were written, because nothing in the
 * stream marks their types.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class GameBinaryReader : BinaryReader 
{
	/// <summary>
	/// Held for callers; no method in this class reads saveMode or Version.
	/// </summary>
	public AdventureManager.SaveMode saveMode;

	public int Version;
	
	public GameBinaryReader(Stream stream) : base(stream)
	{
	}
	
	public Vector4 ReadVector4()
	{
		Vector4 result = new Vector4();
		result.x = ReadSingle();
		result.y = ReadSingle();
		result.z = ReadSingle();
		result.w = ReadSingle();
		return result;
	}
	public Vector3 ReadVector3()
	{
		Vector3 result = new Vector3();
		result.x = ReadSingle();
		result.y = ReadSingle();
		result.z = ReadSingle();
		return result;
	}
	public Vector2 ReadVector2()
	{
		Vector2 result = new Vector2();
		result.x = ReadSingle();
		result.y = ReadSingle();
		return result;
	}

	public Quaternion ReadQuaternion()
	{
		Quaternion result = new Quaternion();
		result.x = ReadSingle();
		result.y = ReadSingle();
		result.z = ReadSingle();
		result.w = ReadSingle();
		return result;
	}

	public int[] ReadInt32Array()
	{
		// This is the count written by GameBinaryWriter.Write(int[]): -1 means a null array, and
		// any other negative count fails when the array is allocated.
		int count = ReadInt32();
		if(count == -1)return null;
		int[] result = new int[count];
		for(int i = 0; i < result.Length; i++)
		{
			result[i] = ReadInt32();
		}
		return result;
	}

	public int[][] ReadInt32ArrayArray()
	{
		int count = ReadInt32();
		if(count == -1) return null;
		// Each inner array carries its own count prefix, so individual entries can come back null.
		int[][] result = new int[count][];
		for (int i = 0; i < count; i++)
		{
			result[i] = ReadInt32Array();
		}
		return result;
	}

	public ushort[] ReadUShortArray()
	{
		int count = ReadInt32();
		if(count == -1)return null;
		ushort[] result = new ushort[count];
		for(int i = 0; i < result.Length; i++)
		{
			result[i] = ReadUInt16();
		}
		return result;
	}
	
	public Vector4[] ReadVector4Array()
	{
		int count = ReadInt32();
		if(count == -1)return null;
		Vector4[] result = new Vector4[count];
		for(int i = 0; i < result.Length; i++)
		{
			result[i] = ReadVector4();
		}
		return result;
	}

	public Vector3[] ReadVector3Array()
	{
		int count = ReadInt32();
		if(count == -1)return null;
		Vector3[] result = new Vector3[count];
		for(int i = 0; i < result.Length; i++)
		{
			result[i] = ReadVector3();
		}
		return result;
	}

	public float[] ReadFloatArray()
	{
		int count = ReadInt32();
		if(count == -1)return null;
		float[] result = new float[count];
		for(int i = 0; i < result.Length; i++)
		{
			result[i] = ReadSingle();
		}
		return result;
	}

	public float[] ReadVector3ArrayAsFloatArray()
	{
		// The count is in vectors, not floats, so a count of 2 yields 6 floats laid out x0 y0 z0
		// x1 y1 z1.
		int count = ReadInt32();
		if(count == -1)return null;
		float[] result = new float[count * 3];
		for(int i = 0; i < result.Length; i++)
		{
			result[i] = ReadSingle();
		}
		return result;
	}

	public float[] ReadVector2ArrayAsFloatArray()
	{
		int count = ReadInt32();
		if(count == -1)return null;
		float[] result = new float[count * 2];
		for(int i = 0; i < result.Length; i++)
		{
			result[i] = ReadSingle();
		}
		return result;
	}

	public float[] ReadVector4ArrayAsFloatArray()
	{
		int count = ReadInt32();
		if(count == -1)return null;
		float[] result = new float[count * 4];
		for(int i = 0; i < result.Length; i++)
		{
			result[i] = ReadSingle();
		}
		return result;
	}

	public Vector2[] ReadVector2Array()
	{
		int count = ReadInt32();
		if(count == -1)return null;
		Vector2[] result = new Vector2[count];
		for(int i = 0; i < count; i++)
		{
			result[i] = ReadVector2();
		}
		return result;
	}
	
	public sbyte[] ReadSByteArray()
	{
		int count = ReadInt32();
		if(count == -1)return null;
		sbyte[] result = new sbyte[count];
		for(int i = 0; i < result.Length; i++)
		{
			result[i] = ReadSByte();
		}
		return result;
	}

	public Vector3[][] ReadVector3ArrayArray()
	{
		int rawCount = ReadInt32();
		// Reads the layout of GameBinaryWriter.Write(List<List<Vector3>>); any negative count
		// means null here, at both the outer and inner level, unlike the -1 check of the
		// single-array readers.
		if(rawCount < 0) {
			return null;
		}
		Vector3[][] result = new Vector3[rawCount][];
		for (int i = 0; i < rawCount; i++) {
			int count = ReadInt32();
			if(count < 0) {
				result[i] = null;
			} else {
				result[i] = new Vector3[count];
				for(int e = 0; e < count; e++) {
					result[i][e] = ReadVector3();
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Reads the layout of GameBinaryWriter.Write(List&lt;int&gt;): a negative count yields null
	/// and zero an empty list.
	/// </summary>
	public List<int> ReadListInt32() {
		int rawCount = ReadInt32();
		if(rawCount < 0) {
			return null;
		}
		List<int> result = new List<int>();
		for (int i=0; i<rawCount; i++) {
			result.Add(ReadInt32());
		}
		return result;
	}
}
