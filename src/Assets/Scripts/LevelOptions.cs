/*
 * Holds per-level scene references and starts each registered cloud animation at its own time
 * offset.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelOptions : MonoBehaviour
{
	public GameObject Market, Kantor, Bar;
	
	public GameObject MarketSign, KantorSign, BarSign;
	
	public List<GameObject> clouds = new List<GameObject> ();
	public List<float> times = new List<float> ();
	
	public GameObject[] carts = new GameObject[5];

	public void AddCloud(GameObject cloud, float time) {
		clouds.Add(cloud);
		times.Add(time);
	}
	public void AddCart(GameObject cart, int index) {
		// Strips w/o/z letters from both ends and parses the rest as a 1-based slot, so "woz3"
		// goes to carts[2]; the index argument is overwritten.
		string str = cart.name.Trim(new char[] {'w','o','z','W','O','Z'});
		index = int.Parse(str);

		carts[index-1] = cart;
	}
	void Start () {
		for (int i=0; i<clouds.Count; i++) {
			clouds[i].animation["default"].time = times[i];
			clouds[i].animation.Play("default");
		}
	}
}
