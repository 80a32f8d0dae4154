/*
 * Extends BinaryWriter with writers for Unity vectors, colors, rectangles, quaternions and
 * count-prefixed arrays, in the layout GameBinaryReader reads back. An array writes its Int32
 * length and then each element, and a null array writes -1 in place of the length. Composite
 * values are written as their components in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GameBinaryWriter : BinaryWriter 
{
	public int Version;
	public GameBinaryWriter(Stream stream) : base(stream)
	{}

	public void Write(Vector3[] v)
	{
		if(v == null)
		{
			// The literal -1 binds to Write(int), giving the four-byte sentinel the reader
			// compares against.
			Write(-1);
		}
		else
		{
			Write(v.Length);
			for(int i = 0; i < v.Length; i++)
			{
				Write(v[i]);
			}
		}
	}

	public void Write(Vector2[] v)
	{
		if(v == null)
		{
			Write(-1);
		}
		else
		{
			Write(v.Length);
			for(int i = 0; i < v.Length; i++)
			{
				Write(v[i]);
			}
		}
	}
	
	public void Write(Color[] v)
	{
		if(v == null)
		{
			Write(-1);
		}
		else
		{
			Write(v.Length);
			for(int i = 0; i < v.Length; i++)
			{
				Write(v[i]);
			}
		}
	}
	
	public void Write(int[] v)
	{
		if(v == null)
		{
			Write(-1);
		}
		else
		{
			Write(v.Length);
			for(int i = 0; i < v.Length; i++)
			{
				Write(v[i]);
			}
		}
	}

	public void Write(float[] v)
	{
		if(v == null)
		{
			Write(-1);
		}
		else
		{
			Write(v.Length);
			for(int i = 0; i < v.Length; i++)
			{
				Write(v[i]);
			}
		}
	}
	
	public void Write(ushort[] v)
	{
		if(v == null)
		{
			Write(-1);
		}
		else
		{
			Write(v.Length);
			for(int i = 0; i < v.Length; i++)
			{
				Write(v[i]);
			}
		}
	}

	public void Write(Quaternion q)
	{
		Write(q.x);
		Write(q.y);
		Write(q.z);
		Write(q.w);
	}
	
	public void Write(Vector3 v)
	{
		Write(v.x);
		Write(v.y);
		Write(v.z);
	}
	
	public void Write(Vector2 v)
	{
		Write(v.x);
		Write(v.y);
	}
	
	public void Write(Color c)
	{
		Write(c.r);
		Write(c.g);
		Write(c.b);
		Write(c.a);
	}
	
	/// <summary>
	/// Stored as four floats: xMin, yMin, width, height.
	/// </summary>
	public void Write(Rect rc)
	{
		Write(rc.xMin);
		Write(rc.yMin);
		Write(rc.width);
		Write(rc.height);
	}

	/// <summary>
	/// Each inner array goes through Write(int[]), so null entries get -1.
	/// </summary>
	public void Write(int[][] arr)
	{
		Write(arr.Length);
		for (int i = 0; i < arr.Length; i++) {
			Write(arr[i]);
		}
	}
	
	/// <summary>
	/// Writes the outer count, then for each inner list its count and vectors;
	/// ReadVector3ArrayArray reads this back.
	/// </summary>
	public void Write(List<List<Vector3>> arr)
	{
		Write(arr.Count);
		for (int i = 0; i < arr.Count; i++) {
			Write(arr[i].Count);
			for(int k = 0; k < arr[i].Count; k++)
			{
				Write(arr[i][k]);
			}
		}
	}

	public void Write(Color32[] colors)
	{
		if(colors == null)
		{
			Write(-1);
		}
		else
		{
			Write(colors.Length);
			for(int i = 0; i < colors.Length; i++)
			{
				Write(colors[i]);
			}
		}
	}
	
	/// <summary>
	/// Color32 channels are bytes, so each color takes four bytes rather than four floats.
	/// </summary>
	public void Write(Color32 color) {
		Write(color.r);
		Write(color.g);
		Write(color.b);
		Write(color.a);
	}

	
	public void Write(List<int> inventoryItems)
	{
		if (inventoryItems == null) {
			Write (-1);
		} else {
			Write (inventoryItems.Count);
			for (int i = 0; i < inventoryItems.Count; i++) {
				Write (inventoryItems [i]);
			}
		}
	}
}
