/*
 * Records water frame sets and water meshes by the one-digit, 1-based number that follows the last
 * "lezka" in a name.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class frames {
	public string[] frame;
}

public class WaterOptions : MonoBehaviour
{
	public frames[] waterFrames = new frames[5];
	
	public List<int> waterType = new List<int>();
	public List<int> waterMeshIndex = new List<int>();
	
	public void AddFrames(string name, string[] frames) {
		// For "lezka2", k points at '2', giving slot 1; only the first set registered for a slot
		// is kept.
		int k = name.LastIndexOf("lezka") + "lezka".Length;
		int num = int.Parse( name[k].ToString() ) - 1;
		if (waterFrames[num] == null) {
			waterFrames[num] = new frames();
			waterFrames[num].frame = frames;
		}
	}
	public void AddWater(string name, int index) {
		int k = name.LastIndexOf("lezka") + "lezka".Length;
		string s = name[k].ToString();
		int num=0;
		try { 
			num = int.Parse( s ) - 1;
		} catch (System.Exception) {
			Debug.Log(string.Format("Parse error: \"{0}\" , name {1}, index {2}", s, name, index));
		}
		waterType.Add(num);
		waterMeshIndex.Add(index);
	}
}
