/*
 * Spins this object about Y at speed degrees per second, set from Time.time: with 0.1, after 100
 * seconds it is at 10 degrees.
 */
using UnityEngine;

public class CzajnikSky : MonoBehaviour 
{
	public float speed=0.1f;
	
	void Update () 
	{
		transform.eulerAngles = new Vector3(transform.eulerAngles.x,Time.time*speed,transform.eulerAngles.z);
	}
}
